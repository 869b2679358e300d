/*
 * Draws a horizontal gradient from fully transparent to Color2 over white, with a vertical marker
 * at the current fraction. A left-button press or drag maps mouse X across the bar to a fraction
 * clamped to 0..1, stores it through Percent and raises SelectedValueChanged; setting Percent from
 * code only repaints. Painting and mouse mapping both use BarRectangle, so the marker lands where
 * the user clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 颜色条：从透明到Color2的渐变条，标记所在位置为当前百分比；
    /// 鼠标左键按下或拖动时改变百分比
    /// </summary>
    internal class ColorBar : Control
    {
        /// <summary>
        /// Kept as given when set from code; it is clamped in SetPercent(PointF) and again when
        /// painting.
        /// </summary>
        private float percent = 0f;
        private Padding barPadding = new Padding(0);
        private Color color2 = Color.Black;
        private System.ComponentModel.IContainer components = null;

        public ColorBar()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        [Category("Custom")]
        [Description("用户改变百分比后发生")]
        public event EventHandler SelectedValueChanged;

        [Category("Custom")]
        [Description("设置或获取当前百分比 0~1，代码设置不引发事件")]
        public float Percent
        {
            get { return percent; }
            set
            {
                percent = value;
                Invalidate();
            }
        }

        [Category("Custom")]
        [Description("颜色条在控件内的边距")]
        public Padding BarPadding
        {
            get { return barPadding; }
            set
            {
                barPadding = value;
                Invalidate();
            }
        }

        [Category("Custom")]
        [Description("颜色条末端的颜色")]
        public Color Color2
        {
            get { return color2; }
            set
            {
                color2 = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 颜色条区域；边距留下的高度不足控件一半时，颜色条取控件一半的高度
        /// </summary>
        private Rectangle BarRectangle
        {
            get
            {
                // Width is kept at least 1 so SetPercent never divides by zero.
                Rectangle r = new Rectangle(barPadding.Left, barPadding.Top,
                    Math.Max(1, Width - barPadding.Horizontal), Height - barPadding.Vertical);
                // Example: Height 18 with padding 3 top and bottom leaves 12, which is not below
                // 9, so it is kept; with 8 top and bottom only 2 is left, so the height becomes 9
                // and Y = min(8, 18 - 9) = 8.
                if (r.Height < Height / 2)
                {
                    r.Height = Height / 2;
                    r.Y = Math.Min(barPadding.Top, Height - r.Height);
                }
                return r;
            }
        }

        /// <summary>
        /// 由鼠标位置设置百分比(限制在0~1)，然后引发SelectedValueChanged
        /// </summary>
        protected virtual void SetPercent(PointF mousepoint)
        {
            Rectangle r = BarRectangle;
            // Example: r.Left 8, r.Width 194, mouse X 105 gives (105 - 8) / 194 = 0.5; points left
            // of the bar give a negative value that clamps to 0.
            float p = (mousepoint.X - r.Left) / r.Width;
            Percent = Math.Max(0f, Math.Min(1f, p));
            // Raised on every press and drag step, even when the value did not change.
            if (SelectedValueChanged != null)
                SelectedValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// 由百分数(0~100)设置百分比
        /// </summary>
        protected virtual void SetPercent(float percent)
        {
            // Goes through the Percent setter, so no event is raised.
            Percent = percent / 100f;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                SetPercent(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Moves without the left button held are ignored.
            if (e.Button == MouseButtons.Left)
                SetPercent(e.Location);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = BarRectangle;
            // Only a control 0 or 1 pixel high gets here, since shorter bars are raised to Height
            // / 2.
            if (r.Height <= 0)
                return;
            // The white underlay makes the transparent start of the gradient appear white instead
            // of the control's background.
            e.Graphics.FillRectangle(Brushes.White, r);
            using (LinearGradientBrush brush = new LinearGradientBrush(r, Color.FromArgb(0, color2), Color.FromArgb(255, color2), LinearGradientMode.Horizontal))
            {
                e.Graphics.FillRectangle(brush, r);
            }
            e.Graphics.DrawRectangle(Pens.CadetBlue, r.X, r.Y, r.Width - 1, r.Height - 1);
            //标记
            int x = r.Left + (int)(Math.Max(0f, Math.Min(1f, percent)) * (r.Width - 1));
            // The marker covers the full control height, not just the bar.
            e.Graphics.DrawRectangle(Pens.Black, x - 1, 0, 2, Height - 1);
        }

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
