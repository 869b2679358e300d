/*
 * A user control that pairs two ColorBox children and keeps one "selected" color. A left click on
 * either box copies that box's color into selectedRGBColor, sets selfColorChange and raises
 * SelectedBoxChanged. Setting SelectedRGBColor instead writes the value into the selected box,
 * clears the flag and raises the same event, so subscribers can read SelfColorChange to tell the
 * two sources apart. SingleColor hides the second box and stretches the first over both slots.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Veltetec.oComponent {
    /// <summary>
    /// <para>简单点出两种颜色框.</para>
    /// <para>如果只用一个颜色框，就将SingleColor设置为true</para>
    /// <para>SelectedRGBColor属性不支持单步调试</para>
    /// </summary>
    internal partial class TwoColorBox : UserControl {

        public TwoColorBox() {
            
            InitializeComponent();
            // UserPaint with SupportsTransparentBackColor lets the Transparent back color from the
            // designer take effect; double buffering reduces flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            DoubleBuffered = true;

            cb1.Exclusion = true;
            cb1.Selected = true;
            // cb1 starts selected, so the tracked color mirrors its color from the start.
            selectedRGBColor = cb1.Color;
            cb2.Exclusion = true;
            // Runs the setter, which hides cb2 and widens cb1.
            SingleColor = true;
            cb1.MouseClick += new MouseEventHandler(CBMouseClick);
            cb2.MouseClick += new MouseEventHandler(CBMouseClick);
        }

        private void CBMouseClick(object sender, MouseEventArgs e) {
            // Only left clicks change the tracked color.
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;

            // The clicked box's color is taken, but neither box's Selected flag changes.
            selectedRGBColor = (sender as ColorBox).Color;
            selfColorChange = true;
            if (SelectedBoxChanged != null)
                SelectedBoxChanged(sender as ColorBox, null);
        }

        /// <summary>
        /// <para>Selected = true的那个ColorBox的Color改变后引发这个事件</para>
        /// </summary>
        public event EventHandler SelectedBoxChanged;
        
        [DefaultValue(typeof(Color), "Transparent")]
        public override Color BackColor {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        private bool singleColor = true;

        [DefaultValue(true)]
        [Category("Custom"), Description("是否显示两个颜色显示框")]
        public bool SingleColor {
            get { return singleColor; }
            set {
                singleColor = value;
                cb2.Visible = !value;
                // With the designer layout, cb2.Right is 103 + 96 = 199 and cb1.Left is 1, so
                // single mode gives cb1 a width of 198; two-color mode restores cb2's width of 96.
                int width = value ? cb2.Right - cb1.Left : cb2.Width;
                cb1.Size = new Size(width, cb2.Height);
                Invalidate();
            }
        }

        private bool selfColorChange = false;
        /// <summary>
        /// 设置/获取控件颜色，会根据颜色框个数自动分配；
        /// <para>使用单步调试设置的话，颜色将不会被改变.</para>
        /// </summary>
        [Category("Custom"), Description("设置控件颜色，会根据颜色框个数自动分配"), DefaultValue(typeof(Color), "Black")]
        public Color SelectedRGBColor {
            get { return selectedRGBColor; }
            set {
                // An equal value returns early and raises no event.
                if (selectedRGBColor == value) return;
                ColorBox cb = null;
                selectedRGBColor = value;
                // cb1 wins if both are selected; cb2 is used only in two-color mode.
                if (cb1.Selected) cb = cb1;
                else if (cb2.Selected && !singleColor) cb = cb2;
                cb.Color = value;
                selfColorChange = false;
                if (SelectedBoxChanged != null)
                    this.SelectedBoxChanged(cb, null);
            }
        }
        /// <summary>
        /// 获取控件颜色1
        /// </summary>
        [Category("Custom"), Description("获取控件颜色1"), DefaultValue(typeof(Color), "Black")]
        public Color RGBColor1 {
            get { return cb1.Color; }
        }

        /// <summary>
        /// 获取控件颜色2
        /// </summary>
        [Category("Custom"), Description("获取控件颜色2")]
        public Color RGBColor2 {
            get { return cb2.Color; }
        }

        /// <summary>
        /// 判断是否是方法内颜色改变
        /// </summary>
        [Category("Custom"), Description("获取控件颜色2")]
        public bool SelfColorChange { get { return selfColorChange; } }

        private Color selectedRGBColor;
    }
}
