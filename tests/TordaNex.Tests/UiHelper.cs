using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TordaNex.Tests
{
    /// <summary>
    /// Pumps the message loop of a shown form until a condition holds, and closes message boxes
    /// that the code under test opens, so that no run can hang.
    /// </summary>
    internal static class UiHelper
    {
        public static bool PumpUntil(Func<bool> done, int timeoutMs = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < timeoutMs)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Application.DoEvents();
            return done();
        }

        /// <summary>Runs action while a timer closes every message box titled caption; returns how many it closed.</summary>
        public static int CloseMessageBoxes(string caption, Action action)
        {
            int closed = 0;
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Text == caption).ToList())
                    {
                        f.Close();
                        closed++;
                    }
                };
                timer.Start();
                action();
                timer.Stop();
            }
            return closed;
        }
    }
}
