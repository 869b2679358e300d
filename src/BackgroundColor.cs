/*
 * Holds the settings a background painter reads: a draw mode that chooses between a single color,
 * a two-color linear gradient or an image, plus the color, gradient colors, gradient direction and
 * image that each mode uses. Nothing is painted here. Every property is a plain get/set over its
 * field, so values are not checked and changing one triggers no repaint. The finalizer disposes
 * the held image, so an image assigned to BackgroundImage is released when this object is
 * collected.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Veltetec.oComponent
{
    public enum BackgroundDrawMode
    {
        BackColor,//只绘制一个背景色
        LinearGradientColor,//渐变色背景
        BackgroundImage//缩放背景
    }
    public class BackgroundColor
    {
        public BackgroundColor()
        {
        }
        ~BackgroundColor()
        {
           if (backgroundImage != null)
           {
              backgroundImage.Dispose();
              backgroundImage = null;
           }
        }
        [Category("Custom")]
        [Description("使用单色模式绘制背景时的背景颜色;如果是渐变模式，则为渐变色的第一个颜色;")]
        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }
        [Category("Custom")]
        [Description("使用背景图片模式绘制背景时的背景图片")]
        public Image BackgroundImage
        {
            get { return backgroundImage; }
            set { backgroundImage = value; }
        }
        [Description("设置或获取背景绘制模式;当使用渐变色绘制时，LinearGradientColor1和LinearGradientColor2属性为渐变色的两个颜色")]
        [Category("Custom")]
        public BackgroundDrawMode BackgroundDrawMode
        {
            get { return backgroundDrawMode; }
            set { backgroundDrawMode = value; }
        }

        [Description("使用渐变色绘制背景时，第一个颜色;")]
        [Category("Custom")]
        public Color LinearGradientColor1
        {
           get { return linearGradientColor1; }
           set { linearGradientColor1 = value; }
        }
        [Category("Custom")]
        [Description("使用渐变色绘制背景时，第二个颜色")]
        public Color LinearGradientColor2
        {
           get { return linearGradientColor2; }
           set { linearGradientColor2 = value; }
        }

        [Description("使用渐变色绘制背景时，渐变模式")]
        [Category("Custom")]
        public LinearGradientMode LinearGradientMode
        {
           get { return linearGradientMode; }
           set { linearGradientMode = value; }
        }

        /// <summary>
        /// The defaults are a solid fill in the system control color and, for gradient mode, a
        /// white-to-black sweep from top-left to bottom-right.
        /// </summary>
        private Color backColor = SystemColors.Control;
        private Image backgroundImage = null;
        private BackgroundDrawMode backgroundDrawMode=BackgroundDrawMode.BackColor;
        private Color linearGradientColor1=Color.White;
        private Color linearGradientColor2=Color.Black;
        private LinearGradientMode linearGradientMode = LinearGradientMode.ForwardDiagonal;
    }
}
