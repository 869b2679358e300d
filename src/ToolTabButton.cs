/*
 * Draws a toggle button that flips between collapsed and expanded on every mouse press. While
 * expanded, it fills itself with a 45-degree gradient from BackColor to ForeColor. It can show a
 * boxed plus or minus sign at the left, draws its text beside the sign and adds a rounded border
 * through Util.DrawFrame. Changing ShowUnfoldFlag or TextDirection triggers a repaint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 点击展开或收缩的控件；
    /// </summary>
    class ToolTabButton : Control
    {
        private bool selected = false;
        private bool showUnfoldFlag = true;
        private StringAlignment textDirection = StringAlignment.Near;
        private System.ComponentModel.IContainer components = null;
        #region 公共函数
        public ToolTabButton()
        {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);//支持透明色
            this.DoubleBuffered = true;//双缓冲
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            //被选中的情况;            
            if (this.selected)
            {
               LinearGradientBrush lb = new LinearGradientBrush(this.ClientRectangle, BackColor, ForeColor, 45f);
               e.Graphics.FillRectangle(lb, this.ClientRectangle);
               lb.Dispose();
            }
            //绘制所要展示的标记
            if (showUnfoldFlag)
            {
               using (Pen forePen = new Pen(this.ForeColor))
               {
                  e.Graphics.DrawRectangle(forePen, this.SymbolRectangle);
                  // The horizontal bar is always drawn, and the vertical bar only while collapsed,
                  // giving a plus when collapsed and a minus when expanded. For a 25-high button
                  // the box runs from 3,3 to 21,21. The horizontal bar sits at y = 21/2 + 1 = 11,
                  // from x 6 to 18, and the vertical bar at x 11.
                  e.Graphics.DrawLine(forePen, SymbolRectangle.X + 3, SymbolRectangle.Bottom / 2 + 1, SymbolRectangle.Right - 3, SymbolRectangle.Bottom / 2 + 1);
                  if (!this.selected)
                     e.Graphics.DrawLine(forePen, SymbolRectangle.Right / 2 + 1, SymbolRectangle.Y + 3, SymbolRectangle.Right / 2 + 1, SymbolRectangle.Bottom - 3);
               }
            }
            //绘制文字
            if (!string.IsNullOrEmpty(Text))
            {
               using (StringFormat sf = new StringFormat())
               {
                    // Horizontal placement follows TextDirection; the text is centered vertically
                    // and kept on one line.
                    sf.Alignment = textDirection;
                     sf.LineAlignment = StringAlignment.Center;
                     sf.FormatFlags = StringFormatFlags.NoWrap;
                  using (SolidBrush sb = new SolidBrush(this.ForeColor))
                  {
                      // Text starts 3 pixels right of the symbol, or at 0 when the symbol is
                      // hidden, and runs to the right edge.
                      Rectangle textRect = new Rectangle(new Point(SymbolRectangle.Right + 3, SymbolRectangle.Top), new Size(Width, Height - 1));
                      if (!showUnfoldFlag)
                          textRect.X = 0;
                      textRect.Width = Width - textRect.X;
                     e.Graphics.DrawString(Text, Font, sb, textRect, sf);
                  }
               }
            }
            //绘制边框
            Rectangle borderRect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            // DrawFrame turns a corner value of 6 into arcs drawn in a 6 by 6 box, so the corners
            // have a 3-pixel radius.
            Util.DrawFrame(e.Graphics, borderRect, 6f, ForeColor, 1);
            // Called last, so Paint handlers draw over the button's own drawing.
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Every press with any mouse button toggles the state; the change appears after the
            // repaint requested below.
            selected = !selected;
            Invalidate();
        }
        #endregion
        #region 私有属性
         /// <summary>
      /// + - 负号矩形
      /// </summary>
      [Category("Custom")]
      [Description("+ -负号矩形")]
      private Rectangle SymbolRectangle
      {
         get
         {
            // A square whose side is Height-7, starting at 3,3, which leaves 4 pixels below it.
            return new Rectangle(3, 3,Height-7,Height-7);//适合高度的正方形
         }
      }
        #endregion
        #region 公共属性
         /// <summary>
          /// 展开后是否显示+-的标记
          /// </summary>
          [Category("Custom")]
          [Description("是否显示展开标记")]
          public bool ShowUnfoldFlag
          {
             get { return showUnfoldFlag; }
             set { showUnfoldFlag = value;
             Invalidate();
             }
          }
          /// <summary>
          /// 展开后文字显示的排列方向
          /// </summary>
          [Category("Custom")]
          [Description("文字排列方向")]
          public StringAlignment TextDirection
          {
             get { return textDirection; }
             set { textDirection = value;
             Invalidate();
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
              this.components = new System.ComponentModel.Container();
          }
    }
}
