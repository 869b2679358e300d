/*
 * Checks the standalone controls: oButton state pictures and self-locking groups, TipButton's
 * owner-drawn tooltip, TabBar selection and page visibility, ArcLabel drawing, and the defaults of
 * ToolBox and BackgroundColor. Input is simulated by calling protected handlers through Ui.
 * Results are read from properties, from private fields such as the tooltip, or from painted
 * pixels.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Veltetec.oComponent.ToolBoxs;
using Xunit;

namespace Veltetec.oComponent.Tests
{
    public class ControlTests
    {
        /// <summary>
        /// Gives each state its own 4 x 4 picture so that Assert.Same can tell which one is shown.
        /// The button is added to the parent so that buttons in one panel act as a group.
        /// </summary>
        static oButton Button(Control parent, bool exclusion)
        {
            oButton b = new oButton { SelfLocking = true, Exclusion = exclusion };
            b.ImageDefault = new Bitmap(4, 4);
            b.ImageSelect = new Bitmap(4, 4);
            b.ImageOver = new Bitmap(4, 4);
            b.ImageDisable = new Bitmap(4, 4);
            parent.Controls.Add(b);
            return b;
        }

        [Fact]
        public void SelfLockingExclusiveButtonsReleaseEachOther()
        {
            Panel panel = new Panel();
            oButton a = Button(panel, true), b = Button(panel, true), loose = Button(panel, false);
            // loose is pressed first to show that exclusive buttons leave a non-exclusive sibling
            // selected.
            Ui.Press(loose, 1, 1);
            Ui.Press(a, 1, 1);
            Assert.True(a.Selected);
            Assert.Same(a.ImageSelect, a.BackgroundImage);

            Ui.Press(b, 1, 1);
            Assert.True(b.Selected);
            Assert.False(a.Selected);
            Assert.Same(a.ImageDefault, a.BackgroundImage);
            Assert.True(loose.Selected);

            Ui.Press(b, 1, 1);   // pressing the selected one of the group keeps it
            Assert.True(b.Selected);
            Ui.Press(loose, 1, 1);   // a lone self-locking button toggles
            Assert.False(loose.Selected);
        }

        [Fact]
        public void ButtonPicturesFollowTheState()
        {
            Panel panel = new Panel();
            oButton b = Button(panel, false);
            b.SelfLocking = false;
            b.Selected = true;   // without self-locking it never stays selected
            Assert.False(b.Selected);

            // Enter, press, release and disable walk the picture through ImageOver, ImageSelect,
            // ImageDefault and ImageDisable in turn.
            Ui.Call(b, "OnMouseEnter", EventArgs.Empty);
            Assert.Same(b.ImageOver, b.BackgroundImage);
            Ui.Press(b, 1, 1);
            Assert.Same(b.ImageSelect, b.BackgroundImage);
            Ui.Call(b, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Assert.Same(b.ImageDefault, b.BackgroundImage);
            b.Enabled = false;
            Assert.Same(b.ImageDisable, b.BackgroundImage);

            // A selected self-locking button shows its pressed picture again once enabled.
            oButton locked = Button(panel, false);
            // Pressing a self-locking button selects it, so after being disabled and enabled it
            // must show ImageSelect, not ImageDefault.
            Ui.Press(locked, 1, 1);
            locked.Enabled = false;
            locked.Enabled = true;
            Assert.Same(locked.ImageSelect, locked.BackgroundImage);

            // The designer writes Selected before SelfLocking.
            Assert.True(new oButton { Selected = true, SelfLocking = true }.Selected);
        }

        [Fact]
        public void TipButtonFeedsAnOwnerDrawnTooltipSizedFromItsText()
        {
            using (Form form = new Form())
            {
                // The properties are set after the form is shown, and the checks show that they
                // still reach the tooltip field tp.
                TipButton button = new TipButton();
                form.Controls.Add(button);
                Ui.Shown(form);
                Font font = new Font("Arial", 12);
                button.Text = "Save the picture";
                button.Font = font;
                button.ForeColor = Color.DarkBlue;
                button.BackColor = Color.LightYellow;

                ToolTip tip = Ui.Field<ToolTip>(button, "tp");
                Assert.Equal("Save the picture", tip.GetToolTip(button));
                Assert.Same(font, button.Font);
                Assert.Equal(Color.DarkBlue, tip.ForeColor);
                Assert.Equal(Color.LightYellow, tip.BackColor);
                Assert.True(tip.OwnerDraw);

                Size size = Size.Empty;
                // Pump lets the popup run so that Popup records the size it asks for. Text
                // measuring w x h gives a tooltip of w + 6 by h + 6.
                tip.Popup += (s, e) => size = e.ToolTipSize;
                tip.Show("Save the picture", button);
                Ui.Pump();
                using (Graphics g = button.CreateGraphics())
                    Assert.Equal(g.MeasureString("Save the picture", font).ToSize() + new Size(6, 6), size);

                // Drawn centred on a BackColor-to-ForeColor gradient.
                Bitmap bmp = new Bitmap(size.Width, size.Height);
                // ToolTipEx_Draw is called directly onto a bitmap. The pixel one in from the
                // top-left should be near BackColor, and the pixel one in from the bottom-right
                // near ForeColor, with a wider tolerance at the dark end.
                using (Graphics g = Graphics.FromImage(bmp))
                    Ui.Call(tip, "ToolTipEx_Draw", tip, new DrawToolTipEventArgs(g, button, button, new Rectangle(Point.Empty, size), "", tip.BackColor, tip.ForeColor, font));
                Assert.True(Ui.Near(Color.LightYellow, bmp.GetPixel(1, 1), 30));
                Assert.True(Ui.Near(Color.DarkBlue, bmp.GetPixel(size.Width - 2, size.Height - 2), 60));
                tip.Hide(button);
            }
        }

        [Fact]
        public void TipButtonTooltipIsActiveAsEachHoverStarts()
        {
            // Mono's ToolTip decides on the button's MouseEnter whether to pop up.
            TipButton button = new TipButton();
            ToolTip tip = Ui.Field<ToolTip>(button, "tp");
            bool activeOnEnter = false;
            // Active is sampled while the MouseEnter subscribers run. The check therefore shows
            // the tooltip is already active again after OnMouseLeave turned it off.
            button.MouseEnter += delegate { activeOnEnter = tip.Active; };
            Ui.Call(button, "OnMouseLeave", EventArgs.Empty);
            Assert.False(tip.Active);
            Ui.Call(button, "OnMouseEnter", EventArgs.Empty);
            Assert.True(activeOnEnter);
        }

        [Fact]
        public void TabBarSelectsOneTabAndShowsItsControls()
        {
            using (Form form = new Form())
            {
                // Three tabs share 300 pixels, 100 each; after TabCount drops to 2, each tab is
                // 150 wide.
                TabBar bar = new TabBar { TabCount = 3, Size = new Size(300, 24) };
                Panel[] pages = { new Panel(), new Panel(), new Panel() };
                form.Controls.Add(bar);
                form.Controls.AddRange(pages);
                for (int i = 0; i < 3; i++)
                    ((TabButton)bar.Controls[i]).ContextControls = new Control[] { pages[i] };
                // Text is split on commas: the empty middle part leaves the second tab with its
                // own text, and Text reads back exactly as set.
                bar.Text = "A,,C";
                Assert.Equal("A,,C", bar.Text);
                Ui.Shown(form);
                int changes = 0;
                bar.SelectedIndexChanged += delegate { changes++; };

                Assert.Equal(new[] { "A", "TabButton", "C" }, new[] { bar.Controls[0].Text, bar.Controls[1].Text, bar.Controls[2].Text });
                Assert.All(bar.Controls.Cast<Control>(), c => Assert.Equal(100, c.Width));

                Ui.Click(bar.Controls[2]);
                Assert.Equal(2, bar.SelectedIndex);
                Assert.Equal(new[] { false, false, true }, new[] { pages[0].Visible, pages[1].Visible, pages[2].Visible });
                Assert.True(Ui.Near(Color.SteelBlue, ((Bitmap)bar.Controls[2].BackgroundImage).GetPixel(0, 0)));        // tabover
                Assert.True(Ui.Near(Color.LightSteelBlue, ((Bitmap)bar.Controls[0].BackgroundImage).GetPixel(0, 0)));   // tabdefault
                // Clicking the selected tab again raises nothing. The two changes counted below
                // come from the click on tab 2 and from setting SelectedIndex to 0.
                Ui.Click(bar.Controls[2]);   // the selected tab again changes nothing

                bar.SelectedIndex = 0;
                Assert.True(((TabButton)bar.Controls[0]).Selected);
                Assert.False(((TabButton)bar.Controls[2]).Selected);
                Assert.Equal(new[] { true, false, false }, new[] { pages[0].Visible, pages[1].Visible, pages[2].Visible });
                Assert.Equal(2, changes);

                // Deselecting a tab hides its controls and puts it back in line.
                TabButton first = (TabButton)bar.Controls[0];
                first.Selected = false;
                Assert.False(first.Selected);
                Assert.False(pages[0].Visible);
                Assert.Equal(bar.Controls[1].Top, first.Top);

                // Removing the selected last tab leaves the others their own pictures.
                bar.SelectedIndex = 2;
                bar.TabCount = 2;
                Assert.Equal(2, bar.Controls.Count);
                Assert.Equal(150, bar.Controls[1].Width);
                Assert.True(Ui.Near(Color.LightSteelBlue, ((Bitmap)bar.Controls[0].BackgroundImage).GetPixel(0, 0)));
            }
        }

        [Fact]
        public void ArcLabelDrawsACircleOnItsShorterSide()
        {
            // A circle of diameter 60, centred across the 100-pixel width, spans x = 20 to 80. So
            // (20, 30) and (50, 0) lie on its outline, while (5, 30) outside it and (50, 30) at
            // its centre keep the white background.
            ArcLabel label = new ArcLabel { Size = new Size(100, 60), ForeColor = Color.Red };
            Bitmap bmp = Ui.Paint(label);
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(20, 30).ToArgb());   // left of the circle
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(50, 0).ToArgb());    // top
            Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(5, 30).ToArgb());
            Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(50, 30).ToArgb());
        }

        [Fact]
        public void ToolBoxIsAnEmptyUserControl()
        {
            ToolBox box = new ToolBox();
            // 206x444 at the 6x12 font unit it was designed at, scaled to this machine's font.
            SizeF unit = box.CurrentAutoScaleDimensions;
            // Multiplying by 6 / unit.Width undoes the autoscaling. At a 7-pixel font unit the box
            // is about 206 * 7 / 6 = 240 wide, which maps back to 206.
            Assert.Equal(206, box.Width * 6 / unit.Width, 0);
            Assert.Equal(444, box.Height * 12 / unit.Height, 0);
            Assert.Empty(box.Controls);
        }

        [Fact]
        public void BackgroundColorHoldsItsDocumentedDefaults()
        {
            BackgroundColor settings = new BackgroundColor();
            Assert.Equal(SystemColors.Control, settings.BackColor);
            Assert.Null(settings.BackgroundImage);
            Assert.Equal(BackgroundDrawMode.BackColor, settings.BackgroundDrawMode);
            Assert.Equal(Color.White, settings.LinearGradientColor1);
            Assert.Equal(Color.Black, settings.LinearGradientColor2);
            Assert.Equal(System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal, settings.LinearGradientMode);
        }
    }
}
