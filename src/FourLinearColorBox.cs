/*
 * Lets the user pick one of four gradient directions by clicking among four LinearColorBox
 * children laid out in a row. The constructor wires every child's MouseClick to one handler, which
 * copies the clicked child's LinearMode into this control. The LinearMode setter stores the value
 * and raises LinearModeChanged only when it differs.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    class FourLinearColorBox : UserControl
    {
        public FourLinearColorBox()
        {
            InitializeComponent();
            //增加透明支持
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // Must run after InitializeComponent, which creates lcb1; assigning the field directly
            // starts at ForwardDiagonal without raising LinearModeChanged.
            linearMode = lcb1.LinearMode;
            lcb1.MouseClick += new MouseEventHandler(lcbMouseClick);
            lcb2.MouseClick += new MouseEventHandler(lcbMouseClick);
            lcb3.MouseClick += new MouseEventHandler(lcbMouseClick);
            lcb4.MouseClick += new MouseEventHandler(lcbMouseClick);
        }

        void lcbMouseClick(object sender, MouseEventArgs e)
        {
            // Right and middle clicks are ignored.
            if (e.Button != MouseButtons.Left) return;
            // The sender is always one of the four boxes subscribed in the constructor.
            LinearMode = (sender as LinearColorBox).LinearMode;
        }

        public event EventHandler LinearModeChanged;

        #region 公共属性
        /// <summary>
        /// 渐变模式
        /// </summary>
        [Category("Custom"), Description("渐变模式")]
        public LinearGradientMode LinearMode
        {
            get { return linearMode; }
            set
            {
                // Repeating the current mode, for example clicking lcb1 right after construction,
                // raises nothing.
                if (linearMode != value)
                {
                    linearMode = value;
                    // Handlers receive null instead of EventArgs.Empty.
                    if (LinearModeChanged != null) LinearModeChanged(this, null);
                }
            }
        }
        #endregion

        #region 变量区
        LinearGradientMode linearMode;
        #endregion

        #region 自动生成代码区
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lcb4 = new LinearColorBox();
            this.lcb3 = new LinearColorBox();
            this.lcb2 = new LinearColorBox();
            this.lcb1 = new LinearColorBox();
            this.SuspendLayout();
            // lcb4
            this.lcb4.Exclusion = true;
            this.lcb4.FrameWidth = 1;
            this.lcb4.LinearColor1 = System.Drawing.Color.Black;
            this.lcb4.LinearColor2 = System.Drawing.Color.White;
            this.lcb4.LinearMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.lcb4.Location = new System.Drawing.Point(179, 0);
            this.lcb4.Name = "lcb4";
            this.lcb4.Selected = false;
            this.lcb4.Size = new System.Drawing.Size(54, 38);
            this.lcb4.TabIndex = 4;
            this.lcb4.TabStop = false;
            // lcb3
            this.lcb3.Exclusion = true;
            this.lcb3.FrameWidth = 1;
            this.lcb3.LinearColor1 = System.Drawing.Color.Black;
            this.lcb3.LinearColor2 = System.Drawing.Color.White;
            this.lcb3.LinearMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.lcb3.Location = new System.Drawing.Point(120, 0);
            this.lcb3.Name = "lcb3";
            this.lcb3.Selected = false;
            this.lcb3.Size = new System.Drawing.Size(54, 38);
            this.lcb3.TabIndex = 5;
            this.lcb3.TabStop = false;
            // lcb2
            this.lcb2.Exclusion = true;
            this.lcb2.FrameWidth = 1;
            this.lcb2.LinearColor1 = System.Drawing.Color.Black;
            this.lcb2.LinearColor2 = System.Drawing.Color.White;
            this.lcb2.LinearMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            this.lcb2.Location = new System.Drawing.Point(61, 0);
            this.lcb2.Name = "lcb2";
            this.lcb2.Selected = false;
            this.lcb2.Size = new System.Drawing.Size(54, 38);
            this.lcb2.TabIndex = 2;
            this.lcb2.TabStop = false;
            // lcb1
            this.lcb1.Exclusion = true;
            this.lcb1.FrameWidth = 1;
            this.lcb1.LinearColor1 = System.Drawing.Color.Black;
            this.lcb1.LinearColor2 = System.Drawing.Color.White;
            this.lcb1.LinearMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.lcb1.Location = new System.Drawing.Point(2, 0);
            this.lcb1.Name = "lcb1";
            this.lcb1.Selected = true;
            this.lcb1.Size = new System.Drawing.Size(54, 38);
            this.lcb1.TabIndex = 3;
            this.lcb1.TabStop = false;
            // FourLinearColorBox
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lcb4);
            this.Controls.Add(this.lcb3);
            this.Controls.Add(this.lcb2);
            this.Controls.Add(this.lcb1);
            this.MaximumSize = new System.Drawing.Size(236, 40);
            this.MinimumSize = new System.Drawing.Size(232, 40);
            this.Name = "FourLinearColorBox";
            this.Size = new System.Drawing.Size(236, 40);
            this.ResumeLayout(false);

        }

        #endregion


        private System.ComponentModel.IContainer components = null;
        private LinearColorBox lcb4;
        private LinearColorBox lcb3;
        private LinearColorBox lcb2;
        private LinearColorBox lcb1;
        #endregion
    }
}
