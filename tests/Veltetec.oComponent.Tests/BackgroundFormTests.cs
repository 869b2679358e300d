/*
 * xUnit tests of BackgroundForm. They check that BackColor is accepted only in BackColor draw mode
 * and that TransparentAllControl recolors controls held in fields. They also check where BackImage
 * is painted for each BackImageDestRect, using bitmaps from Ui.Paint.
 */
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oComponent.FormEx;
using Xunit;

namespace Veltetec.oComponent.Tests
{
    public class BackgroundFormTests
    {
        /// <summary>
        /// Fields of several kinds, including a null one; the test would throw if a null field were
        /// not tolerated.
        /// </summary>
        class HoldingForm : BackgroundForm
        {
            public Label label = new Label();
            public Label notShown = null;
            public ToolStripMenuItem item = new ToolStripMenuItem("x");
            public TextBox text = new TextBox();
        }

        [Fact]
        public void BackColorIsKeptOnlyInBackColorMode()
        {
            using (BackgroundForm form = new BackgroundForm())
            {
                form.BackColor = Color.Navy;
                Assert.Equal(Color.Navy, form.BackColor);
                form.BackgroundDrawMode = BackgroundDrawMode.BackgroundImage;
                form.BackColor = Color.Red;
                // The Red assignment made in BackgroundImage mode is not kept.
                Assert.Equal(Color.Navy, form.BackColor);
            }
        }

        [Fact]
        public void TransparentAllControlRecoloursTheControlsInFields()
        {
            using (HoldingForm form = new HoldingForm())
            {
                form.BackColor = Color.Navy;
                form.ForeColor = Color.Yellow;
                form.TransparentAllControl = true;
                Assert.Equal(Color.Navy, form.label.BackColor);
                Assert.Equal(Color.Yellow, form.label.ForeColor);
                Assert.Equal(Color.Navy, form.item.BackColor);
                Assert.Equal(Color.Yellow, form.item.ForeColor);

                // In image mode, turning the flag on again makes controls transparent instead of
                // Navy.
                form.BackgroundDrawMode = BackgroundDrawMode.BackgroundImage;
                form.TransparentAllControl = true;
                Assert.Equal(Color.Transparent, form.label.BackColor);
                Assert.Equal(Color.Transparent, form.item.BackColor);
                Assert.Equal(Color.Navy, form.text.BackColor);   // a TextBox cannot be transparent

                // The label gets back Yellow, not the form's new Green.
                form.ForeColor = Color.Green;
                form.TransparentAllControl = false;
                Assert.Equal(Color.Yellow, form.label.ForeColor);
            }
        }

        [Fact]
        public void BackImageIsPaintedIntoTheChosenArea()
        {
            using (BackgroundForm form = new BackgroundForm())
            {
                form.ClientSize = new Size(300, 200);
                form.ShowIcon = false;
                // Larger than the form, so the image fully covers each chosen area.
                form.BackImage = new Bitmap(400, 400);
                using (Graphics g = Graphics.FromImage(form.BackImage))
                    g.Clear(Color.Red);

                // BackColor mode paints no picture.
                Assert.Equal(Color.White.ToArgb(), Ui.Paint(form).GetPixel(100, 100).ToArgb());

                form.BackgroundDrawMode = BackgroundDrawMode.BackgroundImage;
                form.BackImageDestRect = BackImageRect.TitleBarRect;
                Bitmap title = Ui.Paint(form);
                // Red at y 15 in the title bar while the client area at y 100 stays white.
                Assert.Equal(Color.Red.ToArgb(), title.GetPixel(100, 15).ToArgb());
                Assert.Equal(Color.White.ToArgb(), title.GetPixel(100, 100).ToArgb());

                form.BackImageDestRect = BackImageRect.ClientRect;
                Bitmap client = Ui.Paint(form);
                Assert.Equal(Color.Red.ToArgb(), client.GetPixel(100, 100).ToArgb());
                Assert.Equal(Color.CadetBlue.ToArgb(), client.GetPixel(0, 100).ToArgb());   // the border stays on top

                form.BackImageDestRect = BackImageRect.WholeRect;
                // WholeRect reaches near the bottom edge at y 190.
                Assert.Equal(Color.Red.ToArgb(), Ui.Paint(form).GetPixel(150, 190).ToArgb());
            }
        }
    }
}
