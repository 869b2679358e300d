/*
 * Gives a BaseForm a background that is either a plain back colour or an image, and can recolour
 * the form's control fields to match. OnPaint draws the image first and then calls
 * BaseForm.OnPaint, so the border, icon and title are painted over it. Which part of the image is
 * used and where it lands both come from BaseForm's rectangle properties. Setting
 * TransparentAllControl at run time walks the form's fields by reflection and gives each control
 * the form's fore colour. Each control's back colour becomes either the form's back colour or
 * transparent, depending on BackgroundDrawMode at that moment.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;


namespace Veltetec.oComponent.FormEx
{
    public class BackgroundForm:BaseForm
    {
        
        private IContainer components;
        private BackgroundDrawMode backgroundDrawMode;
        private bool transparentAllControl;
        private Image backImage;
        /// <summary>
        /// Both default to ClientRect, which matches the DefaultValue attributes below, so the
        /// designer writes them out only when they are changed.
        /// </summary>
        private BackImageRect backImageDestRect = BackImageRect.ClientRect;
        private BackImageRect backImageSourceRect = BackImageRect.ClientRect;

        public BackgroundForm()
        {
            components = null;
            backgroundDrawMode = BackgroundDrawMode.BackColor;
            backImage = null;
        }

        /// <summary>
        /// Setting this repaints the form. The property is hidden from the designer, so it can be
        /// assigned only in code.
        /// </summary>
        [Category("Custom"), Description("背景模式绘制时的图片"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public Image BackImage
        {
            get { return backImage; }
            set { backImage = value; Invalidate(); }
        }

        [Category("Custom"), Description("背景绘制模式时，背景图片在窗体上显示的区域"), DefaultValue(typeof(BackImageRect), "ClientRect")]
        public BackImageRect BackImageDestRect
        {
            get { return this.backImageDestRect; }
            set { backImageDestRect = value; }
        }

        [Category("Custom"), Description("背景绘制模式时，背景图片要显示的区域"), DefaultValue(typeof(BackImageRect), "ClientRect")]
        public BackImageRect BackImageSourceRect
        {
            get { return this.backImageSourceRect; }
            set { backImageSourceRect = value; }
        }

        /// <summary>
        /// Assignments are ignored unless the mode is BackgroundDrawMode.BackColor, so set the mode
        /// before the colour. Equal values are not passed on, which avoids a redundant
        /// BackColorChanged.
        /// </summary>
        [Category("Custom"), Description("使用单色模式绘制背景时的背景颜色")]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set 
            {
                if (backgroundDrawMode == BackgroundDrawMode.BackColor)
                {
                    if (value != base.BackColor)
                        base.BackColor = value;
                }
            }
        }

        /// <summary>
        /// Changing the mode neither repaints the form nor recolours controls; SetAllControlColor
        /// reads the mode only when TransparentAllControl is set.
        /// </summary>
        [Category("Custom"), Description("设置或获取背景绘制模式;当使用渐变色绘制时，LinearGradientColor1和LinearGradientColor2属性为渐变色的两个颜色")]
        public BackgroundDrawMode BackgroundDrawMode
        {
            get { return backgroundDrawMode; }
            set { backgroundDrawMode = value; }
        }

        [Category("Custom"), Description("确定窗体内所有控件是否相对于窗体背景透明")]
        public bool TransparentAllControl
        {
            get { return transparentAllControl; }
            // Only controls held in fields at the moment of setting are recoloured, and only at
            // run time; in the designer the flag is just stored. Setting it to false leaves
            // colours already applied as they are.
            set 
            {
                transparentAllControl = value;
                if (!DesignMode)
                    this.SetAllControlColor(value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                ReleaseRes();
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Nothing is drawn for the image unless the mode is BackgroundImage and an image is set;
        /// otherwise only the base painting runs.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (backgroundDrawMode == BackgroundDrawMode.BackgroundImage)
            {
                if (backImage != null)
                {
                    // Any value other than WholeRect or ClientRect falls back to the title bar
                    // strip. With the default 30-pixel title bar on a 1024x768 client this is
                    // (1,1,1022,29), while ClientRect gives (1,1,1023,767).
                    Rectangle r = this.TitleBarRectangle;
                    if (this.backImageDestRect == BackImageRect.WholeRect)
                    {
                        r = Rectangle;
                    }
                    else if (backImageDestRect == BackImageRect.ClientRect)
                    {
                        r = ClientFrameRectangle; 
                    }

                    // The source starts at (1,1) and always spans the image's full width. Its
                    // height is the image height for WholeRect or ClientRect; otherwise it stays
                    // at the title bar height of 29, so only the image's top strip is used.
                    Rectangle rectSource = this.TitleBarRectangle;
                    rectSource.Width = backImage.Width;
                    if (backImageSourceRect == BackImageRect.WholeRect || backImageSourceRect == BackImageRect.ClientRect)
                    {
                        rectSource.Height = backImage.Height;
                    }

                    e.Graphics.DrawImage(backImage, r, rectSource, GraphicsUnit.Pixel);
                }
            }
            
            base.OnPaint(e);
        }

        /// <summary>
        /// Disposes the image assigned to BackImage and clears the field, so an image shared with
        /// other code becomes unusable once this runs.
        /// </summary>
        private void ReleaseRes()
        {
            if (backImage != null)
            {
                backImage.Dispose();
                backImage = null;
            }
        }

        /// <summary>
        /// Passing false returns at once, so colours are never restored by this method.
        /// </summary>
        private void SetAllControlColor(bool transparent)
        {
            if (!transparent)
                return;

            // GetFields returns private fields only for the runtime type itself, not for base
            // classes, so BaseForm's private title bar buttons are not included here.
            FieldInfo[] fields = this.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic|BindingFlags.Instance);
            foreach (FieldInfo f in fields)
            {
                // Mono's own Form keeps internal fields, such as its scroll bars, that are
                // returned here too; those belong to the framework, not to this form.
                if (f.DeclaringType.Assembly == typeof(Form).Assembly)
                    continue;
                // The match is on the declared field type's short name, not on the runtime value,
                // so a field declared as a base type falls through to the Control check below.
                switch (f.FieldType.Name)
                {
                    // Handled by name because a ToolStripMenuItem is not a Control and would be
                    // skipped by the default branch.
                    case "ToolStripMenuItem":
                        ToolStripMenuItem item = f.GetValue(this) as ToolStripMenuItem;
                        item.ForeColor = ForeColor;
                        if (backgroundDrawMode == BackgroundDrawMode.BackColor)
                            item.BackColor = this.BackColor;
                        else
                            item.BackColor = Color.Transparent;
                        break;
                    // Fields typed as these forms are left alone, so another form referenced by
                    // this one keeps its own colours.
                    case "Form":
                    case "BaseForm":
                    case "SkinForm":
                    case "ColorPickerDialog":
                    case "BaseFormEx":
                        break;
                    default:
                        // Any field whose current value is a Control, including a subclass, gets
                        // the same colouring; null fields and non-control values are skipped.
                        if (f.GetValue(this) is Control)
                        {
                            Control ctrl = f.GetValue(this) as Control;

                            ctrl.ForeColor = ForeColor;
                            if (backgroundDrawMode == BackgroundDrawMode.BackColor)
                                ctrl.BackColor = this.BackColor;
                            else
                            {
                                // A control that refuses a transparent back colour, such as a
                                // TextBox, keeps its own.
                                try { ctrl.BackColor = Color.Transparent; }
                                catch (System.ArgumentException) { }
                            }
                        }
                        break;
                }
            }
        }  
    }
}
