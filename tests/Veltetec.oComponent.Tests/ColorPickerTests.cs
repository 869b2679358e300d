/*
 * Exercises the colour picker and its parts through the Ui helpers. A picker is seeded, put on a
 * form and shown, and then its palette, wheel, lightness bar and opacity slider are pressed the
 * way the window system would press them. Each step checks the resulting colour and the running
 * count of SelectedColorChanged events. The remaining tests drive HSLColor, ColorBar and
 * ColorTableEx directly, without a form.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Xunit;

namespace Veltetec.oComponent.Tests
{
    public class ColorPickerTests
    {
        /// <summary>
        /// The colour is assigned before the picker joins the form and before the form is shown, so
        /// the tests see whether loading keeps it.
        /// </summary>
        static ColorPicker ShownPicker(Form form, Color? before = null)
        {
            ColorPicker picker = new ColorPicker();
            if (before.HasValue)
                picker.SelectedRGBColor = before.Value;
            form.Controls.Add(picker);
            Ui.Shown(form);
            return picker;
        }

        [Theory]
        [InlineData(10, 120, 200)]   // not in the palette
        [InlineData(255, 0, 0)]      // in the palette
        public void ColourSetBeforeLoadSurvivesTheLoad(int r, int g, int b)
        {
            using (Form form = new Form())
            {
                // Alpha 128 must come back as an Opacity of 128/255, about 0.502, and as an Alpha
                // of 128.
                Color colour = Color.FromArgb(128, r, g, b);
                ColorPicker picker = ShownPicker(form, colour);
                Assert.Equal(colour.ToArgb(), picker.SelectedRGBColor.ToArgb());
                Assert.Equal(128 / 255f, picker.Opacity, 3);
                Assert.Equal(128, picker.Alpha);
            }
        }

        [Fact]
        public void EachPickChangesTheColourAndRaisesTheEvent()
        {
            using (Form form = new Form())
            {
                ColorPicker picker = ShownPicker(form, Color.FromArgb(255, 191, 64, 64));
                int changes = 0;
                picker.SelectedColorChanged += delegate { changes++; };

                // Palette: row 2, column 4 of the 13-pixel cells.
                ColorTableEx table = Ui.Field<ColorTableEx>(picker, "colorTableEx");
                // Presses the middle of the cell: x = 4 * 13 + 6 = 58 and y = 2 * 13 + 6 = 32. The
                // picker takes the cell colour at full alpha.
                Ui.Press(table, 4 * 13 + 6, 2 * 13 + 6);
                Assert.Equal(Color.FromArgb(255, table.SelectedColor).ToArgb(), picker.SelectedRGBColor.ToArgb());
                Assert.Equal(1, changes);

                // Wheel: to the right of the centre is hue 0, half way out is saturation 0.5;
                // lightness stays that of the bar.
                ColorWheel wheel = Ui.Field<ColorWheel>(picker, "colorWheel");
                ColorBarHSL bar = Ui.Field<ColorBarHSL>(wheel, "lightnessBar");
                float lightness = bar.Percent;
                // The wheel's square is the smaller of its width and the height above the
                // lightness bar, less 6, and it starts 3 pixels down. A press across / 4 to the
                // right of its centre is therefore half the radius out.
                int across = Math.Min(wheel.Width, wheel.Height - bar.Height) - 6;   // the form's font scales the picker
                Point centre = new Point(wheel.Width / 2, 3 + across / 2);
                Ui.Press(wheel, centre.X + across / 4, centre.Y);
                HSLColor picked = new HSLColor(picker.SelectedRGBColor);
                Assert.InRange(picked.Hue, 0, 3);
                Assert.Equal(0.5, picked.Saturation, 1);
                Assert.Equal(lightness, picked.Lightness, 1);
                Assert.Equal(2, changes);

                // Lightness bar: a drag to its right end gives white, keeping nothing else.
                Ui.Press(bar, 100, 9);
                // The press at x = 100 and the drag past the end each raise the event, so the
                // count goes from 2 to 4.
                Ui.Drag(bar, bar.Width + 20, 9);
                Assert.Equal(1.0, picker.SelectedColorLightness, 2);
                Assert.Equal(Color.White.ToArgb(), picker.SelectedRGBColor.ToArgb());
                Assert.Equal(4, changes);

                // Opacity slider: a quarter of the way along the strip inside BarPadding.
                ColorBar slider = Ui.Field<ColorBar>(picker, "opacitySlider");
                // For a width w the strip runs from 12 to w - 24, so it is w - 36 long and a
                // quarter of the way along is 12 + (w - 36) / 4. The opacity also becomes the
                // alpha of SelectedRGBColor.
                Ui.Press(slider, 12 + (slider.Width - 36) / 4, 6);
                Assert.Equal(0.25f, picker.Opacity, 2);
                Assert.Equal(picker.Alpha, picker.SelectedRGBColor.A);
                Assert.Equal(5, changes);
            }
        }

        [Fact]
        public void GradientRowShowsTwoBoxesAndFollowsTheSwatches()
        {
            using (Form form = new Form())
            {
                // Showing the gradient row grows the picker from 210 to 255 pixels, raises
                // LinearEnableChanged once and clears SingleColor.
                ColorPicker picker = ShownPicker(form);
                Assert.Equal(210, picker.Height);
                int linear = 0, changes = 0;
                picker.LinearEnableChanged += delegate { linear++; };
                picker.SelectedColorChanged += delegate { changes++; };

                picker.ShowLinearColorBar = true;
                Assert.Equal(255, picker.Height);
                Assert.False(picker.SingleColor);
                Assert.Equal(1, linear);

                Control swatches = Ui.Field<Control>(picker, "fourLCB");
                // Picking swatch lcb3 sets LinearMode to Vertical and counts as one colour change.
                Ui.Call(Ui.Field<Control>(swatches, "lcb3"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Equal(LinearGradientMode.Vertical, picker.LinearMode);
                Assert.Equal(1, changes);

                // A swatch pressed beside a control of another kind still releases the others.
                swatches.Controls.Add(new Label());
                Ui.Press(Ui.Field<Control>(swatches, "lcb2"), 5, 5);
                Assert.True(Ui.Field<ColorRectangle>(swatches, "lcb2").Selected);
                Assert.False(Ui.Field<ColorRectangle>(swatches, "lcb3").Selected);

                picker.ShowLinearColorBar = false;
                Assert.Equal(210, picker.Height);
                Assert.True(picker.SingleColor);
                Assert.Equal(2, linear);
            }
        }

        /// <summary>
        /// For 60, 0.5, 0.75 the usual HSL terms are q = 0.75 + 0.5 - 0.375 = 0.875 and p = 0.625,
        /// which scale to 223 and 159. For 240, 1, 0.25 the blue channel is 0.5 * 255 = 127.5,
        /// which is expected as 128.
        /// </summary>
        [Theory]
        [InlineData(0, 1, 0.5, 255, 0, 0)]
        [InlineData(120, 1, 0.5, 0, 255, 0)]
        [InlineData(240, 1, 0.25, 0, 0, 128)]
        [InlineData(60, 0.5, 0.75, 223, 223, 159)]
        [InlineData(300, 0, 0.5, 128, 128, 128)]
        public void HslConvertsToRgbAndBack(double h, double s, double l, int r, int g, int b)
        {
            HSLColor hsl = new HSLColor { Hue = h, Saturation = s, Lightness = l };
            Assert.Equal(Color.FromArgb(r, g, b).ToArgb(), hsl.Color.ToArgb());
            HSLColor back = new HSLColor(hsl.Color);
            Assert.Equal(l, back.Lightness, 2);
            // With zero saturation every hue gives the same grey, so hue is compared back only
            // when saturation is positive.
            if (s > 0)
                Assert.Equal(h, back.Hue, 0);
        }

        [Fact]
        public void ColorBarClampsAtItsEnds()
        {
            // With 12 pixels of left padding, x = 0 lies before the strip and x = 500 lies far
            // past the 213-pixel width. Both clamp, and each raises the event.
            ColorBar bar = new ColorBar { Size = new Size(213, 13), BarPadding = new Padding(12, 5, 24, 10) };
            int raised = 0;
            bar.SelectedValueChanged += delegate { raised++; };
            Ui.Press(bar, 0, 6);
            Assert.Equal(0f, bar.Percent);
            Ui.Drag(bar, 500, 6);
            Assert.Equal(1f, bar.Percent);
            Assert.Equal(2, raised);
            bar.Percent = 0.3f;   // a code set raises nothing
            Assert.Equal(2, raised);
        }

        [Fact]
        public void ColorTableAddsUnknownColoursAndKeepsOneCustomRow()
        {
            // At 16 columns and 119 pixels high the table holds 16 x 9 = 144 cells, and a new
            // table has no selection.
            ColorTableEx table = new ColorTableEx { Columns = 16, Size = new Size(209, 119) };
            int raised = 0;
            table.SelectedIndexChanged += delegate { raised++; };
            Assert.Equal(Color.Empty, table.SelectedColor);

            // ColorExist also selects the matching cell, as the next check shows.
            Assert.True(table.ColorExist(Color.Red));           // named colour, same ARGB as the cell
            Assert.Equal(Color.Red.ToArgb(), table.SelectedColor.ToArgb());

            Color custom = Color.FromArgb(1, 2, 3);
            Assert.False(table.ColorExist(custom));
            table.SelectedColor = custom;
            Assert.Equal(custom, table.SelectedColor);
            Assert.True(table.ColorExist(custom));

            // 144 cells fit; 16 more custom colours push the first one out.
            for (int i = 0; i < 16; i++)
                table.SelectedColor = Color.FromArgb(100, 100, i);
            Assert.False(table.ColorExist(custom));
            Assert.Equal(0, raised);

            Ui.Press(table, 500, 5);   // right of the grid
            // The ninth row ends at 9 x 13 = 117, so y = 118 is past the last cell, just as x =
            // 500 is beyond the 209-pixel width.
            Ui.Press(table, 5, 118);   // below the last cell
            Assert.Equal(0, raised);
        }
    }
}
