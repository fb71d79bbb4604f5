using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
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
        /// Does the action, answering each message box that it opens with OK; gives their captions and texts.
        /// </summary>
        public static List<string> AnswerMessageBoxes(Action action)
        {
            List<string> shown = new List<string>();
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        shown.Add(box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                        box.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                action();
            }
            return shown;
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
