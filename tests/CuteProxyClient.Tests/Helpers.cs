using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CuteProxyClient.Tests
{
    /// <summary>
    /// Starts the server stand-in on a free port and makes it the default web proxy, as http_proxy
    /// does for the program.
    /// </summary>
    public class StandIn : IDisposable
    {
        public readonly int Port = FreePort();
        private readonly Process _process;

        public StandIn()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the binary folder through its parents until one holds the server
            // script, and that folder becomes the script's working directory.
            while (!File.Exists(Path.Combine(dir, "stubs/server/server.py")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            _process = Process.Start(new ProcessStartInfo("python3", "stubs/server/server.py " + Port)
            {
                WorkingDirectory = dir,
                UseShellExecute = false
            });
            // Polls up to 100 times at 100 ms, so it waits at most about ten seconds and goes on
            // even if the server never accepts.
            for (int i = 0; i < 100 && !Accepts(Port); i++)
            {
                Thread.Sleep(100);
            }
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Port);
        }

        public void Dispose()
        {
            _process.Kill();
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static bool Accepts(int port)
        {
            try
            {
                new TcpClient("127.0.0.1", port).Close();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the action with the default web proxy at the given address, then restores it.
        /// </summary>
        public static void Through(string proxy, Action action)
        {
            // The finally block puts the saved proxy back even when the action throws, as a
            // failing Assert does.
            IWebProxy saved = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy(proxy);
            try
            {
                action();
            }
            finally
            {
                WebRequest.DefaultWebProxy = saved;
            }
        }

        /// <summary>
        /// A server on a free port that answers each request with the given HTTP body.
        /// </summary>
        public static int Answering(string body)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The thread serves clients one at a time in an endless loop; IsBackground keeps it
            // from holding the test process open.
            new Thread(() =>
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        // Waits 200 ms so the request has arrived, then reads once, up to 64 KiB,
                        // and ignores what it read.
                        Thread.Sleep(200);
                        stream.Read(new byte[65536], 0, 65536);
                        byte[] answer = System.Text.Encoding.UTF8.GetBytes(
                            "HTTP/1.0 200 OK\r\nContent-Type: text/xml\r\nContent-Length: " + body.Length + "\r\n\r\n" + body);
                        stream.Write(answer, 0, answer.Length);
                    }
                }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }
    }

    [CollectionDefinition("stand-in")]
    public class StandInCollection : ICollectionFixture<StandIn>
    {
    }

    /// <summary>
    /// Answers each modal dialog that opens, on any thread, with the next of the given results (the
    /// last one again once they run out), and records the dialogs' type names.
    /// </summary>
    public class DialogCloser : IDisposable
    {
        public readonly List<string> Opened = new List<string>();
        private readonly HashSet<Form> _seen = new HashSet<Form>();
        private readonly DialogResult[] _answers;
        private readonly System.Threading.Timer _timer;

        public DialogCloser(params DialogResult[] answers)
        {
            _answers = answers.Length > 0 ? answers : new[] { DialogResult.OK };
            _timer = new System.Threading.Timer(Poll, null, 100, 100);
        }

        private void Poll(object state)
        {
            lock (_seen)
            {
                Form[] forms;
                try
                {
                    // Enumerating OpenForms while another thread opens or closes a form can throw;
                    // that tick is skipped and the next poll tries again.
                    forms = Application.OpenForms.Cast<Form>().ToArray();
                }
                catch (InvalidOperationException)
                {
                    return;
                }
                // _seen.Add is false for a form already answered, so each dialog gets exactly one
                // answer.
                foreach (Form form in forms.Where(f => f.Modal && f.Visible && _seen.Add(f)))
                {
                    // With answers Retry, Cancel the first dialog gets Retry (index 0), the second
                    // Cancel (index 1), and a third Cancel again, since Min(2, 1) is 1.
                    DialogResult answer = _answers[Math.Min(Opened.Count, _answers.Length - 1)];
                    Opened.Add(form.GetType().Name);
                    // BeginInvoke runs the assignment on the dialog's own UI thread; setting
                    // DialogResult on a modal form closes it with that result.
                    form.BeginInvoke(new MethodInvoker(() => form.DialogResult = answer));
                }
            }
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
