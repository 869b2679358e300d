/*
 * Base control for framed colour swatches. It paints a frame, works out the inner colour area from
 * the frame width and a selection margin, and can act as one of a group of mutually exclusive
 * swatches on the same parent. A left click on a swatch with Exclusion on selects it and clears
 * its sibling swatches, and being selected enlarges the colour area.
 */
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
namespace Veltetec.oComponent
{
    internal class ColorRectangle : Control
    {
        public ColorRectangle()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Other buttons return before the base call, so they raise no MouseDown event at all.
            if (e.Button != MouseButtons.Left)
                return;

            base.OnMouseDown(e);
            if (this.exclusion)
            {
                selected = true;
                // Only the ColorRectangle children of the parent are deselected; other controls
                // are skipped.
                foreach(ColorRectangle ctl in  this.Parent.Controls.OfType<ColorRectangle>())
                {
                    if (ctl != this)
                    {
                        // A sibling whose Exclusion is false ignores this, because Selected
                        // changes only while Exclusion is true.
                        ctl.Selected = false;
                        ctl.Invalidate();
                    }
                }
            }
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Paint subscribers draw first, and the frame is drawn afterwards on top of their
            // output.
            this.RaisePaintEvent(this, e);
            Util.DrawFrame(e.Graphics, this.FrameRectangleF, 6, Color.CadetBlue, this.frameWidth);
        }

        #region oComponent 属性 -- 外观

        [Description("设置或获取控件边框宽度")]
        [Category("Custom")]  
        public int FrameWidth
        {
            get { return this.frameWidth; }
            set
            {
                this.frameWidth = value;
                this.Invalidate();
            }
        }

        #endregion

        #region olib_commominspector_ctrl -- 行为

        [Description("互斥属性,当为true时，父容器上所有同类控件互斥;一个被按下，则其他所有被弹起")]
        [Category("Custom")]  
        public bool Exclusion
        {
            get { return this.exclusion; }
            set { this.exclusion = value; }
        }

        #endregion

        #region oComponent -- 其他

        [Description("获取或设置该控件是否被选中")]
        [Category("Custom")]  
        public bool Selected
        {
            get { return selected; }
            set 
            {
                if (exclusion)
                {
                    selected = value;
                    this.Invalidate();
                }
            }
        }

        [Description("当前显示色矩形区，不包括边框")]
        [Category("Custom")]  
        public RectangleF ColorRectangleF
        {
            get
            {
                RectangleF rectangleF = FrameRectangleF;
                // Example: a 40 by 40 control gives a 39 by 39 frame. Unselected, margin 3 plus
                // frame width 1 shrinks each side by 4, leaving 31 by 31 at (4, 4). Selected, the
                // shrink is 2, leaving 35 by 35 at (2, 2).
                int margin = selected ? selectedMargin : normalMargin;
                rectangleF.Inflate(-margin - this.frameWidth, -margin - this.frameWidth);
                return rectangleF;
            }
        }

        #endregion

        private int frameWidth = 1;
        private bool exclusion = false;
        private bool selected = false;
        private int selectedMargin = 1;
        private int normalMargin = 3;

        protected RectangleF FrameRectangleF
        {
            get
            {
                RectangleF rectangleF = ClientRectangle;
                // Trimming one pixel puts the right and bottom frame edges on the last pixel
                // column and row instead of one past them.
                rectangleF.Width -= 1;
                rectangleF.Height -= 1;
                return rectangleF;
            }
        }
    }
}
