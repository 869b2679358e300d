/*
 * Restyles the owning BackgroundForm with either a solid colour plus opacity or one of eight
 * embedded skin images, using a two-tab bar to switch pages. Tab changes call OnColorTabSelected
 * or OnImageTabSelected, which swap the visible controls and resize the dialog to the page's
 * bottom edge. Colour settings are committed only by Apply, while a picked image goes to the owner
 * at once; both paths write each setting to the dialog and to ParentWindow.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Veltetec.oComponent.FormEx
{    
    public class SkinDialog : ColorPickerDialog
    {
        #region 构造函数
        /// <summary>
        /// Starts on the colour page with the more button hidden and the height cut to
        /// ColorPageHeight, 244 with the designer's picker at y 31 and 210 high.
        /// </summary>
        public SkinDialog(BackgroundForm ownerForm)
            : base(ownerForm)
        {
            InitializeComponent();
            this.ShowMoreButton = false;
            this.Height = ColorPageHeight;
        }
        #endregion
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The designer leaves the list empty, so the skins are loaded here; array order fixes
            // the index picList reports, skin0 at index 0.
            picList.Images = new Image[]{
                Util.GetEmbeddedResourceImage("Veltetec.oComponent.Resources.Skin.skin0.jpg"),
                Util.GetEmbeddedResourceImage("Veltetec.oComponent.Resources.Skin.skin1.jpg"),
                Util.GetEmbeddedResourceImage("Veltetec.oComponent.Resources.Skin.skin2.jpg"),
                Util.GetEmbeddedResourceImage("Veltetec.oComponent.Resources.Skin.skin3.jpg"),
                Util.GetEmbeddedResourceImage("Veltetec.oComponent.Resources.Skin.skin4.jpg"),
                Util.GetEmbeddedResourceImage("Veltetec.oComponent.Resources.Skin.skin5.jpg"),
                Util.GetEmbeddedResourceImage("Veltetec.oComponent.Resources.Skin.skin6.jpg"),
                Util.GetEmbeddedResourceImage("Veltetec.oComponent.Resources.Skin.skin7.jpg")
            };
            // ParentWindow is used unchecked here and below, so the dialog needs a BackgroundForm
            // owner by load time; in BackColor mode the picker is preset to the owner's colour and
            // opacity so Apply without changes keeps them.
            if (ParentWindow.BackgroundDrawMode == BackgroundDrawMode.BackColor)
            {
                OnColorTabSelected();
                cpik.SelectedRGBColor = ParentWindow.BackColor;
                cpik.Opacity = (float)ParentWindow.Opacity;
            }
            else if (ParentWindow.BackgroundDrawMode == BackgroundDrawMode.BackgroundImage)
            {
                // Selecting the image tab opens its page through tabBar_SelectedIndexChanged, so
                // a click on the colour tab then switches back.
                tabBar.SelectedIndex = 1;
            }
        }
        private void tabBar_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the colour page and any other index the image page; the transparent tab
            // background set for the image page is not reset on returning to colour.
            if (tabBar.SelectedIndex == 0)
                OnColorTabSelected();
            else
            {
                OnImageTabSelected();
                tabBar.BackColor = Color.Transparent;
            }
        }
        private void OnColorTabSelected()
        {
            // Changes no draw mode, so the owner keeps its image until Apply is pressed.
            this.Height = ColorPageHeight;
            cpik.Visible = btApply.Visible = true;
            picList.Visible = false;
        }
        private void btApply_Click(object sender, EventArgs e)
        {
            // The change event fires only when the mode actually switches, so repeated Apply
            // clicks in BackColor mode update colours without raising it.
            if (this.BackgroundDrawMode != BackgroundDrawMode.BackColor)
            {
                BackgroundForm form = ParentWindow;
                form.BackgroundDrawMode = this.BackgroundDrawMode = BackgroundDrawMode.BackColor;
                if (BackgroundDrawModeChanged != null) BackgroundDrawModeChanged(this, null);

            }
            this.BackImage = null;
            this.Opacity = ParentWindow.Opacity = cpik.Opacity;
            // Alpha is forced to 255, so transparency comes only from the Opacity copied above.
            this.BackColor = ParentWindow.BackColor = Color.FromArgb(255, SelectedRGBColor.R, SelectedRGBColor.G, SelectedRGBColor.B);
            Color foreTempColor = Color.Empty;
            // Foreground contrasts with the picked lightness: 0.3 gives white, 0.5 or 0.8 black,
            // and a value outside 0 to 1 leaves Color.Empty.
            if (0.0 <= cpik.SelectedColorLightness && cpik.SelectedColorLightness < 0.5)
                foreTempColor = Color.White;
            else if (0.5 <= cpik.SelectedColorLightness && cpik.SelectedColorLightness <= 1.0)
                foreTempColor = Color.Black;
            this.ForeColor = ParentWindow.ForeColor = foreTempColor;
            this.TransparentAllControl = ParentWindow.TransparentAllControl = true;
        }

        private void OnImageTabSelected()
        {            
            cpik.Visible = btApply.Visible = false;
            picList.Visible = true;
            // picList moves into the picker's slot before the height is read, so ImagePageHeight
            // gives 31 + 210 + 3 = 244 rather than 506 at the designer's y 293.
            picList.Location = cpik.Location;
            this.Height = ImagePageHeight;
            // Image mode is set and the event raised on every visit, even with SelectedIndex -1,
            // where the owner's current image is left in place.
            ParentWindow.BackgroundDrawMode = this.BackgroundDrawMode = BackgroundDrawMode.BackgroundImage;
            if (picList.SelectedIndex >= 0)
            {
                this.BackImage = ParentWindow.BackImage = picList.SelectedImage;
            }
            if (BackgroundDrawModeChanged != null) BackgroundDrawModeChanged(this, null);
        }

        private void picList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Applies the picked image to the dialog and the owner straight away, without an Apply
            // step.
            this.BackImage = ParentWindow.BackImage = picList.SelectedImage;
        }

        #region Event
        /// <summary>
        /// Raised with null event args, so handlers read the new mode from the dialog or its owner.
        /// </summary>
        [Category("Custom")]
        [Description("背景绘制模式改变后发生的事件")]
        public event EventHandler BackgroundDrawModeChanged;
        #endregion 
        
        private BackgroundForm ParentWindow
        {
            get
            {
                // The as cast gives null for an owner of any other type.
                return this.Owner as BackgroundForm;
            }
        }
        private int ColorPageHeight
        {
            get
            {
                return cpik.Bottom + 3;
            }
        }
        private int ImagePageHeight
        {
            get
            {
                return picList.Bottom + 3;
            }
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.picList = new Veltetec.oComponent.PictureList();
            this.btApply = new System.Windows.Forms.Button();
            this.tabBar = new Veltetec.oComponent.TabBar();
            this.SuspendLayout();
            // 
            // cpik
            // 
            this.cpik.Location = new System.Drawing.Point(3, 31);
            this.cpik.SelectedRGBColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.cpik.Size = new System.Drawing.Size(456, 210);
            // 
            // picList
            // 
            this.picList.Columns = 4;
            this.picList.Images = new System.Drawing.Image[0];
            this.picList.Location = new System.Drawing.Point(3, 293);
            this.picList.Name = "picList";
            this.picList.SelectedIndex = -1;
            this.picList.Size = new System.Drawing.Size(456, 210);
            this.picList.TabIndex = 7;
            this.picList.SelectedIndexChanged += new System.EventHandler(this.picList_SelectedIndexChanged);
            // 
            // btApply
            // 
            this.btApply.Location = new System.Drawing.Point(8, 220);
            this.btApply.Name = "btApply";
            this.btApply.Size = new System.Drawing.Size(442, 21);
            this.btApply.TabIndex = 8;
            this.btApply.Text = "应用";
            this.btApply.UseVisualStyleBackColor = true;
            this.btApply.Click += new System.EventHandler(this.btApply_Click);
            // 
            // tabBar
            // 
            this.tabBar.AlignmentMode = System.Drawing.ContentAlignment.BottomCenter;
            this.tabBar.Location = new System.Drawing.Point(128, 2);
            this.tabBar.Name = "tabBar";
            this.tabBar.SelectedIndex = 0;
            this.tabBar.Size = new System.Drawing.Size(206, 28);
            this.tabBar.TabCount = 2;
            this.tabBar.TabIndex = 9;
            this.tabBar.SelectedIndexChanged += new System.EventHandler(this.tabBar_SelectedIndexChanged);
            // 
            // SkinDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(462, 555);
            this.Controls.Add(this.tabBar);
            this.Controls.Add(this.btApply);
            this.Controls.Add(this.picList);
            this.MaximumSize = new System.Drawing.Size(462, 1080);
            this.Name = "SkinDialog";
            this.ShowMoreButton = true;
            this.Text = "皮肤";
            this.Controls.SetChildIndex(this.cpik, 0);
            this.Controls.SetChildIndex(this.picList, 0);
            this.Controls.SetChildIndex(this.btApply, 0);
            this.Controls.SetChildIndex(this.tabBar, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private PictureList picList;
        private Button btApply;
        private TabBar tabBar;

        #endregion

    }
}
