/*
 * Collects static helpers for the controls: drawing a rounded or square frame, finding a
 * rectangle's center, loading images and icons embedded in this assembly, inverting a color, and
 * truncating a RectangleF to integers. It also reads and writes INI values through the Win32
 * profile functions, packs and unpacks mouse coordinates in an LPARAM, and decides which resize
 * border of a form the cursor is over. The methods share no state and can be called in any order.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 控件通用类方法；
    /// </summary>
    public class Util
    {
        /// <summary>
        /// 绘制指定圆角的矩形 
        /// </summary>
        /// <param name="g">画板</param>
        /// <param name="rectF">指定矩形区域</param>
        /// <param name="cornerRadius">圆角大小</param>
        /// <param name="color">矩形边框颜色</param>
        /// <param name="width">矩形边框宽度</param>
        public static void DrawFrame(Graphics g,RectangleF rectF,float cornerRadius,Color color,float width)
        {
            // The pen is disposed on both paths before the method returns.
            Pen pen = new Pen(color, width);
            if (cornerRadius <= 0.0F)
            {
                // A non-positive radius draws a plain rectangle whose coordinates RectI truncates.
                g.DrawRectangle(pen, RectI(rectF));
                pen.Dispose();
                return;
            }
            else
            {
                // The radius is capped at floor(size) - 2 on each axis, so a 4.5-wide rectangle
                // allows at most 2. The value is passed as the arc box's width and height, so it
                // acts as the corner's diameter.
                cornerRadius = (float)System.Math.Min(cornerRadius, System.Math.Floor(rectF.Width) - 2);
                cornerRadius = (float)System.Math.Min(cornerRadius, System.Math.Floor(rectF.Height) - 2);
                GraphicsPath gp= new GraphicsPath();
                // The arcs go clockwise from the top-left, starting at 180, 270, 0 and 90 degrees,
                // and CloseAllFigures joins them with the straight sides.
                gp.AddArc(rectF.X, rectF.Y, cornerRadius, cornerRadius, 180, 90); //左上圆角
                gp.AddArc(rectF.Right - cornerRadius, rectF.Y, cornerRadius, cornerRadius, 270, 90); //右上圆角
                gp.AddArc(rectF.Right - cornerRadius, rectF.Bottom - cornerRadius, cornerRadius, cornerRadius, 0, 90); //右下圆角
                gp.AddArc(rectF.X, rectF.Bottom - cornerRadius, cornerRadius, cornerRadius, 90, 90); //左下圆角
                gp.CloseAllFigures();
                g.DrawPath(pen, gp);
                gp.Dispose();
                pen.Dispose();
            }
        }
        /// <summary>
        /// 获取矩形中心点;
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static PointF GetRectCenter(RectangleF r)
        {
           // Offsets the top-left corner by half the size: (10, 20, 30, 40) gives (25, 40).
           PointF v = r.Location;
           v.X += r.Width / 2;
           v.Y += r.Height / 2;
           return v;
        }
        public static void DrawBackGround()
        {
        }
        /// <summary>
        /// 读取资源
        /// </summary>
        /// <param name="resPath">资源文件名，如 AaBaC.Resources.Chinese.png</param>
        public static Image GetEmbeddedResourceImage(string resPath)
        {
           // GetExecutingAssembly is the assembly holding this code, so only resources embedded in
           // this library are found, and only by their full manifest name.
           Assembly myAssembly = Assembly.GetExecutingAssembly();
           Stream myStream = myAssembly.GetManifestResourceStream(resPath);
           // The stream is left open, because Image.FromStream needs it for the whole lifetime of
           // the image.
           return Image.FromStream(myStream);
        }

        public static Icon GetEmbeddedResourceIcon(string resPath)
        {
           Assembly myAssembly = Assembly.GetExecutingAssembly();
           Stream myStream = myAssembly.GetManifestResourceStream(resPath);
           return new Icon(myStream);
        }

        /// <summary>
        /// 反色
        /// </summary>
        /// <param name="sourceColor"></param>
        /// <returns></returns>
        public static Color InvertColor(Color sourceColor)
        {
           int r = 255 - sourceColor.R;
           int g = 255 - sourceColor.G;
           int b = 255 - sourceColor.B;
           // Alpha is always set to 255, so a translucent input comes back opaque: ARGB (128, 10,
           // 200, 255) gives (255, 245, 55, 0).
           return Color.FromArgb(255, r, g, b);
        }

         /// <summary>
      /// RectangleF 转 RectangleI
      /// </summary>
      /// <param name="rectF"></param>
      /// <returns></returns>
      public static Rectangle RectI(RectangleF rectF)
      {
         // Each cast truncates toward zero, so (1.7, -1.7, 10.9, 5.2) becomes (1, -1, 10, 5).
         Rectangle rect = new Rectangle();
          rect.X=(int)rectF.X;
          rect.Y=(int)rectF.Y;
          rect.Width=(int)rectF.Width;
          rect.Height=(int)rectF.Height;
         return rect;
      }
       #region IniFile
      /// <summary>
      /// 读ini
      /// </summary>
      /// <param name="filePath"></param>
      /// <param name="sectionName"></param>
      /// <param name="keyName"></param>
      /// <returns></returns>
      public static string ReadIniString(string filePath, string sectionName, string keyName)
      {
          // The 260-character buffer limits the length of the value read. A missing key or file
          // yields the empty default string.
          StringBuilder sb = new StringBuilder(260);
         Win32.GetPrivateProfileString(sectionName, keyName, "", sb, 260, filePath);
          return sb.ToString(0, sb.Length);
      }
      /// <summary>
      /// 读ini
      /// </summary>
      /// <param name="filePath"></param>
      /// <param name="sectionName"></param>
      /// <param name="keyName"></param>
      /// <returns></returns>
      public static int ReadIniInt(string filePath, string sectionName, string keyName)
      {
         // Returns -1 when the key is missing, which is the same result as a stored -1.
         return Win32.GetPrivateProfileInt(sectionName, keyName, -1, filePath);
      }
      /// <summary>
      /// 写ini
      /// </summary>
      /// <param name="filePath"></param>
      /// <param name="sectionName"></param>
      /// <param name="keyName"></param>
      /// <param name="value"></param>
      public static void WriteIniString(string filePath, string sectionName, string keyName, string value)
      {
          Win32.WritePrivateProfileString(sectionName, keyName, value, filePath);
      }
      /// <summary>
      /// 写ini
      /// </summary>
      /// <param name="filePath"></param>
      /// <param name="sectionName"></param>
      /// <param name="keyName"></param>
      /// <param name="value"></param>
      public static void WriteIniInt(string filePath, string sectionName, string keyName, int value)
      {
          // The integer is written as its decimal string, which ReadIniInt reads back as a number.
          Win32.WritePrivateProfileString(sectionName, keyName, value.ToString(), filePath);
      }
      #endregion
       /// <summary>
      /// 获取LPARAM
      /// </summary>
      /// <param name="x"></param>
      /// <param name="y"></param>
      /// <returns></returns>
      public static int PostionToLparam(int x, int y)
      {
         // x fills the low 16 bits and y the high 16 bits: x = 10, y = 20 gives 0x0014000A.
         // Negative values keep only their low 16 bits, so x = -1 becomes 0xFFFF, and a y of
         // 0x8000 or more makes the whole result negative.
         return (x & 0xFFFF) | ((y & 0xFFFF) << 16);
      }
      /// <summary>
      /// 获取LPARAM的X
      /// </summary>
      /// <param name="lparam"></param>
      /// <returns></returns>
      public static int GetLparamX(IntPtr lparam)
      {
         // The low word comes back unsigned, in the range 0 to 65535.
         return (int)lparam & 0xFFFF;
      }
      /// <summary>
      /// 获取LPARAM的Y
      /// </summary>
      /// <param name="lparam"></param>
      /// <returns></returns>
      public static int GetLparamY(IntPtr lparam)
      {
         // The mask after the arithmetic shift keeps the result in 0 to 65535 even when the high
         // bit is set.
         return ((int)lparam >> 16) & 0xFFFF;
      }
      /// <summary>
      /// 决定 HTCode
      /// </summary>
      /// <param name="vPoint">鼠标在屏幕上的位置</param>
      /// <returns></returns>
      public static int DecideHTCode(Form fm, Point vPoint)
      {
          // A maximized form, or one without a maximize box, gets no border code: 0 is returned
          // and the cursor is left unchanged.
          if (fm.WindowState == FormWindowState.Maximized || !fm.MaximizeBox)
              return 0;
          // Points within 5 pixels of an edge count as on that edge, and corners are tested first
          // inside the left and right strips. With a 300 by 200 client area, point (298, 100)
          // gives HTRIGHT with a left-right cursor. Point (100, 100) falls through to HTNOWHERE
          // and leaves the cursor unchanged.
          int band = 5;
          Win32.NCHTTEST_RET htCode = Win32.NCHTTEST_RET.HTNOWHERE;
         // The screen point is converted to client coordinates, so a point left of or above the
         // client area also counts as the left or top edge.
         vPoint = fm.PointToClient(vPoint);
         if (vPoint.X <= band)
         {
            if (vPoint.Y <= band)
            {
               Cursor.Current = Cursors.SizeNWSE;
               htCode = Win32.NCHTTEST_RET.HTTOPLEFT;
            }
            else if (vPoint.Y >= fm.ClientRectangle.Height - band)
            {
               Cursor.Current = Cursors.SizeNESW;
               htCode = Win32.NCHTTEST_RET.HTBOTTOMLEFT;
            }
            else
            {
               Cursor.Current = Cursors.SizeWE;
               htCode = Win32.NCHTTEST_RET.HTLEFT;
            }
         }
         else if (vPoint.X >= fm.ClientSize.Width - band)
         {
            if (vPoint.Y <= band)
            {
               Cursor.Current = Cursors.SizeNESW;
               htCode = Win32.NCHTTEST_RET.HTTOPRIGHT;
            }
            else if (vPoint.Y >= fm.ClientRectangle.Height - band)
            {
               Cursor.Current = Cursors.SizeNWSE;
               htCode = Win32.NCHTTEST_RET.HTBOTTOMRIGHT;
            }
            else
            {
               Cursor.Current = Cursors.SizeWE;
               htCode = Win32.NCHTTEST_RET.HTRIGHT;
            }
         }
         else if (vPoint.Y <= band)
         {
            Cursor.Current = Cursors.SizeNS;
            htCode = Win32.NCHTTEST_RET.HTTOP;
         }
         else if (vPoint.Y >= fm.ClientRectangle.Height - band)
         {
            Cursor.Current = Cursors.SizeNS;
            htCode = Win32.NCHTTEST_RET.HTBOTTOM;
         }
         return (int)htCode;
      }
    }

}
