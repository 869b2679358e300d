/*
 * Declares an empty user control of 206 by 444 pixels with font-based scaling; it has no behavior
 * beyond its designer setup.
 */
using System.Windows.Forms;

namespace Veltetec.oComponent.ToolBoxs
{
    #region 类

    #region ToolBox
    public class ToolBox : UserControl
    {
        public ToolBox()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components = null;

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
            // 
            // ToolBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ToolBox";
            this.Size = new System.Drawing.Size(206, 444);
            this.ResumeLayout(false);

        }
    }
    #endregion
    #endregion
}
