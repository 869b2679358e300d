/*
 * Builds a colour picker from a swatch table, a colour wheel, an opacity slider, a two-colour box,
 * a gradient-mode selector and a gradient preview, and keeps them showing the same colour. The
 * current colour is held as a base colour plus a separate opacity fraction. Each child's change
 * handler stores the new base first and then pushes it to the other children, so the equality test
 * at the top of each handler stops any change that echoes back. The table, wheel, opacity and
 * gradient-mode handlers finish in RefreshLinearColorPreview, which copies the two-colour box into
 * the preview and raises SelectedColorChanged. A checkbox switches between a short single-colour
 * layout and a taller gradient layout.
 */
namespace Veltetec.oComponent
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// 拾色器工具.
    /// </summary>
    public class ColorPicker : UserControl
    {
        /// <summary>
        /// Base colour that the handlers compare against; its alpha never reaches output, because
        /// BaseRGB2ARGB replaces it with the current opacity.
        /// </summary>
        private Color selectedBaseRGBColor = System.Drawing.Color.AntiqueWhite;//整个选择控件当前的颜色
        /// <summary>
        /// Fraction that the slider handler clamps into 0 to 1; the alpha shown is floor(255 times
        /// it).
        /// </summary>
        private float opacity = 1.0f;
        /// <summary>
        /// Backing delegate lists for the two public events, changed only through the
        /// compare-and-swap add and remove accessors below.
        /// </summary>
        private EventHandler EventSelectedColorChanged;
        private EventHandler EventLinearEnableChanged;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox ckLinear;
        private FourLinearColorBox fourLCB;
        private TwoColorBox twoCB;
        private ColorTableEx colorTableEx;
        private ColorWheel colorWheel;
        private ColorBar opacitySlider;
        private LinearColorBox lcb;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorPicker"/> class.
        /// </summary>
        public ColorPicker()
        {
            // Must come first, because everything below reads the child controls it creates. The
            // handlers are attached after it, so its initial colour assignments to the wheel and
            // the two-colour box do not run the sync code.
            this.InitializeComponent();
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint| ControlStyles.OptimizedDoubleBuffer, true);
   
            //事件绑定
            colorTableEx.SelectedIndexChanged += new EventHandler(OnColorTableSelectionChanged);
            colorWheel.SelectedColorChanged += new EventHandler(OnColorWheelSelectionChanged);
            opacitySlider.SelectedValueChanged += new EventHandler(OnOpacityValueChanged);
            twoCB.SelectedBoxChanged += new EventHandler(this.twoCB_SelectedBoxChanged);
            //渐变色初始化
            lcb.LinearColor1 = twoCB.RGBColor1;
            lcb.LinearColor2 = twoCB.RGBColor2;
            // The preview starts with the box's two colours and the selector's mode, and the mode
            // handler is attached only after this copy.
            lcb.LinearMode = fourLCB.LinearMode;
            fourLCB.LinearModeChanged += new System.EventHandler(this.fourLCB_LinearModeChanged);
            ckLinear.CheckedChanged += new System.EventHandler(this.ckLinear_CheckedChanged);
        }

        /// <summary>
        /// 加载时初始化选中色的RGB值，给Input框上色
        /// </summary>
        /// <param name="e">
        /// 事件数据
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Aligns the two-colour box with the table's initial selection. The height then picks
            // the layout: 255 shows the gradient row, whose controls start at Y 212 and are 40
            // high, while 210 ends just below the checkbox, which spans Y 191 to 207.
            twoCB.SelectedRGBColor = colorTableEx.SelectedColor;
            //渐变显示与否，对应拾色器出现两种形态：下面的色彩渐变栏出现与不出现
            this.Height = ckLinear.Checked ? 255 : 210;
        }

        private void twoCB_SelectedBoxChanged(object sender, EventArgs e)
        {
            // The box colour is made opaque before the comparison, so a change that alters only
            // alpha fails the test and updates nothing, opacity included.
            Color tmpC = Color.FromArgb(255, twoCB.SelectedRGBColor);
            if (tmpC != selectedBaseRGBColor)
            {
                selectedBaseRGBColor = tmpC;
                // When the box reports SelfColorChange, its own alpha becomes the picker's
                // opacity. Example: alpha 128 gives 128 / 255, about 0.502.
                if (twoCB.SelfColorChange) //自己改变保存的颜色
                {
                    opacity = twoCB.SelectedRGBColor.A / 255f;
                    opacitySlider.Percent = opacity;
                }
                // The table's selection is replaced only when ColorExist reports the colour
                // missing; a colour already in the table leaves the table untouched.
                if (!colorTableEx.ColorExist(tmpC))
                    colorTableEx.SelectedColor = tmpC;
                colorWheel.SelectedRGBColor = tmpC;
            }
        }

        /// <summary>
        /// Handles the SelectedColorChanged event of the ColorWheel control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        private void OnColorWheelSelectionChanged(object sender, EventArgs e)
        {
            // Unlike the box handler, this compares the wheel's colour as returned, without
            // forcing its alpha to 255.
            Color tmpC = colorWheel.SelectedRGBColor;
            if (tmpC != selectedBaseRGBColor)
            {
                selectedBaseRGBColor = tmpC;
                
                if (!colorTableEx.ColorExist(tmpC))
                    colorTableEx.SelectedColor = tmpC;

                // The box receives the wheel colour with the current opacity as alpha, so a change
                // of hue keeps the chosen transparency.
                twoCB.SelectedRGBColor = BaseRGB2ARGB(tmpC);
                RefreshLinearColorPreview();
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the ColorTableEx control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        private void OnColorTableSelectionChanged(object sender, EventArgs e)
        {
            Color tmpC = colorTableEx.SelectedColor;
            if (tmpC != selectedBaseRGBColor)
            {
                selectedBaseRGBColor = tmpC;
                // The wheel takes the table colour as it is, while the box gets it with the
                // current opacity applied.
                colorWheel.SelectedRGBColor = tmpC;
                twoCB.SelectedRGBColor = BaseRGB2ARGB(tmpC);
                RefreshLinearColorPreview();
            }
        }

       
        /// <summary>
        /// Handles the SelectedValueChanged event of the opacity slider.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.EventArgs"/> instance containing the event data.
        /// </param>
        private void OnOpacityValueChanged(object sender, EventArgs e)
        {
            // Clamps the slider value into 0 to 1 before use. Example: Percent 0.5 gives alpha
            // floor(127.5) = 127, and 1.0 gives 255.
            opacity = Math.Max(0f, opacitySlider.Percent);
            opacity = Math.Min(1.0f, opacity);
            twoCB.SelectedRGBColor = Color.FromArgb((int)Math.Floor(255 * opacity), selectedBaseRGBColor);
            RefreshLinearColorPreview();
        }

        /// <summary>
        /// Gets or sets the selected RGB color.
        /// </summary>
        /// <value>
        /// The selected RGB color.
        /// </value>
        [DefaultValue(typeof(Color), "0, 0, 0, 0")]
        [Description("设置或获取颜色显示框的颜色")]
        [Category("Custom")]  
        public Color SelectedRGBColor
        {
            // Not read back from any child; the colour is rebuilt from the stored base and opacity
            // each time.
            get { return this.BaseRGB2ARGB(selectedBaseRGBColor); }
            set
            {
                // The box gets the full ARGB value first. Its alpha then sets opacity and the
                // slider, and only the opaque copy goes to the wheel and the table.
                this.twoCB.SelectedRGBColor = value;
                this.opacity = value.A / 255f;
                this.opacitySlider.Percent = this.opacity;
                
                value = Color.FromArgb(255, value);

                //Set new color
                colorWheel.SelectedRGBColor = value;
                if (!this.colorTableEx.ColorExist(value))
                {
                    this.colorTableEx.SelectedColor = value;
                }        
                //refresh info
                this.RefreshLinearColorPreview();
            }
        }

        #region oObjectInspector -- 属性

        [Description("获取当前颜色亮度")]
        [Category("Custom")]  
        public double SelectedColorLightness
        {
            // Lightness comes from the wheel's HSL form of its own current colour.
            get { return this.colorWheel.SelectedHSLColor.Lightness; }
        }

     

        [Description("获取或设置是否显示渐变栏")]
        [Category("Custom")]
        [DefaultValue(false)]  
        public bool ShowLinearColorBar
        {
            // The checkbox is the only storage. Changing it raises CheckedChanged, which resizes
            // the control and flips SingleColor.
            get { return this.ckLinear.Checked; }
            set { this.ckLinear.Checked = value; }
        }

        [DefaultValue(1.0f)]
        [Category("Custom")]  
        [Description("设置或获取当前显示色的透明度%0~100%")]
        public float Opacity
        {
            get
            {
                return this.opacity;
            }
            set
            {
                // Only a different value does anything. The value is not clamped here; the slider
                // handler called next rereads the slider's Percent and clamps that into 0 to 1.
                if (this.opacity != value)
                {
                    this.opacity = value;
                    this.opacitySlider.Percent = this.opacity;
                    // Called directly with null event data, so the box colour and the preview
                    // update even if the slider raises no event of its own.
                    this.OnOpacityValueChanged(this.opacitySlider, null);
                }
            }
        }

        [Category("Custom")]  
        [Description("设置或获取当前显示色的Alpha值 0~255")]
        public int Alpha
        {
            // Example: opacity 1.0 gives 255 and opacity 0.5 gives floor(127.5) = 127.
            get { return (int)Math.Floor(255 * this.opacity); }
            set
            {
                // Goes through Opacity, so the same change check applies, and the slider handler
                // applies the same clamping.
                this.Opacity = value / 255.0f;
            }
        }

        [Category("Custom")]  
        [DefaultValue(true)]
        [Description("是否显示允许第二个颜色显示框")]
        public bool SingleColor
        {
            get { return this.twoCB.SingleColor; }
            set { this.twoCB.SingleColor = value; }
        }

        [Description("获取当前渐变色1")]
        [Category("Custom")]  
        public Color LinearColor1
        {
            // The three gradient getters read the preview control, which only
            // RefreshLinearColorPreview updates.
            get { return lcb.LinearColor1; }
        }

        [Description("获取当前渐变色2")]
        [Category("Custom")]  
        public Color LinearColor2
        {
            get { return lcb.LinearColor2; }
        }

        [Category("Custom")]  
        [Description("获取当前渐变模式")]
        public LinearGradientMode LinearMode
        {
            get { return lcb.LinearMode; }
        }

        #endregion

        /// <summary>
        /// 指定颜色是否改变事件
        /// </summary>
        /// <remarks>
        /// Occurs when [selected color changed].
        /// </remarks>
        public event EventHandler SelectedColorChanged
        {
            add
            {
                // Lock-free subscribe: it reads the current list, builds the combined list, and
                // stores it only if the field still holds the list it read. If another thread
                // changed the field in between, CompareExchange returns that newer list and the
                // loop retries with it.
                EventHandler handler;
                EventHandler eventSelectedColorChanged = EventSelectedColorChanged;  // copy EventSelectedColorChanged;
                do
                {
                    handler = eventSelectedColorChanged;
                    EventHandler value2 = (EventHandler)Delegate.Combine(handler, value);
                    eventSelectedColorChanged = Interlocked.CompareExchange<EventHandler>(ref EventSelectedColorChanged, value2, handler);
                }
                while (eventSelectedColorChanged != handler);
            }
            remove
            {
                // Same retry loop as add, using Delegate.Remove; removing a handler that is not
                // subscribed leaves the list as it was.
                EventHandler handler;
                EventHandler eventSelectedColorChanged = EventSelectedColorChanged;  // copy EventSelectedColorChanged;
                do
                {
                    handler = eventSelectedColorChanged;
                    EventHandler value2 = (EventHandler)Delegate.Remove(handler, value);
                    eventSelectedColorChanged = Interlocked.CompareExchange<EventHandler>(ref EventSelectedColorChanged, value2, handler);
                }
                while (eventSelectedColorChanged != handler);
            }
        }

        /// <summary>
        /// 拾色器是双颜色模式或是希望渐变色模式.
        /// </summary>
        /// <see cref="SelectedRGBColor"/>
        public event EventHandler LinearEnableChanged
        {
            add
            {
                // Same compare-and-swap loops as SelectedColorChanged, applied to the
                // LinearEnableChanged list.
                EventHandler handler;
                EventHandler eventLinearEnableChanged = EventLinearEnableChanged;  // copy EventLinearEnableChanged;
                do
                {
                    handler = eventLinearEnableChanged;
                    EventHandler value2 = (EventHandler)Delegate.Combine(handler, value);
                    eventLinearEnableChanged = Interlocked.CompareExchange<EventHandler>(ref EventLinearEnableChanged, value2, handler);
                }
                while (eventLinearEnableChanged != handler);
            }
            remove
            {
                EventHandler handler;
                EventHandler eventLinearEnableChanged = EventLinearEnableChanged;  // copy EventLinearEnableChanged;
                do
                {
                    handler = eventLinearEnableChanged;
                    EventHandler value2 = (EventHandler)Delegate.Remove(handler, value);
                    eventLinearEnableChanged = Interlocked.CompareExchange<EventHandler>(ref EventLinearEnableChanged, value2, handler);
                }
                while (eventLinearEnableChanged != handler);
            }
        }

        #region 工具函数
        /// <summary>
        /// 在基本色上加上当前透明度.
        /// </summary>
        /// <param name="baseColor">基本色</param>
        /// <returns>带透明度的颜色</returns>
        private Color BaseRGB2ARGB(Color baseColor)
        {
            // Replaces the base colour's alpha rather than combining with it. Example: opacity
            // 0.25 with opaque red gives alpha floor(63.75) = 63.
            return Color.FromArgb((int)Math.Floor(255 * this.opacity), baseColor);
        }

        private void RefreshLinearColorPreview()
        {
            // Copies both box colours and the selector's mode into the preview on every call, then
            // notifies subscribers with null event data.
            this.lcb.LinearColor1 = twoCB.RGBColor1;
            this.lcb.LinearColor2 = twoCB.RGBColor2;
            this.lcb.LinearMode = this.fourLCB.LinearMode;
            if (this.EventSelectedColorChanged != null)
            {
                EventSelectedColorChanged(this, null);
            }
        }
        #endregion

        private void fourLCB_LinearModeChanged(object sender, System.EventArgs e)
        {
            this.RefreshLinearColorPreview();
        }

        private void ckLinear_CheckedChanged(object sender, System.EventArgs e)
        {
            bool display = (sender as CheckBox).Checked;
            // 255 fits inside the MaximumSize height of 256 that InitializeComponent sets.
            Height = display?255:210;
            // Gradient mode needs two colours, so showing the gradient turns SingleColor off, and
            // hiding it turns SingleColor back on.
            this.SingleColor = !display;
            if(this.EventLinearEnableChanged != null)
                EventLinearEnableChanged(this, null);
        }

        #region 组件生成代码

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only the component container is disposed here; the child controls sit in Controls
            // and are disposed by the base call.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所必需的
        /// <para>组件生成代码</para>
        /// </summary>
        private void InitializeComponent()
        {
            this.ckLinear = new System.Windows.Forms.CheckBox();
            this.fourLCB = new Veltetec.oComponent.FourLinearColorBox();
            this.twoCB = new Veltetec.oComponent.TwoColorBox();
            this.opacitySlider = new Veltetec.oComponent.ColorBar();
            this.colorWheel = new Veltetec.oComponent.ColorWheel();
            this.colorTableEx = new Veltetec.oComponent.ColorTableEx();
            this.lcb = new Veltetec.oComponent.LinearColorBox();
            this.SuspendLayout();
            // 
            // ckLinear
            // 
            this.ckLinear.AutoSize = true;
            this.ckLinear.Location = new System.Drawing.Point(11, 191);
            this.ckLinear.Name = "ckLinear";
            this.ckLinear.Size = new System.Drawing.Size(48, 16);
            this.ckLinear.TabIndex = 5;
            this.ckLinear.Text = "渐变";
            this.ckLinear.UseVisualStyleBackColor = true;
            // 
            // fourLCB
            // 
            this.fourLCB.BackColor = System.Drawing.Color.Transparent;
            this.fourLCB.LinearMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.fourLCB.Location = new System.Drawing.Point(1, 212);
            this.fourLCB.MaximumSize = new System.Drawing.Size(236, 40);
            this.fourLCB.MinimumSize = new System.Drawing.Size(232, 40);
            this.fourLCB.Name = "fourLCB";
            this.fourLCB.Size = new System.Drawing.Size(236, 40);
            this.fourLCB.TabIndex = 8;
            // 
            // twoCB
            // 
            this.twoCB.Location = new System.Drawing.Point(4, 147);
            this.twoCB.MaximumSize = new System.Drawing.Size(232, 40);
            this.twoCB.MinimumSize = new System.Drawing.Size(232, 40);
            this.twoCB.Name = "twoCB";
            this.twoCB.SelectedRGBColor = System.Drawing.Color.Blue;
            this.twoCB.Size = new System.Drawing.Size(232, 40);
            this.twoCB.TabIndex = 7;
            // 
            // opacitySlider
            // 
            this.opacitySlider.BarPadding = new System.Windows.Forms.Padding(12, 5, 24, 10);
            this.opacitySlider.Location = new System.Drawing.Point(1, 128);
            this.opacitySlider.Name = "opacitySlider";
            this.opacitySlider.Size = new System.Drawing.Size(213, 13);
            this.opacitySlider.TabIndex = 4;
            this.opacitySlider.Text = "";
            // 
            // colorWheel
            // 
            this.colorWheel.Location = new System.Drawing.Point(247, -1);
            this.colorWheel.Name = "colorWheel";
            this.colorWheel.SelectedRGBColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.colorWheel.Size = new System.Drawing.Size(210, 186);
            this.colorWheel.TabIndex = 3;
            // 
            // colorTableEx
            // 
            this.colorTableEx.Columns = 16;
            this.colorTableEx.Location = new System.Drawing.Point(5, 3);
            this.colorTableEx.Name = "colorTableEx";
            this.colorTableEx.Size = new System.Drawing.Size(209, 119);
            this.colorTableEx.TabIndex = 2;
            this.colorTableEx.Text = "";
            // 
            // lcb
            // 
            this.lcb.Exclusion = false;
            this.lcb.FrameWidth = 1;
            this.lcb.LinearColor1 = System.Drawing.Color.Black;
            this.lcb.LinearColor2 = System.Drawing.Color.White;
            this.lcb.LinearMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.lcb.Location = new System.Drawing.Point(246, 212);
            this.lcb.Name = "lcb";
            this.lcb.Selected = false;
            this.lcb.Size = new System.Drawing.Size(207, 40);
            this.lcb.TabIndex = 1;
            this.lcb.TabStop = false;
            // 
            // ColorPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.ckLinear);
            this.Controls.Add(this.fourLCB);
            this.Controls.Add(this.twoCB);
            this.Controls.Add(this.opacitySlider);
            this.Controls.Add(this.colorWheel);
            this.Controls.Add(this.colorTableEx);
            this.Controls.Add(this.lcb);
            this.MaximumSize = new System.Drawing.Size(456, 256);
            this.Name = "ColorPicker";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.Size = new System.Drawing.Size(456, 256);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
