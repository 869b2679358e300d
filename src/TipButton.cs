/*
 * Turns the picture button into one whose Text, Font and ForeColor belong only to a tooltip. The
 * tooltip is created with the button, switched on in OnMouseEnter and off in OnMouseLeave, and
 * disposed with the button. BackColor is the only one of these applied to both the button and the
 * tooltip.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Veltetec.oComponent
{
	/// <summary>
	/// 具有文字提示功能的按钮类
	/// </summary>
	public class TipButton:oButton
	{
		private ToolTipEx tp=new ToolTipEx();
		#region 组件设计器生成的代码
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion
		
		private void ReleaseRes()
		{

		}
		#region 属性
		/// <summary>
		/// 具有文字提示功能的按钮，设置本控件的Text属性，实际是设置提示信息
		/// </summary>
		[Category("Custom")]
		[Description("改变该控件的Text属性，实际设置的是控件的提示信息")]
		public override string Text
		{
			get{return tp.Text;}
			set
			{
				// SetToolTip attaches the text to this button, and the same text is also kept in
				// tp.Text, which is what the getter returns.
				tp.SetToolTip(this,value);
				tp.Text=value;
			}
		}
		/// <summary>
		/// 设置让提示信息显示的字体
		/// </summary>
		[Category("Custom")]
		[Description("改变该控件的Font属性，实际设置的提示信息的Font属性")]
		public override Font Font
		{
			get
			{
				// The button's own Font is never changed; reading Font returns the tooltip's.
				return tp.Font;	
			}
			set
			{
				tp.Font=value;
			}
		}
		/// <summary>
		/// 设置让提示信息显示的字体的前景色
		/// </summary>
		[Category("Custom")]
		[Description("改变该控件的ForeColor属性，实际设置提示信息的ForeColor属性")]
		public override Color ForeColor
		{
			get{return tp.ForeColor;}
			set{tp.ForeColor=value;}
		}
		/// <summary>
		/// 设置提示信息显示的背景色
		/// </summary>
		[Category("Custom")]
		[Description("改变该控件的BackColor属性，设置控件本身以及的提示信息的BackColor属性")]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor=value;
				tp.BackColor=value;
			}
		}
		#endregion
		
		#region 事件处理
		/// <summary>
		/// 重写父类事件处理
		/// </summary>
		/// <param name="e">EventArgs.Empty</param>
		protected override void OnMouseEnter(EventArgs e)
		{
			// Activating before the base call makes the tooltip live before any MouseEnter
			// handlers run.
			tp.Active=true;
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			tp.Active=false;
		}
		/// <summary>
		/// 按钮构造函数
		/// </summary>
		public TipButton()
		{
		}
		#endregion

		#region 组件设计器生成的代码
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			ReleaseRes();
			if( disposing )
			{
				// The tooltip is disposed only on an explicit Dispose, along with the designer
				// container.
				tp.Dispose();
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		#endregion
	}
}
