/*
 * Draws a label with a transparent background and, after the normal label painting, outlines the
 * largest centered circle that fits its bounds in the foreground color.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Veltetec.oComponent
{
    public class ArcLabel : Label
    {
        public ArcLabel()
        {
            this.BackColor = Color.Transparent;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Pen p = new Pen(this.ForeColor, 1);
            int min = Math.Min(this.Width, this.Height);
            int offsetX = this.Width / 2 - min / 2;
            int offsetY = this.Height / 2 - min / 2;

            // Width 100 and height 60 give min 60 and offsets 20 and 0; the minus one keeps the
            // one-pixel outline inside the last pixel row and column.
            e.Graphics.DrawEllipse(p, offsetX, offsetY, min - 1, min - 1);
           
            p.Dispose();
            p = null;
        }
    }
}
