/*
 * Helpers shared by the test classes. Settings rewrites the System section of the ini file that
 * GlobalSession reads, and drives modal WinForms dialogs from a timer. LoopbackHttp serves
 * caller-chosen bytes on a free local port and records each request. The assembly attribute turns
 * off parallel runs, because tests share the settings file, GlobalSession and the open forms.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MeldaZa.Controls;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MeldaZa.Tests
{
    /// <summary>
    /// The settings file GlobalSession and the dialogs use (the working folder on Linux), written
    /// by the tests through IniParser.
    /// </summary>
    internal static class Settings
    {
        public const string File = "torbetec_service.ini";

        public static void WriteSystem(Dictionary<string, string> values)
        {
            // Deleting the file first means keys from an earlier test cannot survive; only the
            // given values end up in it.
            if (System.IO.File.Exists(File))
                System.IO.File.Delete(File);
            IniParser ini = new IniParser(File);
            foreach (KeyValuePair<string, string> value in values)
                ini.AddSetting("System", value.Key, value.Value);
            ini.SaveSettings();
        }

        /// <summary>
        /// Keeps the message loop turning every 10 ms until done returns true or timeoutMs passes.
        /// It returns in either case, so callers must check the condition again themselves.
        /// </summary>
        public static void PumpUntil(Func<bool> done, int timeoutMs = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < timeoutMs)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Runs show (which opens a modal dialog of type T) and hands each dialog of type T that opens, in turn, to the next of acts.</summary>
        public static void WithDialog<T>(Action show, params Action<T>[] acts) where T : Form
        {
            int acted = 0;
            T last = null;
            // A WinForms timer ticks on the UI thread inside the modal loop that show starts. That
            // is what lets the acts reach a dialog while ShowDialog blocks.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            Stopwatch watch = Stopwatch.StartNew();
            timer.Tick += (s, e) =>
            {
                // last skips the dialog just handed over, so a dialog that stays open after an act
                // is not given to the next act; only a newly shown one is.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f != last);
                if (dialog != null && acted < acts.Length)
                {
                    last = dialog;
                    acts[acted++](dialog);
                }
                else if (watch.ElapsedMilliseconds > 10000)
                {
                    // After ten seconds with no dialog to act on, open dialogs of type T are
                    // closed so show can return and the check below fails instead of hanging.
                    foreach (T f in Application.OpenForms.OfType<T>().ToList())
                        f.Close();
                }
                if (acted == acts.Length)
                    timer.Stop();
            };
            timer.Start();
            try
            {
                show();
            }
            finally
            {
                // Stopped again here so the timer cannot outlive show, even if show throws.
                timer.Stop();
                timer.Dispose();
            }
            // Fails when fewer dialogs were handled than there were acts.
            Assert(acted == acts.Length, "the dialog " + typeof(T).Name + " did not open");
        }

        private static void Assert(bool condition, string message)
        {
            if (!condition)
                throw new Exception(message);
        }

        public static Control Find(Form form, string name)
        {
            // Searches nested controls too. First throws when no control has that name.
            return form.Controls.Find(name, true).First();
        }
    }

    /// <summary>
    /// A small HTTP server on 127.0.0.1 for the tests: answers every request with the body that
    /// answer gives for it and keeps what it was sent.
    /// </summary>
    internal sealed class LoopbackHttp : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly List<string> Requests = new List<string>();
        public readonly string Url;

        public LoopbackHttp(Func<HttpListenerRequest, string, byte[]> answer)
        {
            // Binding to port 0 makes the system pick a free port. The port is read, released, and
            // then used for the HttpListener prefix.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            // A background thread answers one request at a time. Once Dispose stops the listener,
            // GetContext throws, the catch swallows it, and the loop ends because IsListening is
            // false.
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        HttpListenerContext context = listener.GetContext();
                        string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                        lock (Requests)
                            Requests.Add(context.Request.HttpMethod + " " + context.Request.RawUrl + " " + context.Request.Headers["Authorization"] + " " + body);
                        byte[] data = answer(context.Request, body);
                        context.Response.OutputStream.Write(data, 0, data.Length);
                        context.Response.Close();
                    }
                    catch
                    {
                        // Stopped.
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
