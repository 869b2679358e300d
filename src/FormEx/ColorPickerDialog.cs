/*
 * A small owned dialog that hosts a ColorPicker and exposes its selected colour through
 * SelectedRGBColor. The "more" button switches the dialog between a 249-pixel and a 445-pixel
 * width and resizes the picker to fit. The owner is passed to the MdiDialog base.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Veltetec.oComponent.FormEx
{
    public class ColorPickerDialog:MdiDialog
    {
        private Button btMoreColor;
        public ColorPicker cpik;   //颜色选择器

        /// <summary>
        /// Tracks which width is shown. The width values are the client widths used by
        /// btMoreColor_Click for the simple and the extended layout.
        /// </summary>
        private bool more = false;   //显示颜色选择按钮
        private int simpleColorWidth = 249;
        private int moreColorWidth = 445;

        private System.ComponentModel.IContainer components = null;

        public ColorPickerDialog(BackgroundForm ownerForm)
            : base(ownerForm)
        {
            InitializeComponent();
        }

        [Category("Custom"), Description("当前选中颜色RGB值")]
        public Color SelectedRGBColor
        {
            get { return cpik.SelectedRGBColor; }
            set { cpik.SelectedRGBColor = value; }
        }

        [Category("Custom"), Description("当前选中颜色RGB值")]
        public bool ShowMoreButton
        {
            get { return btMoreColor.Visible; }
            set { btMoreColor.Visible = value;}
        }

        private void btMoreColor_Click(object sender, EventArgs e)
        {
            if (!btMoreColor.Visible)
                return;

            // Each click flips between the two widths, and the picker is set 5 pixels narrower
            // than the form.
            more = !more;
            this.Width = more ? moreColorWidth : simpleColorWidth;
            cpik.Width = this.Width - 5;
            (sender as Button).Text = more ? "<<一般" : "更多>>";

            // Repaints a 10-pixel strip around x = 244..254, where BaseForm drew the right border
            // at the narrow width (x = 248), so no stale border line is left inside the wider
            // dialog.
            this.Invalidate(new Rectangle(simpleColorWidth - 5, 0, 10, this.Height)); 
        }
        
        #region 标准自动生成代
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btMoreColor = new System.Windows.Forms.Button();
            this.cpik = new ColorPicker();
            this.SuspendLayout();
            // 
            // btMoreColor
            // 
            this.btMoreColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btMoreColor.Location = new System.Drawing.Point(91, 2);
            this.btMoreColor.Name = "btMoreColor";
            this.btMoreColor.Size = new System.Drawing.Size(125, 27);
            this.btMoreColor.TabIndex = 4;
            this.btMoreColor.Text = "更多>>";
            this.btMoreColor.UseVisualStyleBackColor = true;
            this.btMoreColor.Click += new System.EventHandler(this.btMoreColor_Click);
            // 
            // cpik
            // 
            this.cpik.Alpha = 0;
            this.cpik.BackColor = System.Drawing.Color.White;
            this.cpik.Location = new System.Drawing.Point(1, 31);
            this.cpik.MaximumSize = new System.Drawing.Size(456, 256);
            this.cpik.Name = "cpik";
            this.cpik.Opacity = 0F;
            this.cpik.Padding = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.cpik.Size = new System.Drawing.Size(243, 210);
            this.cpik.TabIndex = 5;
            // 
            // ColorPickerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(249, 221);
            this.Controls.Add(this.cpik);
            this.Controls.Add(this.btMoreColor);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColorPickerDialog";
            this.ShowInTaskbar = false;
            this.Text = "拾色器";
            this.Controls.SetChildIndex(this.btMoreColor, 0);
            this.Controls.SetChildIndex(this.cpik, 0);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
