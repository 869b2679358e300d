/*
 * Drives the modal dialogs and ApplicationEx. Each modal window is answered from inside its own
 * message loop, by a Shown or VisibleChanged handler or by a polling timer, because the showing
 * call returns only once the window closes. Checks cover MsgBox results, ColorPickerDialog width,
 * SkinDialog's effect on its owner, PictureList hit testing and the single-instance notice in
 * three UI cultures.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Veltetec.oComponent.FormEx;
using Xunit;

namespace Veltetec.oComponent.Tests
{
    public class DialogTests
    {
        /// <summary>Shows a MsgBox on a shown owner and runs the given action once it is up.</summary>
        static int AnswerMsgBox(Func<MsgBox, int> show, Action<MsgBox> answer)
        {
            using (BackgroundForm owner = Ui.Shown(new BackgroundForm()))
            {
                MsgBox box = new MsgBox(owner);
                Assert.Same(owner, box.Owner);
                box.Shown += delegate { answer(box); };
                return show(box);
            }
        }

        static Action<MsgBox> Press(string button, bool tick = false)
        {
            // When tick is set, ck1 is ticked before the named button is clicked.
            return box =>
            {
                if (tick)
                    Ui.Field<CheckBox>(box, "ck1").Checked = true;
                Ui.Field<Button>(box, button).PerformClick();
            };
        }

        [Fact]
        public void MsgBoxReturnsThePressedButton()
        {
            Assert.Equal(1, AnswerMsgBox(b => b.Show("c", "t", "OK"), Press("bt2")));
            Assert.Equal(2, AnswerMsgBox(b => b.Show("c", "t", "Yes", "No"), Press("bt5")));
            Assert.Equal(3, AnswerMsgBox(b => b.Show("c", "t", "A", "B", "C"), Press("bt3")));
            Assert.Equal(1, AnswerMsgBox(b => b.Show("c", "t", "A", "B", "C", "Remember"), Press("bt1")));
            Assert.Equal(12, AnswerMsgBox(b => b.Show("c", "t", "A", "B", "C", "Remember"), Press("bt2", true)));
        }

        [Fact]
        public void MsgBoxClosedByItsCloseButtonReturnsZero()
        {
            Action<MsgBox> close = box => Ui.Click(Ui.Field<PictureBox>(box, "pBoxClose"));
            Assert.Equal(0, AnswerMsgBox(b => b.Show("c", "t", "Yes", "No"), close));
            Assert.Equal(0, AnswerMsgBox(b => b.Show("c", "t", "A", "B", "C", "Remember"), close));
            string shown = null;
            // The lambda returns 0 itself so that the single-argument Show fits Func<MsgBox, int>.
            // The answer reads the message label and confirms that no button is visible before
            // closing.
            AnswerMsgBox(b => { b.Show("text only"); return 0; }, box =>
            {
                shown = Ui.Field<Label>(box, "lbMsg").Text;
                Assert.DoesNotContain(box.Controls.OfType<ButtonBase>(), c => c.Visible);
                Ui.Click(Ui.Field<PictureBox>(box, "pBoxClose"));
            });
            Assert.Equal("text only", shown);
        }

        [Fact]
        public void MsgBoxShowsTheButtonsOfEachCallOnTheSameBox()
        {
            using (BackgroundForm owner = Ui.Shown(new BackgroundForm()))
            {
                MsgBox box = new MsgBox(owner);
                Action<MsgBox> answer = null;
                // BeginInvoke defers the answer until Show's modal loop is running. answer is read
                // only at that point, so replacing it between the two calls changes how each call
                // is answered.
                box.VisibleChanged += delegate { if (box.Visible) box.BeginInvoke(new MethodInvoker(() => answer(box))); };
                answer = b => b.Close();
                box.Show("text only");
                // Had the second call kept the text-only layout, bt2 would be hidden, the box
                // would simply close and the result would not be 1.
                answer = b =>
                {
                    Button ok = Ui.Field<Button>(b, "bt2");
                    if (ok.Visible) ok.PerformClick(); else b.Close();
                };
                Assert.Equal(1, box.Show("c", "t", "OK"));
            }
        }

        [Fact]
        public void ColorPickerDialogKeepsTheColourAndWidensForTheWheel()
        {
            using (BackgroundForm owner = Ui.Shown(new BackgroundForm()))
            using (ColorPickerDialog dialog = new ColorPickerDialog(owner))
            {
                // Alpha 200 is part of the colour, so the last check shows the dialog keeps alpha
                // as well as RGB.
                Color colour = Color.FromArgb(200, 30, 60, 90);
                dialog.SelectedRGBColor = colour;
                Button more = Ui.Field<Button>(dialog, "btMoreColor");
                int[] widths = new int[2];
                string[] texts = new string[2];
                dialog.Shown += delegate
                {
                    // The first click widens the dialog to 445 for the wheel and the second
                    // narrows it back to 249. Each click swaps the button's text.
                    more.PerformClick();
                    widths[0] = dialog.Width; texts[0] = more.Text;
                    more.PerformClick();
                    widths[1] = dialog.Width; texts[1] = more.Text;
                    dialog.Close();
                };
                dialog.ShowDialog();
                Assert.Equal(colour.ToArgb(), dialog.SelectedRGBColor.ToArgb());
                Assert.Equal(new[] { 445, 249 }, widths);
                Assert.Equal(new[] { "<<一般", "更多>>" }, texts);
            }
        }

        static void WithSkinDialog(BackgroundForm owner, Action<SkinDialog> act)
        {
            using (SkinDialog dialog = new SkinDialog(owner))
            {
                // Pump runs the messages left over from showing before act runs; the Close that
                // follows ends ShowDialog.
                dialog.Shown += delegate { Ui.Pump(); act(dialog); dialog.Close(); };
                dialog.ShowDialog();
            }
        }

        [Fact]
        public void SkinDialogColourTabAppliesColourOpacityAndTextColour()
        {
            using (BackgroundForm owner = Ui.Shown(new BackgroundForm()))
            {
                owner.BackColor = Color.FromArgb(10, 20, 120);
                Color seeded = Color.Empty;
                WithSkinDialog(owner, dialog =>
                {
                    seeded = dialog.SelectedRGBColor;
                    // Applying alpha 128 gives the owner an opaque BackColor, an Opacity of
                    // 128/255 (about 0.50), white text for this dark colour, and
                    // TransparentAllControl set. The seeded colour matched the owner's colour at
                    // full alpha.
                    dialog.SelectedRGBColor = Color.FromArgb(128, 20, 40, 60);
                    Ui.Field<Button>(dialog, "btApply").PerformClick();
                });
                Assert.Equal(Color.FromArgb(10, 20, 120).ToArgb(), Color.FromArgb(255, seeded).ToArgb());
                Assert.Equal(Color.FromArgb(255, 20, 40, 60).ToArgb(), owner.BackColor.ToArgb());
                Assert.Equal(128 / 255.0, owner.Opacity, 2);
                Assert.Equal(Color.White, owner.ForeColor);
                Assert.True(owner.TransparentAllControl);

                WithSkinDialog(owner, dialog =>
                {
                    // A light colour at full alpha gives black text and an Opacity of 1.
                    dialog.SelectedRGBColor = Color.FromArgb(255, 230, 230, 200);
                    Ui.Field<Button>(dialog, "btApply").PerformClick();
                });
                Assert.Equal(Color.Black, owner.ForeColor);
                Assert.Equal(1.0, owner.Opacity, 2);
            }
        }

        [Fact]
        public void SkinDialogImageTabAppliesTheClickedSkinAtOnce()
        {
            using (BackgroundForm owner = Ui.Shown(new BackgroundForm()))
            {
                int modeChanges = 0;
                WithSkinDialog(owner, dialog =>
                {
                    dialog.BackgroundDrawModeChanged += delegate { modeChanges++; };
                    Control tabBar = Ui.Field<Control>(dialog, "tabBar");
                    // The image tab switches the owner to BackgroundImage mode at once, without
                    // Apply, and raises BackgroundDrawModeChanged once.
                    Ui.Click(tabBar.Controls[1]);
                    Assert.Equal(BackgroundDrawMode.BackgroundImage, owner.BackgroundDrawMode);
                    Assert.Equal(1, modeChanges);

                    PictureList list = Ui.Field<PictureList>(dialog, "picList");
                    Assert.Equal(8, list.Images.Length);
                    list.Refresh();
                    // The first cell of the 4 x 2 grid of 100-pixel cells centred in the list.
                    PressAt(list, (list.Width - 400) / 2 + 50, (list.Height - 200) / 2 + 50);
                    Assert.Equal(0, list.SelectedIndex);
                    // One pixel of the owner's image is compared with the embedded skin0 resource,
                    // showing that the first cell's skin was applied.
                    Color expected = new Bitmap(Util.GetEmbeddedResourceImage("Veltetec.oComponent.Resources.Skin.skin0.jpg")).GetPixel(5, 5);
                    Assert.Equal(expected, ((Bitmap)owner.BackImage).GetPixel(5, 5));

                    // Back on the colour tab, Apply switches the mode back and says so.
                    Ui.Click(tabBar.Controls[0]);
                    Ui.Field<Button>(dialog, "btApply").PerformClick();
                    Assert.Equal(2, modeChanges);
                    Assert.Equal(BackgroundDrawMode.BackColor, owner.BackgroundDrawMode);

                    // The image tab again puts the chosen skin back.
                    Ui.Click(tabBar.Controls[1]);
                    // Returning to the image tab restores the very image selected in the list.
                    Assert.Same(list.SelectedImage, dialog.BackImage);
                });
            }
        }

        /// <summary>Presses the list where the pointer is, as the window system does.</summary>
        static void PressAt(PictureList list, int x, int y)
        {
            // The pointer and the event carry the same client point, so the press hits the same
            // cell whichever position the list reads.
            Cursor.Position = list.PointToScreen(new Point(x, y));
            Ui.Press(list, x, y);
        }

        [Fact]
        public void PictureListSelectsOnlyFilledCellsOfItsColumns()
        {
            using (Form form = new Form())
            {
                PictureList list = new PictureList(new Image[] { new Bitmap(4, 4), new Bitmap(4, 4), new Bitmap(4, 4), new Bitmap(4, 4), new Bitmap(4, 4) });
                list.Size = new Size(300, 200);
                list.Columns = 3;
                form.Controls.Add(list);
                Ui.Shown(form);
                list.Refresh();

                // (250, 50) falls in the third of three 100-pixel columns, index 2. (250, 150) is
                // the sixth cell, index 5, which has no image, so the selection stays at 2.
                PressAt(list, 250, 50);    // the third column is there only with 3 columns
                Assert.Equal(2, list.SelectedIndex);
                PressAt(list, 250, 150);   // the empty sixth cell
                Assert.Equal(2, list.SelectedIndex);

                // With only one image, the selected index 2 has no image behind it, and
                // SelectedImage reads null.
                list.Images = new Image[] { new Bitmap(4, 4) };
                Assert.Null(list.SelectedImage);
            }
        }

        /// <summary>Closes the "already running" notice from inside its own modal loop.</summary>
        static string RunSecondCopy(Form form, string name, Action<Form, string> run)
        {
            string notice = null;
            // A Windows Forms timer ticks on this thread, so it runs inside the message box's
            // modal loop. Every 100 ms it looks for the message box form; once found, it reads the
            // form's text field, stops itself and closes the form so that run can return.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null)
                    return;
                notice = Ui.Field<string>(box, "msgbox_text");
                timer.Stop();
                box.Close();
            };
            timer.Start();
            run(form, name);
            timer.Dispose();
            return notice;
        }

        [Fact]
        public void ApplicationExRunsOneCopyPerName()
        {
            // A fresh Guid keeps the name from matching any other run.
            string name = "oComponent.Tests." + Guid.NewGuid();
            Form first = new Form();
            ManualResetEvent running = new ManualResetEvent(false);
            first.Shown += delegate { running.Set(); };
            // The first copy runs its own message loop on another thread. Waiting up to 10 seconds
            // for its Shown event ensures it is running before the second copies start.
            Thread holder = new Thread(() => ApplicationEx.Run(first, name));
            holder.Start();
            Assert.True(running.WaitOne(10000));

            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                bool shown = false;
                Form second = new Form();
                second.Shown += delegate { shown = true; };
                // The notice language follows the UI culture, and the second form is never shown
                // while the first copy runs under the same name.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
                Assert.Equal("程序已经运行", RunSecondCopy(second, name, ApplicationEx.Run));
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
                Assert.Equal("プログラムは運行", RunSecondCopy(second, name, (f, n) => ApplicationEx.Run(f, n, true)));
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                Assert.Equal("The program is already running", RunSecondCopy(second, name, ApplicationEx.Run));
                Assert.False(shown);

                // EnableMutilInstance lets a copy run despite the first one; the third form closes
                // itself on Shown so that Run returns.
                ApplicationEx.EnableMutilInstance = true;
                Form third = new Form();
                third.Shown += delegate { shown = true; third.Close(); };
                ApplicationEx.Run(third, name);
                Assert.True(shown);
            }
            finally
            {
                // The static flag and the culture are restored for later tests. The first form is
                // closed through BeginInvoke on its own thread before that thread is joined.
                ApplicationEx.EnableMutilInstance = false;
                Thread.CurrentThread.CurrentUICulture = culture;
                first.BeginInvoke(new MethodInvoker(first.Close));
                holder.Join(10000);
            }
        }
    }
}
