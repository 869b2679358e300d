/*
 * Calls the static helpers on Util and the Thumbnail class with fixed inputs and compares each
 * result with a hand-computed value. The INI and thumbnail tests write uniquely named files to the
 * temp folder and delete them in finally blocks. The hit-test case runs against a 400×300 form,
 * and the thumbnail case checks both a file path and a bitmap handle as sources.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Veltetec.oComponent.Tests
{
    public class UtilTests
    {
        [Fact]
        public void GeometryAndColourHelpers()
        {
            // The centre is the origin plus half the size: (10 + 100/2, 20 + 50/2) = (60, 45).
            Assert.Equal(new PointF(60, 45), Util.GetRectCenter(new RectangleF(10, 20, 100, 50)));
            // Each RGB channel becomes 255 minus itself (10→245, 200→55, 255→0), and alpha comes
            // back as 255 whatever the input alpha.
            Assert.Equal(Color.FromArgb(255, 245, 55, 0), Util.InvertColor(Color.FromArgb(10, 10, 200, 255)));
            // Conversion truncates toward zero rather than rounding or flooring: -1.5 gives -1,
            // 2.9 gives 2 and 10.7 gives 10.
            Assert.Equal(new Rectangle(2, -1, 10, 4), Util.RectI(new RectangleF(2.9f, -1.5f, 10.7f, 4.2f)));

            int lparam = Util.PostionToLparam(100, 200);
            // X sits in the low word and Y in the high word: 200 × 65536 + 100 = 13107300.
            Assert.Equal(13107300, lparam);
            Assert.Equal(100, Util.GetLparamX((IntPtr)lparam));
            Assert.Equal(200, Util.GetLparamY((IntPtr)lparam));
            // X is read back as an unsigned low word, so a negative coordinate such as -1 comes
            // back as 65535.
            Assert.Equal(65535, Util.GetLparamX((IntPtr)Util.PostionToLparam(-1, 5)));
        }

        [Fact]
        public void DrawFrameDrawsRoundOrSquareCorners()
        {
            Bitmap square = new Bitmap(40, 30), round = new Bitmap(40, 30);
            using (Graphics g = Graphics.FromImage(square))
                Util.DrawFrame(g, new RectangleF(0, 0, 39, 29), 0, Color.Red, 1);
            using (Graphics g = Graphics.FromImage(round))
                Util.DrawFrame(g, new RectangleF(0, 0, 39, 29), 12, Color.Red, 1);
            // With radius 0 the corner pixel is painted. With radius 12 the corner stays
            // transparent, while the edge midpoints (20,0) and (0,15) are still red.
            Assert.Equal(Color.Red.ToArgb(), square.GetPixel(0, 0).ToArgb());
            Assert.Equal(0, round.GetPixel(0, 0).A);
            Assert.Equal(Color.Red.ToArgb(), round.GetPixel(20, 0).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), round.GetPixel(0, 15).ToArgb());
        }

        [Fact]
        public void EmbeddedSkinsLoadByManifestName()
        {
            // Resources are looked up by their full manifest name, folder path included.
            Image first = Util.GetEmbeddedResourceImage("Veltetec.oComponent.Resources.Skin.skin0.jpg");
            Image second = Util.GetEmbeddedResourceImage("Veltetec.oComponent.Resources.Skin.skin1.jpg");
            Assert.Equal(new Size(32, 32), first.Size);
            // The pixels at (5,5) differ, so each name yields its own image.
            Assert.NotEqual(((Bitmap)first).GetPixel(5, 5), ((Bitmap)second).GetPixel(5, 5));
        }

        [Fact]
        public void DecideHTCodeFindsCornersAndEdgesOfAShownForm()
        {
            using (Form form = Ui.Shown(new Form { ClientSize = new Size(400, 300) }))
            {
                // These are the Win32 hit-test codes: 13 top-left, 14 top-right, 11 right, 15
                // bottom and 0 for the interior. Points 2 pixels inside the client area count as
                // border.
                Assert.Equal(13, Util.DecideHTCode(form, form.PointToScreen(new Point(2, 2))));
                Assert.Equal(14, Util.DecideHTCode(form, form.PointToScreen(new Point(398, 2))));
                Assert.Equal(11, Util.DecideHTCode(form, form.PointToScreen(new Point(398, 150))));
                Assert.Equal(15, Util.DecideHTCode(form, form.PointToScreen(new Point(200, 298))));
                Assert.Equal(0, Util.DecideHTCode(form, form.PointToScreen(new Point(200, 150))));
                form.MaximizeBox = false;
                // With MaximizeBox off, the same corner gives 0, so the resize codes depend on
                // that flag.
                Assert.Equal(0, Util.DecideHTCode(form, form.PointToScreen(new Point(2, 2))));
            }
        }

        [Fact]
        public void IniValuesRoundTripThroughTheProfileFunctions()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            try
            {
                Util.WriteIniString(file, "Window", "Title", "主窗口 one");
                Util.WriteIniInt(file, "Window", "Width", 640);
                Util.WriteIniInt(file, "Colors", "Back", -16777216);
                // Rewriting Title replaces its value in place. The later Height key is appended
                // after Width in its section, as the file contents checked below show.
                Util.WriteIniString(file, "Window", "Title", "renamed");
                Util.WriteIniInt(file, "Window", "Height", 480);

                Assert.Equal("renamed", Util.ReadIniString(file, "Window", "Title"));
                Assert.Equal(640, Util.ReadIniInt(file, "Window", "Width"));
                // Section and key names match regardless of case.
                Assert.Equal(480, Util.ReadIniInt(file, "window", "HEIGHT"));
                Assert.Equal(-16777216, Util.ReadIniInt(file, "Colors", "Back"));
                Assert.Equal("", Util.ReadIniString(file, "Colors", "Title"));
                // An absent key reads as "" for strings and -1 for integers, and a missing file
                // also gives -1.
                Assert.Equal(-1, Util.ReadIniInt(file, "Window", "Depth"));
                Assert.Equal(-1, Util.ReadIniInt(file + ".missing", "Window", "Width"));
                Assert.Equal(new[] { "[Window]", "Title=renamed", "Width=640", "Height=480", "[Colors]", "Back=-16777216" },
                    File.ReadAllLines(file));

                Util.WriteIniString(file, "Long", "Text", new string('x', 300));
                // A 300-character value comes back as only 259 characters, so reads are capped.
                Assert.Equal(259, Util.ReadIniString(file, "Long", "Text").Length);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Builds a bitmap of the given size filled with one colour.
        /// </summary>
        static Bitmap Solid(int width, int height, Color colour)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
                g.Clear(colour);
            return bmp;
        }

        [Fact]
        public void ThumbnailFitsThePictureCentredOnWhite()
        {
            Thumbnail thumbnail = new Thumbnail(100, 100);
            // With neither a file path nor a bitmap handle, no thumbnail is produced.
            Assert.Null(thumbnail.GetThumbnail(null, IntPtr.Zero));

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            try
            {
                Solid(400, 200, Color.Red).Save(file, ImageFormat.Png);
                // The 400×200 picture is scaled to 100×50 to fit the box, then centred vertically:
                // (100 - 50) / 2 = 25.
                Bitmap wide = new Bitmap(thumbnail.GetThumbnail(file, IntPtr.Zero));
                Assert.Equal(new Size(100, 100), wide.Size);
                Assert.True(Ui.Near(Color.Red, wide.GetPixel(50, 50)));
                Assert.True(Ui.Near(Color.White, wide.GetPixel(50, 10)));   // the 25-pixel band above
                // Column 2 is red, so the wide picture spans the full width.
                Assert.True(Ui.Near(Color.Red, wide.GetPixel(2, 30)));
            }
            finally
            {
                File.Delete(file);
            }
            // A missing file is reported, not waited for.
            Task missing = Task.Run(() => thumbnail.GetThumbnail(file, IntPtr.Zero));
            // Wait returns false on a timeout instead of throwing. This passes only if
            // GetThumbnail fails with an exception within five seconds.
            Assert.Throws<AggregateException>(() => missing.Wait(5000));

            // With a null path the bitmap handle is the source. The 50×200 bitmap scales to 25×100
            // and is centred horizontally.
            Bitmap tall = new Bitmap(thumbnail.GetThumbnail(null, Solid(50, 200, Color.Blue).GetHbitmap()));
            Assert.True(Ui.Near(Color.Blue, tall.GetPixel(50, 50)));
            Assert.True(Ui.Near(Color.White, tall.GetPixel(20, 50)));   // 37-pixel bands at the sides
            Assert.True(Ui.Near(Color.White, tall.GetPixel(80, 50)));
        }
    }
}
