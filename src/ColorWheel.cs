/*
 * An HSL color picker: angle on the wheel is hue, distance from the center is saturation, and a
 * ColorBarHSL docked below sets lightness. A pick on the wheel updates hue and saturation, pushes
 * them into the bar while keeping its lightness, and then reads the final color back from the bar;
 * a change on the bar reads the color the same way. Both paths raise SelectedColorChanged, while
 * setting SelectedRGBColor from code splits the color into HSL and updates the bar without the
 * event. The wheel bitmap is drawn at lightness 0.5, cached, and dropped on resize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 色轮：角度为色相，到圆心的距离为饱和度；下方的亮度条(ColorBarHSL)调整亮度
    /// </summary>
    internal class ColorWheel : Control
    {
        private Color selectedRGBColor = Color.Black;
        private double hue = 0;
        private double saturation = 0;
        /// <summary>
        /// True only while a left press that began inside the circle is held, so drags that start
        /// outside do not pick.
        /// </summary>
        private bool picking = false;
        /// <summary>
        /// Built lazily in OnPaint at the current wheel size.
        /// </summary>
        private Bitmap wheelImage = null;
        private ColorBarHSL lightnessBar;
        private System.ComponentModel.IContainer components = null;

        public ColorWheel()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        [Category("Custom")]
        [Description("用户在色轮或亮度条上选色后发生")]
        public event EventHandler SelectedColorChanged;

        [Category("Custom")]
        [Description("设置或获取当前选中颜色，代码设置不引发事件")]
        public Color SelectedRGBColor
        {
            get { return selectedRGBColor; }
            set
            {
                selectedRGBColor = value;
                HSLColor hsl = new HSLColor(value);
                // For grays GetHue and GetSaturation give 0, so the marker sits at the center.
                hue = hsl.Hue;
                saturation = hsl.Saturation;
                SetLightnessBar(hsl.Lightness);
                Invalidate();
            }
        }

        [Category("Custom")]
        [Description("获取当前选中颜色的HSL值")]
        public HSLColor SelectedHSLColor
        {
            get { return new HSLColor(selectedRGBColor); }
        }

        /// <summary>
        /// 色轮所在的正方形区域，位于亮度条上方并水平居中
        /// </summary>
        private Rectangle WheelRectangle
        {
            get
            {
                // Example: 210 by 186 with an 18-pixel bar gives min(210, 168) - 6 = 162, placed
                // at x = (210 - 162) / 2 = 24, y = 3.
                int size = Math.Max(1, Math.Min(Width, Height - lightnessBar.Height) - 6);
                return new Rectangle((Width - size) / 2, 3, size, size);
            }
        }

        /// <summary>
        /// 亮度条显示当前色相和饱和度，标记在指定亮度
        /// </summary>
        private void SetLightnessBar(double lightness)
        {
            HSLColor hsl = new HSLColor();
            hsl.Hue = hue;
            hsl.Saturation = saturation;
            lightnessBar.SelectedHSLColor = hsl;
            lightnessBar.Percent = (float)lightness;
        }

        private void SelectColor()
        {
            // The color comes from the bar's HSL value, so lightness is whatever the bar holds.
            selectedRGBColor = lightnessBar.SelectedHSLColor.Color;
            Invalidate();
            if (SelectedColorChanged != null)
                SelectedColorChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// 由色轮上的点取色相和饱和度，保持亮度条的亮度
        /// </summary>
        private void PickOnWheel(Point p)
        {
            Rectangle r = WheelRectangle;
            double radius = r.Width / 2.0;
            double dx = p.X - (r.X + radius);
            // Y is flipped so up is positive, matching HueAt and the minus sine in OnPaint.
            double dy = (r.Y + radius) - p.Y;
            hue = HueAt(dx, dy);
            // Clamped so drags outside the circle pick the edge.
            saturation = Math.Min(1.0, Math.Sqrt(dx * dx + dy * dy) / radius);
            // Passing the bar's own Percent back keeps the current lightness.
            SetLightnessBar(lightnessBar.Percent);
            SelectColor();
        }

        /// <summary>
        /// 相对圆心的偏移(向右、向上为正)对应的色相，色轮图片和取色共用
        /// </summary>
        private static double HueAt(double dx, double dy)
        {
            // Atan2 gives -180 to 180 degrees; adding 360 and taking the remainder maps it to
            // 0..360, e.g. dx 0, dy -10 gives -90, then 270.
            return (Math.Atan2(dy, dx) * 180 / Math.PI + 360) % 360;
        }

        private void lightnessBar_SelectedValueChanged(object sender, EventArgs e)
        {
            SelectColor();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Rectangle r = WheelRectangle;
            // Only distance matters here, so dy is not flipped.
            double dx = e.X - (r.X + r.Width / 2.0), dy = e.Y - (r.Y + r.Height / 2.0);
            picking = e.Button == MouseButtons.Left && Math.Sqrt(dx * dx + dy * dy) <= r.Width / 2.0;
            if (picking)
                PickOnWheel(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (picking && e.Button == MouseButtons.Left)
                PickOnWheel(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releasing any button ends the drag.
            picking = false;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (wheelImage != null)
            {
                // Rebuilt on the next paint because its size follows WheelRectangle.
                wheelImage.Dispose();
                wheelImage = null;
            }
        }

        /// <summary>
        /// 生成亮度0.5的色轮图片
        /// </summary>
        private Bitmap CreateWheelImage(int size)
        {
            Bitmap bmp = new Bitmap(size, size);
            double radius = size / 2.0;
            HSLColor hsl = new HSLColor();
            hsl.Lightness = 0.5;
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    // Offsets by 0.5 to sample pixel centers, with y flipped so up is positive.
                    double dx = x + 0.5 - radius, dy = radius - y - 0.5;
                    double d = Math.Sqrt(dx * dx + dy * dy);
                    // Pixels outside the circle are left unset.
                    if (d > radius)
                        continue;
                    hsl.Hue = HueAt(dx, dy);
                    hsl.Saturation = d / radius;
                    // Because of the cache, this per-pixel loop runs only after a resize.
                    bmp.SetPixel(x, y, hsl.Color);
                }
            }
            return bmp;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = WheelRectangle;
            if (wheelImage == null)
                wheelImage = CreateWheelImage(r.Width);
            e.Graphics.DrawImage(wheelImage, r.Location);
            //标记
            double radius = r.Width / 2.0, angle = hue * Math.PI / 180;
            // Example: hue 90, saturation 1 puts the marker at the top center of the wheel.
            int x = (int)(r.X + radius + Math.Cos(angle) * saturation * radius);
            int y = (int)(r.Y + radius - Math.Sin(angle) * saturation * radius);
            // White inner ring and black outer ring keep the marker visible on any hue.
            e.Graphics.DrawEllipse(Pens.White, x - 4, y - 4, 8, 8);
            e.Graphics.DrawEllipse(Pens.Black, x - 5, y - 5, 10, 10);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                if (wheelImage != null)
                    wheelImage.Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lightnessBar = new Veltetec.oComponent.ColorBarHSL();
            this.SuspendLayout();
            // 
            // lightnessBar
            // 
            this.lightnessBar.BarPadding = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this.lightnessBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lightnessBar.Name = "lightnessBar";
            this.lightnessBar.Size = new System.Drawing.Size(210, 18);
            this.lightnessBar.SelectedValueChanged += new System.EventHandler(this.lightnessBar_SelectedValueChanged);
            // 
            // ColorWheel
            // 
            this.Controls.Add(this.lightnessBar);
            this.Name = "ColorWheel";
            this.Size = new System.Drawing.Size(210, 186);
            this.ResumeLayout(false);
        }
    }
}
