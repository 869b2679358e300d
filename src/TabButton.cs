/*
 * Draws one tab as a background image stretched over the control, switched between a normal and a
 * highlighted picture, with an optional icon at the left and centered text on top. A left click on
 * an unselected tab calls DrawSelectedStatus. That method moves the tab down 2 pixels and shows
 * the controls linked through ContextControls. Outside the designer, it also resets every sibling
 * TabButton in the same parent to the unselected look and hides their linked controls. Siblings
 * change each other's private fields directly rather than through Selected. Only after all this
 * does the click reach MouseClick handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent.Properties;

namespace Veltetec.oComponent
{
    public class TabButton:Control
    {
        private Image smallIcon=null;
        /// <summary>
        /// The text is kept in this field rather than in base.Text, and OnPaint draws from it.
        /// </summary>
        private string txt = "TabButton";
        private Image defaultImage = Resources.tabdefault;
        private Image downImage = Resources.tabover ;
        private bool selected = false;
        private List<Control> listControl = new List<Control>();
        private System.ComponentModel.IContainer components = null;
        public TabButton()
        {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);//支持透明色
            this.DoubleBuffered = true;//双缓冲
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.BackgroundImage = defaultImage;
            this.BackgroundImageLayout = ImageLayout.Stretch;
        }
        /// <summary>
        /// Disposes the icon as well as both tab images, so an icon assigned through SmallIcon is
        /// released along with the button.
        /// </summary>
        private void DeleteRes()
        {
           if(smallIcon!=null)
           {
              smallIcon.Dispose();
              smallIcon=null;
           }
           if(defaultImage!=null)
           {
              defaultImage.Dispose();
              defaultImage=null;
           }
           if(downImage!=null)
           {
              downImage.Dispose();
              downImage=null;
           }
        }

        /// <summary>
        /// Gives this tab the selected look and resets its siblings. This tab gives up 2 pixels at
        /// the top. Each sibling is set to Top 0 and to this tab's new height plus 2, which equals
        /// its old height. With all tabs 142 high, this tab becomes Top 2, Height 140, and the
        /// siblings become Top 0, Height 142. The siblings' selected field is cleared directly, so
        /// the Selected setter's deselect step, which moves a tab up 2, does not run for them.
        /// </summary>
        private void DrawSelectedStatus()
        {
           // Without a parent nothing changes, not even the selected field.
           if(this.Parent==null)
              return ;
           this.Top+=2;
           this.Height-=2;
           this.selected=true;
           this.OnContextControlChanged(this.ContextControls,this.selected);
           this.BackgroundImage = downImage; 
           
           if (!this.DesignMode)
           {
              foreach(Control c in this.Parent.Controls)
              {
                 if(c is TabButton)
                 {
                    TabButton tb = c as TabButton;
                    if (tb == this)
                       continue;
                    tb.selected =false;
                    this.OnContextControlChanged(tb.ContextControls,tb.selected);
                    tb.BackgroundImage = tb.defaultImage;
                    tb.Top = 0;
                    tb.Height = this.Height + 2;
                 }
              }
           }
        }
        #region 重写的事件
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (e.Graphics == null)
                return;
            if(smallIcon!=null)
            {
               // The icon is a square Height-4 on a side, inset 2 pixels from the top-left corner.
               e.Graphics.DrawImage(smallIcon, new Rectangle(2,2,this.Height-4,this.Height-4));
            }
            if (!string.IsNullOrEmpty(txt))
            {
                SizeF strSize=e.Graphics.MeasureString(txt, this.Font);
                using (SolidBrush brush = new SolidBrush(this.ForeColor))
                {
                   // Centering uses the measured size: in a 132-wide tab, text measured 40 wide
                   // starts at 66 - 20 = 46.
                   e.Graphics.DrawString(txt, this.Font, brush, new PointF(this.Width/2-strSize.Width/2,this.Height/2-strSize.Height/2));
                }
            }
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // A click on the already selected tab, or with a button other than the left, returns
            // before base.OnMouseClick. MouseClick handlers, such as the one TabBar attaches,
            // therefore never see it.
            if (this.selected)//如果已经选中了，就不需要继续了，
                return;
            if (e.Button != MouseButtons.Left)
                return;
            this.DrawSelectedStatus();
            base.OnMouseClick(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
           if (!this.selected)
              this.BackgroundImage = this.defaultImage;
        }
        /// <summary>
        /// Hovering always shows the highlighted picture. OnMouseLeave restores the normal picture
        /// only when the tab is not selected, so a selected tab keeps its highlight.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
           this.BackgroundImage = this.downImage;
        }

        private void OnContextControlChanged(Control[] cs,bool selected)
        {
           foreach (Control c in cs)
           {
              c.Visible = selected;
           }
        }
        #endregion
        #region 公共的属性
        /// <summary>
        /// Hidden from the property grid and the editor listing; the tab overwrites this image
        /// itself on hover and on selection.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Category("Custom")]
        [Description("设置控件的背景图片")]
        [BrowsableAttribute(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }
        [Description("控件上显示的小图标，可以没有;有的话显示在文字的左侧")]
        [Category("Custom")]
        public Image SmallIcon
        {
            get { return smallIcon; }
            set 
            { 
                smallIcon = value;
                this.Invalidate();
            }
        }

        [Category("Custom")]
        [Description("设置控件显示的的文字")]
        public override string Text
        {
            get
            {
                return txt;
            }
            set
            {
                txt = value;
                this.Invalidate();
            }
        }
        [Category("Custom")]
        [Description("设置控件的文字字体")]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        [Category("Custom")]
        [Description("获取或设置该控件是否被选中")]
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
               if (selected == value)
                  return;
               selected = value;
               // Selecting runs the selection layout, which also deselects sibling tabs; deselecting
               // puts this tab back as a sibling and hides its linked controls.
               if (value)
                  this.DrawSelectedStatus();
               else
               {
                  // Undoes the 2-pixel downward shift applied when the tab was selected.
                  this.Top -= 2;
                  this.Height += 2;
                  this.OnContextControlChanged(this.ContextControls, false);
                  this.BackgroundImage = this.defaultImage;
               }
            }
        }

        [Description("获取该控件的关联对象；当控件选中时，关联对象显示；否则不显示")]
        [Category("Custom")]
        public Control[] ContextControls
        {
            // The getter returns a copy and the setter copies the given array. Changing an array
            // after reading or assigning it therefore does not affect which controls are shown or
            // hidden.
            get{ return listControl.ToArray();}
            set { this.listControl = new List<Control>(value);}
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.DeleteRes();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

    }
}
