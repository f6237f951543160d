/*
 * Shared test harness. Ui owns one STA thread with a message loop and runs every form call on it.
 * Device stands in for a converter through a socat pty bridged to a local TCP port, and Frames
 * builds the frames both sides exchange. Tests use Ui.Run for synchronous work and Ui.Post for
 * anything that opens a modal dialog, then WaitFor or WaitForForm until the effect shows.
 * Device.Report pairs each status frame with the program's ack and the Watcher callback. The
 * assembly attribute turns off parallel runs, since all tests share the window thread and the COM
 * names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RenroLor.Building.BriteVo;
using RenroLor.Serial;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BriteVo.Tests
{
    /// <summary>
    /// One WinForms thread for all tests: forms are made and touched only through Run / Post.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// A control created on the window thread. Its handle makes Invoke and BeginInvoke land on
        /// that thread's loop.
        /// </summary>
        private static Control invoker;

        static Ui()
        {
            // The thread must not touch this class's statics while this constructor runs.
            ManualResetEvent ready = new ManualResetEvent(false);
            // Held in a local until ready is set. A thread reading Ui's statics now would wait for
            // this constructor, which is itself waiting for ready, so neither would proceed.
            Control control = null;
            Thread thread = new Thread(() =>
            {
                control = new Control();
                // Reading Handle creates the window handle that Invoke marshals through.
                IntPtr handle = control.Handle;
                ready.Set();
                // A loop with no main form. Being a background thread, it does not keep the
                // process alive.
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            invoker = control;
        }

        public static T Run<T>(Func<T> function)
        {
            // Invoke blocks until the function has run and rethrows its exception here. Called on
            // the window thread itself, it runs inline, which the tests use to keep that thread
            // busy.
            return (T)invoker.Invoke(function);
        }

        public static void Run(Action action)
        {
            invoker.Invoke(action);
        }

        /// <summary>
        /// For what opens a modal dialog: the test goes on while the dialog runs.
        /// </summary>
        public static void Post(Action action)
        {
            // BeginInvoke returns at once, so a ShowDialog inside the action runs its own loop,
            // which still serves later Run calls. An exception is stored for WaitFor to report.
            invoker.BeginInvoke((Action)(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            }));
        }

        /// <summary>
        /// Set by a posted action that threw. WaitFor asserts it is null on every poll.
        /// </summary>
        private static Exception failure;

        /// <summary>
        /// Polls the condition on the window thread every 50 ms. Fails on a stored Post exception
        /// or once the limit passes, 8 s by default.
        /// </summary>
        public static void WaitFor(Func<bool> condition, string what, int milliseconds = 8000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!Run(condition))
            {
                Assert.Null(failure);
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out waiting for " + what);
                Thread.Sleep(50);
            }
        }

        public static T OpenForm<T>(Func<T, bool> match = null) where T : Form
        {
            return Run(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => match == null || match(f)));
        }

        public static T WaitForForm<T>(Func<T, bool> match = null) where T : Form
        {
            // Waits until a matching form is open, then returns the first one.
            WaitFor(() => Application.OpenForms.OfType<T>().Any(f => match == null || match(f)), typeof(T).Name);
            return OpenForm(match);
        }

        /// <summary>
        /// A message box of the program, found by its text.
        /// </summary>
        public static Form WaitForMessage(string text)
        {
            // Matches a form by its title or by the text of one of its direct child controls.
            return WaitForForm<Form>(f => f.Controls.Cast<Control>().Any(c => c.Text.Contains(text)) || f.Text.Contains(text));
        }

        public static object Field(object owner, string name)
        {
            // Finds only fields declared on the runtime type itself, not private fields of its
            // base classes. A wrong name gives null and then a NullReferenceException.
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(object owner, string button)
        {
            // PerformClick raises Click without the mouse events, unlike Press.
            Run(() => ((Button)Field(owner, button)).PerformClick());
        }

        /// <summary>
        /// Presses a button through its MouseDown event, holds it, and releases it through MouseUp.
        /// </summary>
        public static void Press(object owner, string button, int holdMilliseconds = 0)
        {
            // OnMouseDown and OnMouseUp are protected, so they are called by reflection to raise
            // MouseDown and MouseUp. The hold sleeps on the caller's thread. When the caller is
            // the window thread inside Run, that thread is blocked for the whole hold.
            MethodInfo down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo up = typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance);
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);
            Run(() => down.Invoke(Field(owner, button), new object[] { args }));
            Thread.Sleep(holdMilliseconds);
            Run(() => up.Invoke(Field(owner, button), new object[] { args }));
        }

        /// <summary>
        /// Closes every open window, dialogs first.
        /// </summary>
        public static void CloseAll()
        {
            Run(() =>
            {
                // Reversed so that later-opened forms, the dialogs, close first. The copy is
                // needed because closing changes OpenForms.
                foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToArray())
                {
                    form.Close();
                }
            });
        }

        public static string Text(object owner, string control)
        {
            return Run(() => ((Control)Field(owner, control)).Text);
        }

        /// <summary>
        /// Opens the main window as the program does; its Load opens the converter dialog, which is
        /// handed to the test still open.
        /// </summary>
        public static BriteVoForm OpenMainForm(out SerialOptionForm dialog)
        {
            BriteVoForm form = null;
            // The posted action assigns form. WaitForForm returns only after the dialog opened
            // from Show's Load exists, so form is set by then.
            Post(() =>
            {
                form = new BriteVoForm();
                form.Show();
            });
            dialog = WaitForForm<SerialOptionForm>();
            return form;
        }

        public static BriteVoForm OpenMainForm()
        {
            SerialOptionForm dialog;
            BriteVoForm form = OpenMainForm(out dialog);
            Run(() => dialog.Close());
            // The form clears serialOptionForm once the dialog is gone.
            WaitFor(() => Field(form, "serialOptionForm") == null, "converter dialog to close");
            return form;
        }

        public static void Close(Form form)
        {
            Run(() => form.Close());
        }
    }

    /// <summary>
    /// A converter on the far side of a pty (socat): the program opens the pty link COM&lt;n&gt; in the
    /// working folder, the test talks to the other side over TCP on 127.0.0.1.
    /// </summary>
    internal sealed class Device : IDisposable
    {
        /// <summary>
        /// Each Device takes the next COM name, from COM71 on, for the whole run.
        /// </summary>
        private static int nextPort = 71;

        public readonly string Port;
        private readonly Process socat;
        private readonly int tcpPort;
        private TcpClient client;
        private NetworkStream stream;

        public Device()
        {
            Port = "COM" + nextPort++;
            // Binding to port 0 gets a free port from the system, which is released again for
            // socat to listen on.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            tcpPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // wait-slave holds socat back until the program opens the pty, so the TCP side listens
            // only after that. The link option names the pty COM<n> in the working folder.
            socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,wait-slave,link=" + Port + " tcp-listen:" + tcpPort + ",bind=127.0.0.1,reuseaddr")
            { UseShellExecute = false, WorkingDirectory = Environment.CurrentDirectory });
            Stopwatch watch = Stopwatch.StartNew();
            // The link file appears once socat has made the pty. This waits up to 5 s for it.
            while (!File.Exists(Port))
            {
                Assert.True(watch.ElapsedMilliseconds < 5000, "socat made no " + Port);
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Set by the watcher and waited on by Report.
        /// </summary>
        private readonly AutoResetEvent processed = new AutoResetEvent(false);

        /// <summary>
        /// Registered after the program on its port, the observer hears each frame once the program
        /// has handled it, so Report returns only then.
        /// </summary>
        private sealed class Watcher : ISerialObservable
        {
            private readonly Device device;

            public Watcher(Device device)
            {
                this.device = device;
            }

            public PortNotAvailableCallback getPortNotAvailableDelegate()
            {
                return port => { };
            }

            public DataReceiveCallback getDataReceiveDelegate()
            {
                // Each frame received on the program's port sets processed. Because this runs
                // after the program's own callback, it marks the frame as handled.
                return (port, data) => device.processed.Set();
            }

            public DataSendCallback getDataSendDelegate()
            {
                return (port, data) => { };
            }
        }

        public void Watch(Communicator port)
        {
            port.RegisterCallback(new Watcher(this));
        }

        public bool Closed
        {
            // True once socat has exited, for example after the program closed the pty.
            get { return socat.HasExited; }
        }

        private void Connect()
        {
            // Retries TCP every 50 ms for up to 5 s, because socat listens only once the program
            // has opened the port. The stream is made once and then kept.
            Stopwatch watch = Stopwatch.StartNew();
            while (stream == null)
            {
                try
                {
                    client = new TcpClient("127.0.0.1", tcpPort);
                    stream = client.GetStream();
                }
                catch (SocketException)
                {
                    Assert.True(watch.ElapsedMilliseconds < 5000, Port + " was not opened by the program");
                    Thread.Sleep(50);
                }
            }
        }

        public void Send(params byte[] bytes)
        {
            Connect();
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The next 14-byte frame from the program, or null when none comes in time.
        /// </summary>
        public byte[] Read(int milliseconds = 3000)
        {
            Connect();
            byte[] frame = new byte[Frames.LENGTH];
            int count = 0;
            // Fills 14 bytes from possibly several reads. An end of stream, or the IOException of
            // a ReadTimeout, gives null and drops any partial bytes.
            stream.ReadTimeout = milliseconds;
            try
            {
                while (count < frame.Length)
                {
                    int read = stream.Read(frame, count, frame.Length - count);
                    if (read == 0)
                    {
                        return null;
                    }
                    count += read;
                }
            }
            catch (IOException)
            {
                return null;
            }
            return frame;
        }

        /// <summary>
        /// Reads frames until one that is not an ack, or null.
        /// </summary>
        public byte[] ReadControl(int milliseconds = 4000)
        {
            byte[] frame;
            do
            {
                // Acks the program sends for status frames are skipped, so the first frame of
                // another kind is returned.
                frame = Read(milliseconds);
            } while (frame != null && frame.SequenceEqual(Frames.Ack));
            return frame;
        }

        /// <summary>
        /// Sends a status frame and waits for its ack.
        /// </summary>
        public void Report(byte group, byte room, byte state, byte heat, byte temp, byte tempSet)
        {
            // Reset first, so a signal left from an earlier frame cannot satisfy the wait.
            processed.Reset();
            Send(Frames.Status(group, room, state, heat, temp, tempSet));
            Assert.Equal(Frames.Ack, Read());
            Assert.True(processed.WaitOne(5000), "the frame was not handled");
        }

        public void Dispose()
        {
            if (client != null)
            {
                client.Close();
            }
            try
            {
                // Kill throws if socat has already exited.
                socat.Kill();
            }
            catch (Exception)
            {
                // it ends by itself once the program closes the pty
            }
            socat.WaitForExit();
            // Removes the link so the COM name leaves no file behind.
            File.Delete(Port);
        }
    }

    internal static class Frames
    {
        public const int LENGTH = 14;

        /// <summary>
        /// The ack's checksum: 0xA0 + 0xB0 + 0x02 + 7 × 0xFE = 2116, and 2116 mod 256 = 0x44.
        /// </summary>
        public static readonly byte[] Ack = WithChecksum(0xAA, 0xA0, 0x00, 0xB0, 0x00, 0x02, 0xFE, 0xFE, 0xFE, 0xFE, 0xFE, 0xFE, 0xFE, 0);

        public static byte[] WithChecksum(params byte[] frame)
        {
            // Sums bytes 1 to length − 2 in a byte, so the sum wraps modulo 256. It leaves out
            // byte 0, writes the sum into the last byte of the same array and returns that array.
            byte sum = 0;
            for (int i = 1; i < frame.Length - 1; i++)
            {
                sum += frame[i];
            }
            frame[frame.Length - 1] = sum;
            return frame;
        }

        public static byte[] Status(byte group, byte room, byte state, byte heat, byte temp, byte tempSet)
        {
            // Group at byte 6, room at 7, state at 8, heat at 9, temperature at 10, set point at
            // 11.
            return WithChecksum(0xAA, 0xB0, 0x00, 0xA0, 0x00, 0x02, group, room, state, heat, temp, tempSet, 0xFE, 0);
        }

        public static byte[] Control(byte group, byte room, byte type, byte value, byte tempSet)
        {
            // Group at byte 6, room at 7, control type at 8, value at 9, set point at 11. The
            // tests read the set point from index 11.
            return WithChecksum(0xAA, 0xA0, 0x00, 0xB0, 0x00, 0x82, group, room, type, value, 0xFE, tempSet, 0xFE, 0);
        }
    }
}
