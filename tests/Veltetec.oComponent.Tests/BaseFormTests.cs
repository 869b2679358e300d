/*
 * xUnit tests of BaseForm's own title bar. They cover the maximize/restore box and double-click
 * behavior, the close and minimize picture boxes, and a left press that starts a window drag. They
 * also check the WM_NCHITTEST answers inside the resize band. Private picture boxes are found by
 * field name through Ui.Field, and button images are identified by the color of their top-left
 * pixel.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Veltetec.oComponent.FormEx;
using Xunit;

namespace Veltetec.oComponent.Tests
{
    public class BaseFormTests
    {
        static Color PictureColor(BaseForm form, string box)
        {
            // Reads the top-left pixel of the box's image, which is cast to Bitmap.
            return ((Bitmap)Ui.Field<PictureBox>(form, box).Image).GetPixel(0, 0);
        }

        // Mono's X11 driver reads WindowState back as Normal once the window exists, so the
        // toggle is driven on a form whose window is not created yet, where the state sticks.
        [Fact]
        public void MaximiseSavesBoundsAndRestoreReappliesThem()
        {
            using (BaseForm form = new BaseForm())
            {
                // Bounds are set before maximizing so the restore can be compared against them.
                form.Bounds = new Rectangle(60, 70, 400, 300);
                Ui.Click(Ui.Field<PictureBox>(form, "pBoxMax"));
                Assert.Equal(FormWindowState.Maximized, form.WindowState);
                Assert.True(Ui.Near(Color.Teal, PictureColor(form, "pBoxMax")));   // userform_normal

                Ui.Click(Ui.Field<PictureBox>(form, "pBoxMax"));
                Assert.Equal(FormWindowState.Normal, form.WindowState);
                Assert.Equal(new Rectangle(60, 70, 400, 300), form.Bounds);
                Assert.True(Ui.Near(Color.SeaGreen, PictureColor(form, "pBoxMax")));   // userform_max
            }
        }

        [Fact]
        public void LeftDoubleClickTogglesAndRightDoubleClickOnlyMaximises()
        {
            using (BaseForm form = new BaseForm())
            {
                // A left double-click at (50, 10) in the title area toggles the window state.
                Ui.Press(form, 50, 10, 2);
                Assert.Equal(FormWindowState.Maximized, form.WindowState);
                Ui.Press(form, 50, 10, 2);
                Assert.Equal(FormWindowState.Normal, form.WindowState);

                // Right double-click only maximizes, sets MaximumSize to the primary screen size,
                // and a second one leaves it maximized.
                Ui.Call(form, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 2, 50, 10, 0));
                Assert.Equal(FormWindowState.Maximized, form.WindowState);
                Assert.Equal(Screen.PrimaryScreen.Bounds.Size, form.MaximumSize);
                Ui.Call(form, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 2, 50, 10, 0));
                Assert.Equal(FormWindowState.Maximized, form.WindowState);

                // With MaximizeBox off, a left double-click no longer restores.
                form.MaximizeBox = false;
                Ui.Press(form, 50, 10, 2);
                Assert.Equal(FormWindowState.Maximized, form.WindowState);
            }
        }

        [Fact]
        public void CloseAndMinimiseButtons()
        {
            // Not in a using block because closing disposes the form, which the test asserts.
            BaseForm form = Ui.Shown(new BaseForm());
            bool closed = false;
            form.FormClosed += delegate { closed = true; };
            bool pressed = false;
            Ui.Field<PictureBox>(form, "pBoxClose").MouseDown += delegate { pressed = true; };
            // Handlers attached from outside still see presses on the close box.
            Ui.Press(Ui.Field<PictureBox>(form, "pBoxClose"), 2, 2);
            Assert.True(pressed);
            // Minimizing first does not stop the close box from closing the form.
            Ui.Click(Ui.Field<PictureBox>(form, "pBoxMin"));
            Ui.Click(Ui.Field<PictureBox>(form, "pBoxClose"));
            Assert.True(closed);
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void LeftPressHandsTheDragToTheWindowSystem()
        {
            using (BaseForm form = Ui.Shown(new BaseForm()))
            {
                form.Bounds = new Rectangle(60, 70, 400, 300);
                Ui.Pump();
                // Win32.SendMessage must resolve (the user32 stand-in) and leave the window as it is.
                Ui.Press(form, 50, 10);
                // The press must leave Bounds unchanged.
                Assert.Equal(new Rectangle(60, 70, 400, 300), form.Bounds);
            }
        }

        static int HitTest(BaseForm form, Point client)
        {
            Point screen = form.PointToScreen(client);
            // 132 is WM_NCHITTEST; lParam carries the screen point packed by Util.PostionToLparam.
            object[] args = { Message.Create(form.Handle, 132, IntPtr.Zero, (IntPtr)Util.PostionToLparam(screen.X, screen.Y)) };
            // WndProc takes the Message by ref, so Invoke writes the updated struct back into
            // args[0], where the result is read.
            typeof(BaseForm).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
            return (int)((Message)args[0]).Result;
        }

        [Fact]
        public void HitTestAnswersResizeCodesInsideTheEdgeBand()
        {
            using (BaseForm form = Ui.Shown(new BaseForm()))
            {
                form.ClientSize = new Size(400, 300);
                Ui.Pump();
                // Corners answer 13 to 17 and sides 10 to 12 and 15, matching NCHTTEST_RET.
                Assert.Equal(13, HitTest(form, new Point(2, 2)));
                Assert.Equal(14, HitTest(form, new Point(398, 2)));
                Assert.Equal(16, HitTest(form, new Point(2, 298)));
                Assert.Equal(17, HitTest(form, new Point(398, 298)));
                Assert.Equal(10, HitTest(form, new Point(2, 150)));
                Assert.Equal(11, HitTest(form, new Point(398, 150)));
                // Three pixels from the top and bottom edges is still inside the resize band.
                Assert.Equal(12, HitTest(form, new Point(200, 3)));
                Assert.Equal(15, HitTest(form, new Point(200, 297)));
                int middle = HitTest(form, new Point(200, 150));
                // The middle of the client area must not answer any resize code.
                Assert.False(middle >= 10 && middle <= 17);

                form.MaximizeBox = false;
                // With MaximizeBox off, the corner no longer reports top-left.
                Assert.NotEqual(13, HitTest(form, new Point(2, 2)));
            }
        }
    }
}
