/*
 * Fills the rectangle given by the base class's ColorRectangleF with a two-color linear gradient,
 * painted over whatever the base draws. Changing either color only stores it, so it shows on the
 * next repaint, while changing the mode repaints at once. BackColor is hidden from the designer
 * and from editor listings but still reads and writes the base value.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
namespace Veltetec.oComponent
{
    /// <summary>
    /// 线性渐变颜色框
    /// </summary>
    internal class LinearColorBox : ColorRectangle
    {
        private Color linearcolor1 = Color.Black;

        [Category("Custom")]
        [Description("渐变色1，设置后不自动刷新")]
        public Color LinearColor1
        {
            get { return linearcolor1; }
            // Only stores the color; it appears after some later Invalidate, such as the one from
            // setting LinearMode.
            set { linearcolor1 = value; }
        }

        private Color linearcolor2 = Color.White;

        [Category("Custom")]
        [Description("渐变色2，设置后不自动刷新")]
        public Color LinearColor2
        {
            get { return linearcolor2; }
            set { linearcolor2 = value; }
        }

        private LinearGradientMode linearMode = LinearGradientMode.ForwardDiagonal;

        [Category("Custom")]
        [Description("渐变模式，设置渐变模式后刷新")]
        public LinearGradientMode LinearMode
        {
            get { return linearMode; }
            set
            {
                linearMode = value;
                Invalidate();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Brush and fill use the same rectangle, so the gradient runs exactly across the
            // painted area.
            RectangleF rectangle = ColorRectangleF;
            // An empty rectangle makes the LinearGradientBrush constructor throw.
            using (LinearGradientBrush brush = new LinearGradientBrush(rectangle, linearcolor1, linearcolor2, linearMode))
            {
                e.Graphics.FillRectangle(brush, rectangle);
            }
        }
    }
}
