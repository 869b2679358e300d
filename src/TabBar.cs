/*
 * Shows a row of TabButton children side by side, one per tab, and tracks which one is selected.
 * TabCount creates or disposes the child buttons and hooks each new one's MouseClick to
 * OnTabButtonMouseClick. ResizeTabButton then splits the width evenly among them, and OnResize
 * repeats that split. The bar treats its first TabCount child controls as its buttons by position,
 * so Text (comma-separated labels), SelectedIndex and the click handler all index Controls
 * directly. The buttons carry out the selection themselves by deselecting their siblings; the bar
 * only records the index and raises SelectedIndexChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    public  class TabBar:Control
    {
         private EventHandler selectedIndexChanged = null;
         private int tabCount = 0;
        /// <summary>
        /// 控件自动定位方式，：当控件在设计器设置完成后，保存的位置和大小数据，只有到窗体需要显示的时候，
        /// 部分控件的位置和大小才被实际计算，某些属性，如与窗体大小相关的自动定位方式，需要在控件是实际大小确定后，才能实际定位；
        /// 默认是下中，
        /// </summary>
         private ContentAlignment alignmentMode = ContentAlignment.BottomCenter;
         private System.ComponentModel.IContainer components = null;
         /// <summary>
         /// Stays -1 until a button is selected, either by a click or through SelectedIndex.
         /// </summary>
         private int selectedIndex = -1;
         public TabBar()
         {
             this.InitializeComponent();
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);//支持透明色
            this.DoubleBuffered = true;//双缓冲
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Creates the two initial buttons. It runs after InitializeComponent, so the 265-pixel
            // default width is split between them.
            this.TabCount = 2;
         }

         protected override void OnResize(EventArgs e)
         {
            base.OnResize(e);
            this.ResizeTabButton(this.tabCount);
         }
         /// <summary>
         /// 设置按钮的大小
         /// </summary>
         private void ResizeTabButton(int count)
         {
            if (count > 0)//数量发生变化的时候，重新设置按钮的大小，现在用的是均分策略
            {
                // Integer division leaves the remainder unused at the right: a 265-wide bar with 2
                // tabs gives two 132-wide buttons at Left 0 and 132, with 1 pixel left over.
                int btnWidth = this.Width / count;
                int btnHeight = this.Height;
                for (int i = 0; i < count; i++)
                {
                    TabButton tb=this.Controls[i] as TabButton;
                    tb.Size = new Size(btnWidth, btnHeight);
                    tb.Left = i * btnWidth;
                }               
            }
         }

         /// <summary>
         /// A button raises MouseClick only for a left click that has just selected it, so Selected
         /// is normally already true here. The sender is found by reference among the first
         /// tabCount children. The event fires, with null event args, only when that position
         /// differs from the stored index.
         /// </summary>
         private void OnTabButtonMouseClick(object sender, MouseEventArgs e)
         {
            //如果自己的状态没有变化，则什么都不处理，上层需要的话，可以在控件内部自己写事件；
              TabButton btn = sender as TabButton;
              if(btn.Selected)//如果被选中了
              {
                  for(int i=0;i<this.tabCount;i++)
                  {
                      if(this.Controls[i] as TabButton == btn)//如果被选中的按钮和当前序号位置的按钮相同，则设置索引
                      {
                         if (this.selectedIndex != i)
                         {
                            this.selectedIndex = i;
                            if (this.selectedIndexChanged != null)
                                selectedIndexChanged(this, null);
                         }
                      }
                  }
              }
         }

         #region 公共的属性和事件
         [Category("Custom")]
         [Description("控件中的选中按钮改变后发生")]
         public event EventHandler SelectedIndexChanged
         {
            add
            {
               this.selectedIndexChanged += value;
            }
            remove
            {
               this.selectedIndexChanged -= value;
            }
         }
         [Category("Custom")]
         [Description("设置控件显示的的文字，通过英文逗号分割")]
         public override string Text
         {
            get
            {
               return base.Text;
            }
            set
            {
               // Empty pieces leave that button's label unchanged, and pieces beyond tabCount are
               // dropped. With 3 tabs, "A,,C,D" labels button 0 "A", keeps button 1 as it was,
               // labels button 2 "C" and ignores "D". The full string is kept in base.Text.
               string[] strValue = value.Split(',');
               base.Text = value;
               int strIndex = 0;
               for (int i = 0; i < this.tabCount; ++i)
               {
                  if (strIndex >= strValue.Length)
                     break;
                  if (!string.IsNullOrEmpty(strValue[strIndex]))
                  {
                     (this.Controls[i] as TabButton).Text = strValue[strIndex];
                  }
                  strIndex++;
               }
            }
         }

         /// <summary>
         /// 如果没有按钮被选中的时候，是-1
         /// </summary>
         [Category("Custom")]
         [DefaultValue(-1)]
         [Description("当前选中按钮的序号")]
         public int SelectedIndex
         {
            get
            {
               return selectedIndex;
            }
            set
            {
               // Only the matching button is set to Selected; its setter deselects the other
               // buttons. A value outside 0 to tabCount-1, including -1, selects no button but is
               // still stored and still raises the event.
               if (this.selectedIndex != value)
               {
                      this.selectedIndex = value;
                      for (int i = 0; i < this.tabCount; ++i)
                      {
                         if (i == value)
                           (this.Controls[i] as TabButton).Selected = true;
                      }
                      if (this.selectedIndexChanged != null)
                         selectedIndexChanged(this, null);
               }
            }
         }

         /// <summary>
         /// 控件中tabbutton的个数
         /// </summary>
         [Category("Custom")]
         [Description("按钮个数")]
         public int TabCount
         {
            get
            {
               return tabCount;
            }
            set
            {
               // The difference is taken against the actual child count, so buttons are added or
               // removed until the count equals value. Going from 2 to 5 adds 3 buttons; going
               // from 5 to 1 removes the last 4.
               int difference=value-this.Controls.Count;//当前的值和原先的值的差距是
               if (difference == 0)
                  return;
               if (difference > 0)//增加副件
               {
                  for (int i = 0; i < difference; ++i)
                  {
                     TabButton tb = new TabButton();
                     this.Controls.Add(tb);
                     // Only buttons created here are wired to the click handler that updates
                     // selectedIndex.
                     tb.MouseClick+=new MouseEventHandler(OnTabButtonMouseClick);
                  }
               }
               else//移除控件
               {
                  for (int i = 0; i < Math.Abs(difference); ++i)
                  {
                     // Buttons are removed from the end, so the remaining ones keep their
                     // positions and labels.
                     TabButton tb = this.Controls[this.Controls.Count-1] as TabButton;
                     this.Controls.Remove(tb);
                     //销毁这个控件
                     tb.Dispose();
                     tb = null;
                  }
               }
               // ResizeTabButton receives value directly, since tabCount still holds the old count
               // until the next line.
               this.ResizeTabButton(value);
               this.tabCount = value;
            }
         }

         [Description("按钮个数")]
         [Category("Custom")]
         public ContentAlignment AlignmentMode
         {
            get { return alignmentMode; }
            set
            {
               // Only BottomCenter is acted on, and only when a parent exists. The bar is centered
               // horizontally once, at the moment of setting: a parent 500 wide and a bar 265 wide
               // gives Left 117. Any other value is only stored.
               if (this.Parent != null)
               {
                  if (value == ContentAlignment.BottomCenter)
                  {
                     this.Left = (this.Parent.Width - this.Width) / 2;
                  }
               }
               alignmentMode = value;
            }
         }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
               components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
           this.SuspendLayout();
           this.Name = "TabBar";
           this.Size = new System.Drawing.Size(265, 142);
           this.ResumeLayout(false);
        }
    }
}
