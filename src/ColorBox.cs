/*
 * Paints a framed colour swatch and redraws it whenever the Color property changes. When the
 * colour is not fully opaque, the swatch is split so the two versions sit side by side: the right
 * half shows the colour fully opaque, and the left half shows it as set.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Veltetec.oComponent
{
    internal class ColorBox:ColorRectangle
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            RectangleF rectangle = this.ColorRectangleF;
            if (color.A != 255)//对有透明要求的颜色绘制
            {
                Color colorNoTransparent = Color.FromArgb(255, color.R, color.G, color.B);
                using (SolidBrush brush = new SolidBrush(colorNoTransparent))
                {
                    // Example: a colour area at X 4 with width 100 becomes width 50 at X 54, so
                    // the opaque fill covers the right half. X is moved back afterwards, but the
                    // halved width is kept so the translucent fill covers only the left half.
                    rectangle.Width /= 2;
                    rectangle.X += rectangle.Width;
                    e.Graphics.FillRectangle(brush, rectangle);
                    
                }
                rectangle.X -= rectangle.Width;
            }

            using (SolidBrush brush = new SolidBrush(color))
            {
                e.Graphics.FillRectangle(brush, rectangle);
            }
        }

        #region oColorPicker -- 属性

        private Color color = Color.Black;

        [Category("Custom")]  
        [Description("设置或获取控件显示的颜色")]
        public Color Color
        {
            get { return color; }
            set
            {
                if (color != value)
                {
                    color = value;
                    this.Invalidate();
                }
            }
        }

        #endregion

        #region olib_com_nostd_ctrl
        /// <summary>
        /// 不可访问
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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
        #endregion
    }
}
