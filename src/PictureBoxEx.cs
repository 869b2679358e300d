/*
 * Adds hover and press feedback to a picture box by painting a translucent wash of its own
 * background color onto its window, outside the normal paint cycle. Entering paints alpha 128,
 * pressing paints alpha 64, and leaving calls Refresh so that a full repaint clears the wash.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Veltetec.oComponent
{
    internal class PictureBoxEx:PictureBox
    {
        private System.ComponentModel.IContainer components = null;
        public PictureBoxEx()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.Refresh();
        }

        protected override void OnMouseEnter(EventArgs e)
        {            
            base.OnMouseEnter(e);
            DrawButton(128);
        }

        protected  override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            DrawButton(64);
        }

        private  void DrawButton(int alpha)
        {
            // A Graphics from the handle draws straight to the window, and the control does not
            // keep what it draws, so the next repaint for any reason erases it.
            Graphics g = Graphics.FromHwnd(this.Handle);
            SolidBrush m = new SolidBrush(Color.FromArgb(alpha, this.BackColor));
            g.FillRectangle(m, this.ClientRectangle);

            m.Dispose();
            g.Dispose();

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
