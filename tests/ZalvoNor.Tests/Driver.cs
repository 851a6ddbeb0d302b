/*
 * Drives the mirroring windows from a message-loop timer. Settings are written to the ini file
 * first; then a form is shown and Run pumps messages while its timer answers each message box,
 * records its text and posts the queued steps in order. Steps are added with Then before Run, and
 * each one runs only once its condition holds and the step before it has been posted. Static
 * helpers read form fields by reflection, read the log list, decide when a run is over and list
 * what landed in the local folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MeldaZa.Controls;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ZalvoNor.Tests
{
    /// <summary>
    /// Drives ZalvoNor's windows as a user would, against the servers .ci/servers.sh starts:
    /// writes the GENESIS_FTP section, shows the window, answers and closes message boxes.
    /// </summary>
    internal sealed class Driver
    {
        /// <summary>
        /// Server folder the mirror tests download from.
        /// </summary>
        public const string Site = "/home/zalvo/site";
        /// <summary>
        /// Text of every message box answered during Run, in the order they were seen.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Pending steps as condition and action pairs, taken strictly in list order.
        /// </summary>
        private readonly List<KeyValuePair<Func<bool>, Action>> steps = new List<KeyValuePair<Func<bool>, Action>>();

        public static string LocalDir()
        {
            // A fresh path under the temp folder; the directory itself is not created here.
            return Path.Combine(Path.GetTempPath(), "zalvonor-" + Path.GetRandomFileName());
        }

        public static string Fingerprint()
        {
            // Reads the SFTP server's SHA-256 host key so that the settings can trust it.
            using (WinSCP.Session session = new WinSCP.Session())
                return session.ScanFingerprint(new WinSCP.SessionOptions { HostName = "127.0.0.1", PortNumber = 2222, UserName = "zalvo", Password = "zalvo-pass" }, "SHA-256");
        }

        public static void WriteSettings(string protocol, string localDir, string serverDir, string fingerprint, string password = "zalvo-pass")
        {
            IniParser ini = new IniParser("torbetec_service.ini");
            ini.AddSetting("GENESIS_FTP", "HOST", "127.0.0.1");
            // FTP and SFTP use different ports on the local server.
            ini.AddSetting("GENESIS_FTP", "PORT", protocol == "FTP" ? "2121" : "2222");
            ini.AddSetting("GENESIS_FTP", "USER", "zalvo");
            ini.AddSetting("GENESIS_FTP", "PASSWORD", password);
            ini.AddSetting("GENESIS_FTP", "PROTOCOL", protocol);
            ini.AddSetting("GENESIS_FTP", "LOCALDIR", localDir);
            ini.AddSetting("GENESIS_FTP", "SERVERDIR", serverDir);
            ini.AddSetting("GENESIS_FTP", "FINGERPRINT", fingerprint);
            // Saved before the form under test is created, so the form reads these values when it
            // starts.
            ini.SaveSettings();
        }

        public static T Field<T>(object form, string name)
        {
            // Reads public or private instance fields. GetField returns null for an unknown name,
            // so the call then throws.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(form);
        }

        public static List<string[]> Rows(frmRoot form)
        {
            // Each log row becomes its text plus the second column, or an empty string if that
            // column is missing.
            return Field<ListView>(form, "list_log").Items.Cast<ListViewItem>().Select(i => new[] { i.Text, i.SubItems.Count > 1 ? i.SubItems[1].Text : "" }).ToList();
        }

        public static bool Finished(frmRoot form)
        {
            // A run counts as over when the form is disposed or hidden, or when an FTP process row
            // shows DONE, ERROR or CANCELLED.
            return form.IsDisposed || !form.Visible || Rows(form).Any(r => r[0].StartsWith("[FTP Process]") && (r[1] == "DONE" || r[1] == "ERROR" || r[1] == "CANCELLED"));
        }

        public static T Open<T>() where T : Form
        {
            // First visible open form of that type, or null.
            return Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
        }

        /// <summary>Adds a step: once ready holds, act runs (from a timer, so modal dialogs keep it going).</summary>
        public Driver Then(Func<bool> ready, Action act)
        {
            // Returns the driver so that steps can be chained.
            steps.Add(new KeyValuePair<Func<bool>, Action>(ready, act));
            return this;
        }

        /// <summary>Runs the steps while message boxes are answered with answer and their text kept; true when every step ran and done holds.</summary>
        public bool Run(Func<bool> done, DialogResult answer = DialogResult.OK, int timeoutMs = 60000)
        {
            int next = 0;
            Stopwatch watch = Stopwatch.StartNew();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Message boxes are found by their type name and their text is read from a
                    // private field. Setting DialogResult closes each modal box with the chosen
                    // answer.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                    {
                        Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.DialogResult = answer;
                    }
                    // Posted, so that a step opening a modal dialog does not hold up this timer.
                    if (next < steps.Count && steps[next].Key())
                        Application.OpenForms[0].BeginInvoke(steps[next++].Value);
                    // Past the timeout, closing every modal form lets a stuck dialog return so
                    // that the outer loop can end.
                    if (watch.ElapsedMilliseconds > timeoutMs)
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                            f.Close();
                    }
                };
                timer.Start();
                // Pumps until every step has been posted and done holds, allowing two seconds
                // beyond the timeout for modal forms to close.
                while (!(next == steps.Count && done()) && watch.ElapsedMilliseconds < timeoutMs + 2000)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                // Let the last message box of a finished run show and be answered.
                Stopwatch settle = Stopwatch.StartNew();
                while (settle.ElapsedMilliseconds < 800)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }
            // False when a step never became ready or done never held.
            return next == steps.Count && done();
        }

        public static string[] Mirrored(string localDir)
        {
            // Paths are made relative to localDir, with its separator cut off, and sorted
            // ordinally to match the expected lists. A missing folder gives an empty array.
            return Directory.Exists(localDir) ? Directory.GetFiles(localDir, "*", SearchOption.AllDirectories).Select(f => f.Substring(localDir.Length + 1)).OrderBy(f => f, StringComparer.Ordinal).ToArray() : new string[0];
        }
    }
}
