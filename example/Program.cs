/*
 * Builds a demo window whose tab bar switches between two groups of controls and whose three
 * buttons open a skin dialog, a color picker and a message box. Each dialog's outcome is shown in
 * a label and saved to an ini file in the startup folder, and the constructor reads it back so the
 * last result shows on the next start. The tab buttons are reached through tabBar.Controls, so
 * that code runs after InitializeComponent has created the tab bar.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;

namespace Veltetec.oComponent.Example
{
    /// <summary>
    /// 示例主窗体：标签栏、提示按钮、互斥自锁按钮、圆形标签，以及打开三个对话框的按钮
    /// </summary>
    public class MainForm : BackgroundForm
    {
        /// <summary>
        /// ShowResult writes to this file and the constructor reads it, both under section
        /// "Example", key "LastResult".
        /// </summary>
        private string iniFile = Path.Combine(Application.StartupPath, "example.ini");
        private TabBar tabBar;
        private TipButton tipButton;
        private oButton lockButton1, lockButton2;
        private ArcLabel arcLabel;
        private Button btSkin, btColor, btMsg;
        private Label lbResult;

        public MainForm()
        {
            InitializeComponent();
            //每个标签显示自己的控件
            ((TabButton)tabBar.Controls[0]).ContextControls = new Control[] { tipButton, lockButton1, lockButton2 };
            ((TabButton)tabBar.Controls[1]).ContextControls = new Control[] { arcLabel };
            // Set only after both tab buttons have their ContextControls assigned.
            tabBar.SelectedIndex = 0;
            lbResult.Text = "上次结果: " + Util.ReadIniString(iniFile, "Example", "LastResult");
        }

        private void ShowResult(string text)
        {
            lbResult.Text = text;
            // Each result overwrites the single LastResult key, so only the latest one survives a
            // restart.
            Util.WriteIniString(iniFile, "Example", "LastResult", text);
        }

        private void btSkin_Click(object sender, EventArgs e)
        {
            new SkinDialog(this).ShowDialog();
            // Read after ShowDialog returns, so it reports the form's draw mode and back color as
            // they stand then.
            ShowResult("皮肤: " + BackgroundDrawMode + ", " + BackColor.Name);
        }

        private void btColor_Click(object sender, EventArgs e)
        {
            ColorPickerDialog dialog = new ColorPickerDialog(this);
            // The picker starts from the form's current back color; the color it holds is reported
            // however the dialog was closed.
            dialog.SelectedRGBColor = BackColor;
            dialog.ShowDialog();
            ShowResult("拾色器: " + dialog.SelectedRGBColor.Name);
        }

        private void btMsg_Click(object sender, EventArgs e)
        {
            int result = new MsgBox(this).Show("MsgBox", "保存修改吗?", "是", "否", "取消", "记住选择");
            ShowResult("MsgBox: " + result);
        }

        private void InitializeComponent()
        {
            this.tabBar = new TabBar();
            this.tipButton = new TipButton();
            this.lockButton1 = new oButton();
            this.lockButton2 = new oButton();
            this.arcLabel = new ArcLabel();
            this.btSkin = new Button();
            this.btColor = new Button();
            this.btMsg = new Button();
            this.lbResult = new Label();
            this.SuspendLayout();
            this.tabBar.Location = new Point(20, 40);
            this.tabBar.Size = new Size(240, 28);
            this.tabBar.Text = "按钮,标签";
            this.tipButton.Location = new Point(20, 80);
            this.tipButton.Size = new Size(70, 55);
            this.tipButton.Text = "提示按钮";
            this.tipButton.BackColor = Color.LightYellow;
            this.tipButton.ForeColor = Color.DarkBlue;
            this.lockButton1.Location = new Point(100, 80);
            this.lockButton2.Location = new Point(180, 80);
            this.lockButton1.SelfLocking = this.lockButton2.SelfLocking = true;
            this.lockButton1.Exclusion = this.lockButton2.Exclusion = true;
            this.lockButton1.ImageSelect = this.lockButton2.ImageSelect = null;
            this.lockButton1.BackColor = this.lockButton2.BackColor = Color.LightGray;
            this.arcLabel.Location = new Point(20, 80);
            this.arcLabel.Size = new Size(100, 60);
            this.btSkin.Location = new Point(20, 160);
            this.btSkin.Size = new Size(90, 27);
            this.btSkin.Text = "皮肤...";
            this.btSkin.Click += new EventHandler(this.btSkin_Click);
            this.btColor.Location = new Point(120, 160);
            this.btColor.Size = new Size(90, 27);
            this.btColor.Text = "拾色器...";
            this.btColor.Click += new EventHandler(this.btColor_Click);
            this.btMsg.Location = new Point(220, 160);
            this.btMsg.Size = new Size(90, 27);
            this.btMsg.Text = "MsgBox...";
            this.btMsg.Click += new EventHandler(this.btMsg_Click);
            this.lbResult.Location = new Point(20, 200);
            this.lbResult.Size = new Size(400, 20);
            this.ClientSize = new Size(480, 240);
            this.Controls.AddRange(new Control[] { tabBar, tipButton, lockButton1, lockButton2, arcLabel, btSkin, btColor, btMsg, lbResult });
            this.Text = "Veltetec.oComponent 示例";
            this.ResumeLayout(false);
        }
    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            ApplicationEx.Run(new MainForm(), "Veltetec.oComponent.Example");
        }
    }
}
