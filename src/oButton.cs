using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Veltetec.oComponent
{
	/// <summary>
	/// 特殊,标志性的按钮形状支持不同颜色图片显示<br/>
	/// 默认状态,被鼠标进入后，被按下后(取消选择),选择状态,以及被禁止状态将分别显示不同的颜色图片<br/>
	/// 本质上应该是一个特殊的PictureBox
	/// </summary>
	public class oButton : Control
	{		
		#region 内部成员(成员定义，初始化，释放等)
		/// <summary>
		/// 默认按钮图片
		/// </summary>
		private Image imageDefault;
		/// <summary>
		/// 禁用状态图片
		/// </summary>
		private Image imageDisable	;
		/// <summary>
		/// 鼠标按下图片
		/// </summary>
		private Image imageSelect;
		/// <summary>
		/// 鼠标进入图片
		/// </summary>
		private Image imageOver;
		/// <summary>
		/// 是否被选中
		/// </summary>
		private bool selected;
		/// <summary>
		/// 当前按钮组内的其他按钮被保持
		/// </summary>
		private bool exclusion;
		/// <summary>
		/// 自锁使能
		/// </summary>
		private bool selfLocking;
		/// <summary>
		/// 互斥属性为true时，是否为按钮组内的默认按钮
		/// </summary>
		private bool isDefaultButton;
		/// <summary>
		/// Selected as last set while SelfLocking was false; SelfLocking applies it when turned on
		/// </summary>
		private bool pendingSelected;
		
		#region 窗体设计器生成的代码
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion
		
		/// <summary>
		/// 默认构造函数
		/// </summary>
		public oButton()
		{
			// 调用窗体设计器所需的代码
			InitializeComponent();
			SetStyle(ControlStyles.SupportsTransparentBackColor,true);
			this.DoubleBuffered = true;//双缓冲，视觉无闪烁
			SetStyle(ControlStyles.UserPaint|ControlStyles.OptimizedDoubleBuffer, true); //自己绘制
			//背景图片平铺设置
			this.BackgroundImageLayout = ImageLayout.Stretch;
			InitMember();
		}
		/// <summary>
		/// 初始化内部成员
		/// </summary>
		private void InitMember()
		{
			// Placeholder bitmaps keep every state image non-null until a property replaces them.
			// A null image leaves the current picture in place on mouse enter, leave or up.
			imageDefault	= new Bitmap(10,10);
			imageDisable	= new Bitmap(10,10);
			imageSelect		= new Bitmap(10, 10);
			imageOver		= new Bitmap(10, 10);

			selected		=false ;
			exclusion		=false;
			selfLocking		= false;
			isDefaultButton	= false;
		}
		/// <summary>
		/// 释放控件内部使用资源
		/// </summary>
		private void ReleaseRes()
		{
			// Disposes whatever images the properties currently hold, including ones assigned from
			// outside, so an image given to this control must not be shared with another.
			if(imageDefault !=null)
			{
				imageDefault.Dispose();
				imageDefault = null;
			}
			if(imageDisable !=null)
			{
				imageDisable.Dispose();
				imageDisable = null;
			}
			if(imageSelect!=null)
			{
				imageSelect.Dispose();
				imageSelect = null;
			}
			if(imageOver !=null)
			{
				imageOver.Dispose();
				imageOver = null;
			}
		}
		#endregion
		
		#region 属性
		/// <summary>
		/// 互斥属性,当为true时，父容器上所有同类控件互斥;一个被按下，则其他所有被弹起
		/// </summary>
		[Category("Custom")]
		[Description("互斥属性,当为true时，父容器上所有同类控件互斥;一个被按下，则其他所有被弹起")]
        [DefaultValue(false)]
		public bool Exclusion
		{
			get { return exclusion; }
			set { exclusion = value; }
		}

        /// <summary>
        /// 真正不停改变状态的属性，上面的互斥属性只有和自锁成为一个组合的时候才是真正有意义的属性
        /// </summary>
        [Category("Custom")]
        [Description("设置控件是否具有自锁功能,当控件具有自锁功能时，按下后将处于被选中状态，弹起后状态图片也不会改变；只有再次按下才会弹起")]
        [DefaultValue(false)]
        public bool SelfLocking
        {
            get { return selfLocking; }
            set
            {
                  selfLocking = value;
                  // The designer writes Selected before SelfLocking (name order), so a selection
                  // set first takes effect here.
                  if (selfLocking && pendingSelected) { pendingSelected = false; Selected = true; }
            }
        }

        /// <summary>
        /// 互斥按钮组(拥有互斥属性的按钮)的默认选择按钮。一个按钮组只能有一个默认选择按钮,默认选中的按钮
        /// </summary>
        [Category("Custom")]
        [Description("设置或获取该按钮是否为默认按钮;只有当具有互斥属性时才有效;默认按钮默认被选中")]
        [DefaultValue(false)]
        public bool IsDefaultButton { get { return isDefaultButton; } set { isDefaultButton = value; Invalidate(); } }
		/// <summary>
		/// 默认图片
		/// </summary>
		[Category("Custom")]
		[Description("获取或设置默认显示的图片")]
		public Image ImageDefault 
		{
			get{return imageDefault;}
			// Only ImageDefault updates the display at once, and only while it is the picture of
			// the current state; the other images show at the next state change.
			set{imageDefault = value;if (Enabled && !selected) this.BackgroundImage = value;}
		}


        /// <summary>
        /// 继承父类背景图属性，父类背景图属性过滤了，使得ImageDefault属性和BackgroundImage属性共用了
        /// </summary>
        [Browsable(false)] //属性窗口中是不显示的
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Image BackgroundImage { get { return base.BackgroundImage; } set { base.BackgroundImage = value; } }
		/// <summary>
		/// 鼠标进入时的图片
		/// </summary>
		[Category("Custom")]
		[Description("获取或设置鼠标进入悬停在控件上时显示的图片")]
		public Image ImageOver 
		{
			get{return imageOver;}
			set{imageOver = value;}
		}
		/// <summary>
		/// 禁用时的图片
		/// </summary>
		[Category("Custom")]
		[Description("获取或设置控件被禁止时显示的图片")]
		public Image ImageDisable 
		{
			get{return imageDisable;}
			set{imageDisable = value;}
		}
		/// <summary>
		/// 鼠标选中时候的图片
		/// </summary>
		[Category("Custom")]
		[Description("获取或设置鼠标按下选中时显示的图片")]
		public Image ImageSelect 
		{
			get{return imageSelect;}
			set{imageSelect = value;}
		}
		
		/// <summary>
		/// 当控件处于某种特定的状态时，如处于冻结状态或弹起状态,false标识控件处于发白悬空等状态
		/// </summary>
		[Category("Custom")]
		[Description("设置或获取控件是否被选中")]
		[DefaultValue(false)]
		public bool Selected
		{
			get{ return selected;}
			set
			{
				selected = value;
                // Selected only sticks when SelfLocking is true; otherwise it is reset to false and
                // kept for SelfLocking. With Exclusion, setting it true also releases the group's
                // other buttons.
                if (selfLocking) OnSelfLockSelected(value);
                else { pendingSelected = value; selected = false; }//没有自锁功能时永远不可能被选中
			}
		}
		#endregion
		
		#region 事件处理
		/// <summary>
		/// 重写因鼠标进入而发生的某些与控件呈现相关的操作
		/// </summary>
		/// <param name="e">EventArgs.Empty</param>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			Cursor=Cursors.Hand;
			if(this.imageOver!=null)
			{
				this.BackgroundImage=imageOver;
			}
		}
		/// <summary>
		/// 重写因鼠标离开而发生的某些与控件呈现相关的操作
		/// </summary>
		/// <param name="e">EventArgs.Empty</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			Cursor=Cursors.Arrow;
			// Leaving restores the picture for the current state, since entering replaced it with
			// ImageOver.
			if(selected)
			{
				if(imageSelect!=null)
					this.BackgroundImage=imageSelect;
			}
			else
			{
				if(this.imageDefault!=null)
					this.BackgroundImage=this.imageDefault;
			}
		}
		/// <summary>
		/// 重写因鼠标按键按下而发生的某些与控件呈现相关的操作
		/// </summary>
		/// <param name="e">指定当前鼠标按键信息</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
            if (!selfLocking)//没有自锁功能的按钮
            {
                // Without self-locking the pressed picture lasts only until mouse up. A null
                // ImageSelect gives the CadetBlue fill from OnPaint.
                this.BackgroundImage = imageSelect;
            }
            else
            {
                //处于被选中状态下再按下进入此函数才会被执行
                if (selected && exclusion)
                {
                    // Pressing an already selected button of an exclusive group does not deselect
                    // it, so the group keeps one selected button once any is.
                    base.OnMouseDown(e);
                    return;//当前控件已经被选中也不需要再执行下面代码，立即结束，防止发出重复事件
                }
                selected = !selected;//这样保证在一个周期内这句代码只被执行一次
                OnSelfLockSelected(selected);
            }
            // Raised after the toggle, so MouseDown handlers already see the new Selected value.
            base.OnMouseDown(e);//这样才能发出点击事件
		}
        /// <summary>
        /// 具有自锁功能的按钮,所有处于自锁状态的按钮组中如果某当前按钮被点击，其他按钮被弹起
        /// </summary>
        /// <param name="sel">当前按钮是否被选中</param>
        private void OnSelfLockSelected(bool sel)
        {
            this.BackgroundImage = sel ? imageSelect : imageDefault;
            
            // Only direct siblings in the same parent are affected, and only those that are both
            // exclusive and self-locking.
            if (exclusion && Parent != null)//互斥处理
            { 
                oButton btn;
                foreach (Control c in Parent.Controls)
                {
                    //具有自锁，互斥功能的另一个按钮,当当前被按下时，其他处于自锁状态的按钮被弹起
                    if (c is oButton)
                    {
                        btn = c as oButton;
                        if (btn != this && btn.exclusion && btn.selfLocking)
                        {
                            // Deselecting this button leaves the siblings as they are.
                            if (sel)//只有当当前按钮被选中时才弹起被互斥的按钮
                            {
                                // Writes the field directly, bypassing the Selected setter and its
                                // image and group handling.
                                btn.selected = false;  
                                btn.BackgroundImage = btn.ImageDefault;
                            }
                        }
                    }
                }
            }
        }
		/// <summary>
		/// 重写因鼠标按键选择而发生的某些与控件呈现相关的操作
		/// </summary>
		/// <param name="e">指定当前鼠标按键信息</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Without self-locking selected is always false, so release returns to ImageDefault.
			if(selected)
			{
				if(imageSelect!=null)
					this.BackgroundImage=imageSelect;
			}
			else
			{
				if(this.imageDefault!=null)
					this.BackgroundImage=imageDefault;
			}
			base.OnMouseUp(e);
		}
		/// <summary>
		/// 重写因控件的Enabled属性改变而发生的某些与控件呈现相关的操作
		/// </summary>
		/// <param name="e">EventArgs.Empty</param>	
		protected override void OnEnabledChanged(EventArgs e)
		{
			this.BackgroundImage=this.Enabled?(selected?this.imageSelect:this.imageDefault):this.imageDisable;
			base.OnEnabledChanged (e);
		}
		/// <summary>
		/// 重写绘制
		/// </summary>
		/// <param name="e">当前绘画事件</param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint (e);
			// BackgroundImage is null when a state image was set to null; the fill keeps the
			// control visible.
			if(this.BackgroundImage==null)
			{
				SolidBrush brush=new SolidBrush(Color.CadetBlue);
				e.Graphics.FillRectangle(brush,this.ClientRectangle);
				brush.Dispose();
				brush=null;
			}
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
            this.SuspendLayout();
            // 
            // oButton
            // 
            this.Name = "oButton";
            this.Size = new System.Drawing.Size(70, 55);
            this.ResumeLayout(false);

        }
		#endregion
		#endregion
	}
}
