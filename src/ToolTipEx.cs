/*
 * Paints its tooltips itself. The Popup handler sizes each tip to fit the Text property as
 * measured in this tooltip's own Font. The Draw handler fills a 60-degree gradient from BackColor
 * to ForeColor, draws the border and centers that text. The drawn text always comes from the Text
 * property, so the same text appears whatever string was set for each control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    class ToolTipEx : ToolTip
    {
        private Font font=null;
        private string txt="";

        public ToolTipEx()
        {
            this.UseFading = true;
            // This font is owned by the tooltip and is disposed in Dispose, as is any font
            // assigned later through Font.
            this.font = new Font("Arial", 10, FontStyle.Regular);
            this.OwnerDraw = true;
            this.Draw += new DrawToolTipEventHandler(ToolTipEx_Draw);
            this.Popup += new PopupEventHandler(ToolTipEx_Popup);
        }

        protected override void Dispose(bool disposing)
        {
           base.Dispose(disposing);
           if(disposing)
           {
              if(font != null)
              {
                 font.Dispose();
                 font = null;
              }
           }
        }

        [Category("Custom")]
        [Description("设置tooltip显示的字体")]
        public Font Font
        {
           get { return font;}
           set { font = value;}
        }
        protected IntPtr Handle
        {
           get
           {
              // In the designer there is no window, so IntPtr.Zero is returned instead of reading
              // the base class's non-public Handle by reflection. Mono's ToolTip has no such
              // property, and IntPtr.Zero is returned there too.
              if(!this.DesignMode)
              {
                 Type t = typeof(ToolTip);//注意这里的类名字；
                 PropertyInfo p = t.GetProperty("Handle",BindingFlags.Instance|BindingFlags.NonPublic);
                 return p == null ? IntPtr.Zero : (IntPtr)p.GetValue(this,null);
              }
              else
                 return IntPtr.Zero;
           }
        }
        [Category("Custom")]
        [Description("设置tooltip显示的文字")]
        public string Text
        {
           get { return txt;}
           set { txt = value;}
        }

        private void ToolTipEx_Popup(object sender, PopupEventArgs e)
        {
            using (Graphics g = Graphics.FromHwnd(this.Handle))
            {
                // The handle comes from the Handle property and is IntPtr.Zero in the designer or
                // when the base property can't be read. ToSize truncates, and 6 pixels are added,
                // 3 per side: text measured 80.6 by 16.2 gives an 86 by 22 tip.
                Size sz = g.MeasureString(txt, font).ToSize();
                sz += new Size(6, 6);
                e.ToolTipSize =sz;
            }
        }

        private void ToolTipEx_Draw(object sender, DrawToolTipEventArgs e)
        {
            using (LinearGradientBrush gb=new LinearGradientBrush(e.Bounds, this.BackColor, this.ForeColor, 60))
            {
               e.Graphics.FillRectangle(gb, e.Bounds);
            }
            e.DrawBorder();
            // This format is not in a using block; it is disposed explicitly at the end of the
            // handler.
            StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    sf.FormatFlags = StringFormatFlags.NoWrap;
            using(Brush sb=new SolidBrush(this.ForeColor))
            {
               e.Graphics.DrawString(txt, this.font, sb,e.Bounds, sf);
            }
            sf.Dispose();
        }
    }
}
