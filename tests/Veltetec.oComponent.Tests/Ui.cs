/*
 * Simulates window-system input by invoking controls' protected handlers through reflection and
 * reading their private fields. It also pumps messages so that shown forms can load and paint, and
 * compares painted pixels within a tolerance. The assembly attribute stops xUnit from running
 * tests in parallel, since the tests move the pointer and change static settings and the current
 * culture.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Veltetec.oComponent.Tests
{
    /// <summary>
    /// Drives controls the way the window system does: raises their protected OnXxx handlers and
    /// reads the fields their designer code fills.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Call(object target, string method, params object[] args)
        {
            // Each class in the chain is searched with DeclaredOnly, from the most derived upward,
            // so an override is found before the base method. A match needs the same name and
            // parameter count; the first argument's type is checked only when there is an argument
            // and it is not null.
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Any | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == method && m.GetParameters().Length == args.Length
                        && (args.Length == 0 || args[0] == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])))
                        return m.Invoke(target, args);
                }
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        public static T Field<T>(object target, string name)
        {
            // Fields are looked up class by class because a search from the derived type does not
            // return the private fields of its base types.
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (f != null)
                    return (T)f.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static void Press(Control c, int x, int y, int clicks = 1)
        {
            Call(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0));
        }

        public static void Drag(Control c, int x, int y)
        {
            // Drag sends a move with the left button held and a click count of 0.
            Call(c, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x, y, 0));
        }

        public static void Click(Control c, int x = 1, int y = 1)
        {
            Call(c, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        /// <summary>Shows the form and lets it load and paint.</summary>
        public static T Shown<T>(T form) where T : Form
        {
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(50, 50);
            form.Show();
            Pump();
            return form;
        }

        public static void Pump()
        {
            // Five passes of DoEvents also let messages posted during earlier passes run.
            for (int i = 0; i < 5; i++)
                Application.DoEvents();
        }

        /// <summary>Pumps messages until the window manager has answered, at most two seconds.</summary>
        public static bool WaitFor(Func<bool> done)
        {
            // Runs at most 100 rounds with 20 ms sleeps, about two seconds. The last done() is
            // returned so the caller learns whether the wait succeeded.
            for (int i = 0; i < 100 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>Paints the control through its own OnPaint into a white bitmap.</summary>
        public static Bitmap Paint(Control c)
        {
            Bitmap bmp = new Bitmap(c.Width, c.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // The control paints over a cleared white bitmap, so pixels it leaves untouched
                // read as white.
                g.Clear(Color.White);
                Call(c, "OnPaint", new PaintEventArgs(g, c.ClientRectangle));
            }
            return bmp;
        }

        public static bool Near(Color expected, Color actual, int tolerance = 12)
        {
            // Alpha is ignored, and each of R, G and B may differ by up to the tolerance.
            return Math.Abs(expected.R - actual.R) <= tolerance && Math.Abs(expected.G - actual.G) <= tolerance
                && Math.Abs(expected.B - actual.B) <= tolerance;
        }
    }
}
