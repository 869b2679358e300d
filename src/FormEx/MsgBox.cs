/*
 * Shows a modal message dialog whose five buttons and one check box are laid out once by the
 * designer and then shown or hidden per call. Each Show overload sets visibility, fills caption,
 * message and button texts, attaches Click handlers that store a number and close the form, then
 * blocks in ShowDialog until the form closes. The stored number is returned: 0 when the form
 * closes without a button, otherwise the button's position among those shown, plus 10 when the
 * check box is ticked.
 */
using System.Windows.Forms;

namespace Veltetec.oComponent.FormEx
{
    public class MsgBox : MdiDialog
    {
        private Label lbMsg;
        private System.ComponentModel.IContainer components = null;
        private Button bt1;
        private Button bt2;
        private Button bt3;

        /// <summary>
        /// InitializeComponent must run first because InitMsgBox and every Show overload use the
        /// controls it creates.
        /// </summary>
        public MsgBox(BackgroundForm form)
            : base(form)
        {
            InitializeComponent();
            InitMsgBox();
        }
        private void InitMsgBox()
        {
            // Centres the dialog over its parent when ShowDialog runs.
            this.StartPosition = FormStartPosition.CenterParent;
        }
        public void Show(string msgText)
        {
            // Every button and the check box are hidden, so this overload shows only the message,
            // returns nothing, and none of its buttons are visible to close it.
            ck1.Visible = bt1.Visible = bt2.Visible = bt3.Visible = bt4.Visible = bt5.Visible = false;
            this.lbMsg.Text = msgText;
            base.ShowDialog();
        }

        /// <summary>
        /// Single-button variant uses bt2, the middle slot at x 153, and returns 1 if it is pressed
        /// or 0 if the form is closed another way.
        /// </summary>
        public int Show(string captionText, string msgText, string buttontText)
        {
            int result = 0;

            ck1.Visible = bt1.Visible = bt3.Visible = bt4.Visible = bt5.Visible = false;
            bt2.Visible = true;
            this.Text = captionText;
            this.lbMsg.Text = msgText;
            this.bt2.Text = buttontText;
            // The lambda captures the local result, so the value written here is the one returned
            // once ShowDialog comes back.
            this.bt2.Click += (s, e) =>
            {
                result = 1;
                this.Close();
            };
            base.ShowDialog();
            return result;
        }
        /// <summary>
        /// Uses bt4 and bt5, placed at x 98 and x 209 between the three-button slots, and returns 1
        /// for the left one or 2 for the right one.
        /// </summary>
        public int Show(string captionText, string msgText, string buttontText1, string buttontText2)
        {
            int result = 0;

            ck1.Visible = bt1.Visible = bt2.Visible = bt3.Visible = false;
            bt4.Visible = bt5.Visible = true;
            this.Text = captionText;
            this.lbMsg.Text = msgText;
            this.bt4.Text = buttontText1;
            this.bt5.Text = buttontText2;
            this.bt4.Click += (s, e) =>
            {
                result = 1;
                this.Close();
            };
            this.bt5.Click += (s, e) =>
            {
                result = 2;
                this.Close();
            };
            base.ShowDialog();
            return result;
        }
        /// <summary>
        /// Returns 1, 2 or 3 for bt1, bt2 and bt3 from left to right.
        /// </summary>
        public int Show(string captionText, string msgText, string buttonText1, string buttontText2, string buttonText3)
        {
            int result = 0;
            ck1.Visible = bt4.Visible = bt5.Visible = false;
            bt1.Visible = bt2.Visible = bt3.Visible = true;

            this.Text = captionText;
            this.lbMsg.Text = msgText;
            this.bt1.Text = buttonText1;
            this.bt2.Text = buttontText2;
            this.bt3.Text = buttonText3;
            this.bt1.Click += (s, e) =>
            {
                result = 1;
                this.Close();
            };
            this.bt2.Click += (s, e) =>
            {
                result = 2;
                this.Close();
            };
            this.bt3.Click += (s, e) =>
            {
                result = 3;
                this.Close();
            };
            base.ShowDialog();
            return result;
        }
        /// <summary>
        /// The check box is read when a button is clicked, so pressing the second button with the
        /// box ticked returns 12 and unticked returns 2; closing without a button returns 0
        /// whatever the box shows.
        /// </summary>
        public int Show(string captionText, string msgText, string buttonText1, string buttontText2, string buttonText3, string checkBoxText)
        {
            int result = 0;

            bt4.Visible = bt5.Visible = false;
            bt3.Visible = true;
            bt1.Visible = bt2.Visible = bt3.Visible = true;
            ck1.Visible = true;
            this.Text = captionText;
            this.lbMsg.Text = msgText;
            this.bt1.Text = buttonText1;
            this.bt2.Text = buttontText2;
            this.bt3.Text = buttonText3;
            ck1.Text = checkBoxText;
            this.bt1.Click += (s, e) =>
            {
                result = ck1.Checked ? 11 : 1;
                this.Close();
            };
            this.bt2.Click += (s, e) =>
            {
                result = ck1.Checked ? 12 : 2;
                this.Close();
            };
            this.bt3.Click += (s, e) =>
            {
                result = ck1.Checked ? 13 : 3;
                this.Close();
            };
            base.ShowDialog();
            return result;
        }

        /// <summary>
        /// Releases the designer container only for a managed dispose, then lets the base form
        /// dispose itself and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbMsg = new System.Windows.Forms.Label();
            this.bt1 = new System.Windows.Forms.Button();
            this.bt2 = new System.Windows.Forms.Button();
            this.bt3 = new System.Windows.Forms.Button();
            this.bt4 = new System.Windows.Forms.Button();
            this.bt5 = new System.Windows.Forms.Button();
            this.ck1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lbMsg
            // 
            this.lbMsg.Location = new System.Drawing.Point(23, 42);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(341, 37);
            this.lbMsg.TabIndex = 3;
            this.lbMsg.Text = "label1";
            this.lbMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bt1
            // 
            this.bt1.Location = new System.Drawing.Point(42, 85);
            this.bt1.Name = "bt1";
            this.bt1.Size = new System.Drawing.Size(72, 33);
            this.bt1.TabIndex = 4;
            this.bt1.Text = "button1";
            this.bt1.UseVisualStyleBackColor = true;
            // 
            // bt2
            // 
            this.bt2.Location = new System.Drawing.Point(153, 85);
            this.bt2.Name = "bt2";
            this.bt2.Size = new System.Drawing.Size(72, 33);
            this.bt2.TabIndex = 4;
            this.bt2.Text = "button2";
            this.bt2.UseVisualStyleBackColor = true;
            // 
            // bt3
            // 
            this.bt3.Location = new System.Drawing.Point(264, 85);
            this.bt3.Name = "bt3";
            this.bt3.Size = new System.Drawing.Size(72, 33);
            this.bt3.TabIndex = 4;
            this.bt3.Text = "button3";
            this.bt3.UseVisualStyleBackColor = true;
            // 
            // bt4
            // 
            this.bt4.Location = new System.Drawing.Point(98, 85);
            this.bt4.Name = "bt4";
            this.bt4.Size = new System.Drawing.Size(72, 33);
            this.bt4.TabIndex = 4;
            this.bt4.Text = "button4";
            this.bt4.UseVisualStyleBackColor = true;
            // 
            // bt5
            // 
            this.bt5.Location = new System.Drawing.Point(209, 85);
            this.bt5.Name = "bt5";
            this.bt5.Size = new System.Drawing.Size(72, 33);
            this.bt5.TabIndex = 4;
            this.bt5.Text = "button5";
            this.bt5.UseVisualStyleBackColor = true;
            // 
            // ck1
            // 
            this.ck1.AutoSize = true;
            this.ck1.Location = new System.Drawing.Point(4, 119);
            this.ck1.Name = "ck1";
            this.ck1.Size = new System.Drawing.Size(78, 16);
            this.ck1.TabIndex = 5;
            this.ck1.Text = "checkBox1";
            this.ck1.UseVisualStyleBackColor = true;
            // 
            // MsgBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 140);
            this.Controls.Add(this.ck1);
            this.Controls.Add(this.bt2);
            this.Controls.Add(this.bt1);
            this.Controls.Add(this.bt3);
            this.Controls.Add(this.lbMsg);
            this.Controls.Add(this.bt5);
            this.Controls.Add(this.bt4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsgBox";
            this.Text = "MsgBox";
            this.Controls.SetChildIndex(this.bt4, 0);
            this.Controls.SetChildIndex(this.bt5, 0);
            this.Controls.SetChildIndex(this.lbMsg, 0);
            this.Controls.SetChildIndex(this.bt3, 0);
            this.Controls.SetChildIndex(this.bt1, 0);
            this.Controls.SetChildIndex(this.bt2, 0);
            this.Controls.SetChildIndex(this.ck1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Button bt4;
        private Button bt5;
        private CheckBox ck1;
        
    }
}
