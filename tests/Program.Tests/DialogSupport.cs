using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Program.Tests
{
    static class DialogSupport
    {
        // shows the dialog modally, runs the steps once it is up, and returns how it closed
        public static DialogResult RunDialog(Form dialog, Action steps)
        {
            // The watchdog closes a dialog the steps never close after 10 seconds, so ShowDialog
            // cannot block the run. It stops itself so Close is called only once.
            using (System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer { Interval = 10000 })
            {
                watchdog.Tick += delegate { watchdog.Stop(); dialog.Close(); };
                // Starting both in Shown runs them inside the modal loop, after the handle exists.
                dialog.Shown += delegate { watchdog.Start(); steps(); };
                return dialog.ShowDialog();
            }
        }

        public static void Press(Form dialog, string buttonName)
        {
            ((Button)dialog.Controls.Find(buttonName, true).Single()).PerformClick();
        }

        // every control shows a text (but those a caller fills), fits in its parent and overlaps no sibling
        public static void AssertLaidOut(Form dialog, params string[] filledByCaller)
        {
            Assert.False(string.IsNullOrEmpty(dialog.Text));
            AssertLaidOut((Control)dialog, filledByCaller);
        }

        static void AssertLaidOut(Control parent, string[] filledByCaller)
        {
            Control[] children = parent.Controls.Cast<Control>().ToArray();
            foreach (Control child in children)
            {
                // Names in filledByCaller skip only the text check; their bounds are still
                // checked.
                if (!filledByCaller.Contains(child.Name))
                    Assert.False(string.IsNullOrEmpty(child.Text), child.Name + " has no text");
                Assert.True(parent.ClientRectangle.Contains(child.Bounds), child.Name + " is outside " + parent.Name);
                // Every pair of siblings is compared, so an overlap fails on whichever child comes
                // first.
                foreach (Control other in children)
                    Assert.True(other == child || !other.Bounds.IntersectsWith(child.Bounds), child.Name + " overlaps " + other.Name);
                AssertLaidOut(child, filledByCaller);
            }
        }
    }

    // answers the next message box with the button of that text, and keeps what it asked
    sealed class MessageBoxAnswer : IDisposable
    {
        readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 100 };
        public string Message;

        public MessageBoxAnswer(string button)
        {
            _timer.Tick += delegate
            {
                // Polls every 100 ms. Finding a box stops the timer, so only the first box is
                // answered; if none shows, polling goes on until Dispose.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                {
                    _timer.Stop();
                    // The message text is read by reflection from a non-public field named in the
                    // call.
                    Message = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                    // Single throws unless exactly one button has that text.
                    box.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
                }
            };
            _timer.Start();
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }

    // an executable script that leaves a mark when it runs: a purchase URL that Mono can open here
    sealed class MarkingScript : IDisposable
    {
        /// <summary>
        /// A fresh random folder per script keeps the marks of different tests apart.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public readonly string ScriptPath;
        readonly string _mark;

        public MarkingScript()
        {
            Directory.CreateDirectory(_folder);
            ScriptPath = Path.Combine(_folder, "purchase.sh");
            _mark = Path.Combine(_folder, "ran");
            File.WriteAllText(ScriptPath, "#!/bin/sh\ntouch '" + _mark + "'\n");
            // The file is written without the execute bit, so chmod must finish before the script
            // can be started.
            Process.Start("chmod", "+x " + ScriptPath).WaitForExit();
        }

        public bool Ran()
        {
            // The script runs in another process; this waits up to 50 × 100 ms = 5 seconds for its
            // mark.
            for (int wait = 0; wait < 50 && !File.Exists(_mark); wait++)
                Thread.Sleep(100);
            return File.Exists(_mark);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }
    }
}
