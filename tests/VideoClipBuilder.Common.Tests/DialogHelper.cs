using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// the dialogs share one display: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VideoClipBuilder.Common.Tests
{
    /// <summary>
    /// Drives a shown dialog as its user would: finds its controls, presses them, lets it run.
    /// </summary>
    internal static class DialogHelper
    {
        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Lets the dialog handle its messages until the condition holds, for at most five seconds.
        /// </summary>
        public static bool RunUntil(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        public static void Mouse(Control control, string handler)
        {
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            Application.DoEvents();
        }

        /// <summary>
        /// Types one character; true when the control refuses it.
        /// </summary>
        public static bool KeyRefused(Control control, char key)
        {
            KeyPressEventArgs e = new KeyPressEventArgs(key);
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
            return e.Handled;
        }
    }
}
