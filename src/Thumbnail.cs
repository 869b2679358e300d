using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Drawing.Drawing2D;  

namespace Veltetec.oComponent
{
    /// <summary>
    /// Scales a picture into a fixed rcWidth x rcHeight frame, keeping its aspect ratio and
    /// centring it on a white background.
    /// </summary>
    public class Thumbnail
    {
        private int rcWidth, rcHeight;

        public Thumbnail(int cxRegion, int cyRegion)
        {
            rcWidth = cxRegion;
            rcHeight = cyRegion;
        }

        public Image GetThumbnail(string strFilePath, IntPtr hbit)
        {
            // Returns null only when neither source is given; when both are given, the bitmap
            // handle is used and the path is ignored.
            if (strFilePath == null && hbit == IntPtr.Zero)
                return null;

            Image imgOrg = null;
            FileStream fs = null;

            if (hbit == IntPtr.Zero)
            {
                // Keeps retrying until the file opens for reading and has content, closing the
                // empty stream and waiting 500 ms after each try. A missing or unreadable file
                // throws instead.
                while (true)
                {
                    try
                    {
                        fs = new FileStream(strFilePath, FileMode.Open, FileAccess.Read);
                        if (fs.Length != 0)
                            break;
                        fs.Close();
                    }
                    catch (IOException)
                    {
                        if (!File.Exists(strFilePath))
                            throw;
                    }
                    Thread.Sleep(500);
                }
                // The stream stays open until drawing is finished, because an image loaded from a
                // stream still reads from that stream.
                imgOrg = Image.FromStream(fs, true, false);  
            }
            else
            {
                imgOrg = Image.FromHbitmap(hbit);  
            }
            
            int width = imgOrg.Width;
            int height = imgOrg.Height;
            float ratio = 0.0f;
            float widthRatio = (float)rcWidth / width;
            float heightRatio = (float)rcHeight / height;
            int left = 0;
            int top = 0;

            // The smaller ratio wins so the whole picture fits, and the spare space on the other
            // axis is centred. For example, a 100x100 frame and a 400x200 picture give widthRatio
            // 0.25 and heightRatio 0.5. That gives w 100, h 50, top 25.
            if (heightRatio < widthRatio)
            {
                ratio = heightRatio;
                left = (int)((rcWidth - width * ratio) / 2);
            }
            else
            {
                ratio = widthRatio;
                top = (int)((rcHeight - height * ratio) / 2);
            }

            int w = (int)(width * ratio);
            int h = (int)(height * ratio);

            Bitmap newImg = new Bitmap(rcWidth, rcHeight);
            //转换图片的透明度为白色;
            // Under Mono a picture read from an HBITMAP has no resolution (0 dpi), which
            // SetResolution refuses; the new bitmap then keeps its own.
            if (imgOrg.HorizontalResolution > 0 && imgOrg.VerticalResolution > 0)
                newImg.SetResolution(imgOrg.HorizontalResolution, imgOrg.VerticalResolution);
            
            Graphics g = Graphics.FromImage(newImg);
            Color background = Color.White;
            g.Clear(background);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            
            g.DrawImage(imgOrg, left, top, w, h);
            g.Dispose();
            
            if (imgOrg != null)
            {
                imgOrg.Dispose();
                imgOrg = null;
            }

            if (fs != null)
            {
                fs.Close();
                fs.Dispose();
                fs = null;
            }

            // Building the result from an HBITMAP gives an image that does not depend on newImg
            // or on the HBITMAP, so both can be released. background is the colour given to
            // transparent pixels.
            IntPtr hBitmap = newImg.GetHbitmap(background);
            newImg.Dispose();
            Image img = Image.FromHbitmap(hBitmap);
            Win32.DeleteObject(hBitmap);
            return img;  
        }
    }
}
