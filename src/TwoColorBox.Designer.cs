namespace Veltetec.oComponent {
	
    partial class TwoColorBox {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.cb2 = new ColorBox();
            this.cb1 = new ColorBox();
            this.SuspendLayout();
            //
            // cb2
            //
            this.cb2.Color = System.Drawing.Color.Blue;
            this.cb2.Exclusion = true;
            this.cb2.FrameWidth = 1;
            this.cb2.Location = new System.Drawing.Point(103, 0);
            this.cb2.Name = "cb2";
            this.cb2.Selected = false;
            this.cb2.Size = new System.Drawing.Size(96, 38);
            this.cb2.TabIndex = 0;
            this.cb2.Text = "colorBox1";
            this.cb2.Visible = false;
            //
            // cb1
            //
            this.cb1.Color = System.Drawing.Color.Blue;
            this.cb1.Exclusion = true;
            this.cb1.FrameWidth = 1;
            this.cb1.Location = new System.Drawing.Point(1, 1);
            this.cb1.Name = "cb1";
            this.cb1.Selected = false;
            this.cb1.Size = new System.Drawing.Size(96, 38);
            this.cb1.TabIndex = 0;
            this.cb1.Text = "colorBox1";
            //
            // TwoColorBox
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.cb2);
            this.Controls.Add(this.cb1);
            this.MaximumSize = new System.Drawing.Size(232, 40);
            this.MinimumSize = new System.Drawing.Size(232, 40);
            this.Name = "TwoColorBox";
            this.Size = new System.Drawing.Size(232, 40);
            this.ResumeLayout(false);

        }

        #endregion

        private ColorBox cb1;
        private ColorBox cb2;
    }
}
