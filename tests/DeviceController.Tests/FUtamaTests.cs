/*
 * Drives fUtama end to end through reflection. Start writes a fixed set of settings with
 * CConfig.Save and shows the form. Get and Call reach private controls and handlers by name, and
 * Ask sends one request to the /devctrl service on port 18181. Every test shares the process-wide
 * CConfig fields, the configuration file and the port. For that reason, each test rewrites all
 * settings before it begins and ends the form through Exit in a finally block. Scan pushes a scale
 * line into the open serial port and raises DataReceived itself.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Win32;
using QualaTec;
using QualaTec.Classes;
using WebSocketSharp;
using Xunit;

namespace DeviceController.Tests
{
    /// <summary>
    /// Each test drives fUtama as Program runs it, against the stand-ins that stubs/setup.sh starts:
    /// the CUPS queue "Barcode" whose jobs land in Listener, and the pty pair whose scale end is Scale.
    /// </summary>
    public class FUtamaTests
    {
        /// <summary>
        /// The print test empties this file first and then polls it until the job shows up.
        /// </summary>
        const string Listener = "/tmp/devctrl/barcode.out";
        /// <summary>
        /// Bytes written to this path become readable on the serial port that fUtama opens.
        /// </summary>
        const string Scale = "/tmp/devctrl/scale";
        const string RunKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";

        /// <summary>
        /// If the name is not a private instance field of that exact type, GetField returns null
        /// and GetValue throws a NullReferenceException.
        /// </summary>
        static object Get(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// The object passes itself as the sender and uses EventArgs.Empty when no arguments are
        /// given. An exception inside the handler arrives wrapped in a TargetInvocationException.
        /// </summary>
        static void Call(object o, string name, EventArgs e = null)
        {
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { o, e ?? EventArgs.Empty });
        }

        /// <summary>Stores the settings the way Update does, then starts the program's form.</summary>
        static fUtama Start(bool printer = true, bool serial = false, string printerName = "Barcode", string comPort = "/dev/ttyUSB0")
        {
            CConfig.Load();
            // This port must match the address that Ask connects to.
            CConfig.wsport = 18181;
            CConfig.PrinterBarcodeEnable = printer;
            CConfig.PrinterBarcode = printerName;
            CConfig.ArahCetak = "B";
            CConfig.Darkness = 12;
            CConfig.COMPortEnable = serial;
            CConfig.COMPort = comPort;
            CConfig.Baudrate = 19200;
            // Save writes every field, so each test starts from the same file no matter what an
            // earlier test saved.
            CConfig.Save();
            // fUtama_Load must read the port back from the file.
            CConfig.wsport = 0;

            // DoEvents lets the messages queued by Show run, including the form's Load handler,
            // before the test goes on.
            fUtama f = new fUtama();
            f.Show();
            Application.DoEvents();
            return f;
        }

        static void Exit(fUtama f)
        {
            // Some tests have already exited the form by this point, so the handler is not called
            // a second time on a disposed form.
            if (!f.IsDisposed)
                Call(f, "tsmiExit_Click");
        }

        /// <summary>
        /// Each request opens a new connection. The method returns null when the connection does
        /// not open, which tests use to detect a stopped service. It also returns null when no
        /// reply arrives within 30 seconds.
        /// </summary>
        static string Ask(string message)
        {
            using (WebSocket ws = new WebSocket("ws://127.0.0.1:18181/devctrl"))
            {
                string reply = null;
                ManualResetEvent got = new ManualResetEvent(false);
                // The reply arrives on the library's thread, and the event hands it back to the
                // waiting test thread.
                ws.OnMessage += (s, e) => { reply = e.Data; got.Set(); };
                ws.Connect();
                if (ws.ReadyState != WebSocketState.Open)
                    return null;
                ws.Send(message);
                got.WaitOne(30000);
                return reply;
            }
        }

        [Fact]
        public void StartReadsSettingsRegistersRunsServiceAndHidesToTray()
        {
            // Removing the value first means the assertion below can only pass if Start writes it
            // again.
            Registry.CurrentUser.CreateSubKey(RunKey).DeleteValue("Contoso Device Controller", false);
            fUtama f = Start();
            try
            {
                Assert.Equal(Assembly.GetEntryAssembly().Location, Registry.CurrentUser.OpenSubKey(RunKey).GetValue("Contoso Device Controller"));
                // "hello" matches no command, so any reply proves the service is listening and the
                // default branch answered.
                Assert.Equal("{\"error\":\"unknown request\"}", Ask("hello"));
                Assert.False(f.Visible);
            }
            finally { Exit(f); }
        }

        [Fact]
        public void KonfigurasiShowsTheListsWithTheStoredValues()
        {
            fUtama f = Start(serial: true);
            try
            {
                Call(f, "tsmiSetting_Click");
                Assert.True(f.Visible);
                ComboBox printer = (ComboBox)Get(f, "cbPrinter2"), arah = (ComboBox)Get(f, "cbArahCetak");
                ComboBox port = (ComboBox)Get(f, "cbCOMPort"), baud = (ComboBox)Get(f, "cbBaudrate");
                Assert.Contains("Barcode", printer.Items.Cast<string>());
                Assert.Equal("Barcode", printer.SelectedItem);
                // The items display their name, and SelectedValue is their id, which must equal
                // the stored ArahCetak value "B".
                Assert.Equal(new[] { "Atas", "Bawah" }, arah.Items.Cast<CDirection>().Select(d => d.name));
                Assert.Equal("B", arah.SelectedValue);
                Assert.Equal(12, ((NumericUpDown)Get(f, "nudDarkness")).Value);
                Assert.Contains("/dev/ttyUSB0", port.Items.Cast<string>());
                Assert.Equal("/dev/ttyUSB0", port.SelectedItem);
                // The id of each CBaudrate item is the rate itself, and the stored 19200 must be
                // the one selected.
                Assert.Equal(new[] { 9600, 19200, 38400 }, baud.Items.Cast<CBaudrate>().Select(b => b.id));
                Assert.Equal(19200, baud.SelectedValue);
            }
            finally { Exit(f); }
        }

        [Fact]
        public void UpdateWhileStoppedSavesOnlyTheSectionsThatAreOn()
        {
            // With the printer off and the serial port on, the update below must keep the baud
            // rate edit and drop the direction and darkness edits.
            fUtama f = Start(printer: false, serial: true);
            try
            {
                Call(f, "tsmiSetting_Click");
                // The settings controls are enabled only while the service is stopped, as the next
                // test checks.
                Call(f, "btnStop_Click");
                ((ComboBox)Get(f, "cbArahCetak")).SelectedValue = "T";
                ((NumericUpDown)Get(f, "nudDarkness")).Value = 3;
                ((ComboBox)Get(f, "cbBaudrate")).SelectedValue = 38400;
                Call(f, "btnUpdate_Click");

                // Baudrate is zeroed here, so a value of 38400 after Load can only have come from
                // the file.
                CConfig.Baudrate = 0;
                CConfig.Load();
                Assert.Equal(38400, CConfig.Baudrate);
                Assert.Equal("/dev/ttyUSB0", CConfig.COMPort);
                Assert.Equal("B", CConfig.ArahCetak);
                Assert.Equal(12, CConfig.Darkness);
            }
            finally { Exit(f); }
        }

        [Fact]
        public void StopStopsTheServiceAndFreesTheControlsStartRestartsIt()
        {
            fUtama f = Start();
            try
            {
                Call(f, "btnStop_Click");
                // A null reply means the connection was refused, so the service has stopped.
                Assert.Null(Ask("weight"));
                Assert.True(((ComboBox)Get(f, "cbPrinter2")).Enabled);
                Assert.True(((Button)Get(f, "btnUpdate")).Enabled);
                Assert.False(((Button)Get(f, "btnStop")).Enabled);

                Call(f, "btnStart_Click");
                Assert.NotNull(Ask("weight"));
                Assert.False(((ComboBox)Get(f, "cbPrinter2")).Enabled);
                Assert.False(((Button)Get(f, "btnStart")).Enabled);
            }
            finally { Exit(f); }
        }

        [Fact]
        public void SectionSwitchesOpenWhileStoppedAndResizeTheWindow()
        {
            fUtama f = Start(printer: true, serial: false);
            // The settings dialog opened by the key press stays open until this handler confirms
            // it. The handler finds the dialog on an idle cycle, unhooks itself so it acts only
            // once, flips both section switches and presses Update.
            EventHandler answer = null;
            answer = (s, e) =>
            {
                fSetting d = Application.OpenForms.OfType<fSetting>().FirstOrDefault();
                if (d == null || !d.Visible)
                    return;
                Application.Idle -= answer;
                ((CheckBox)Get(d, "cbPrinterBarcode")).Checked = false;
                ((CheckBox)Get(d, "cbSerialPort")).Checked = true;
                Call(d, "btnUpdate_Click");
            };
            try
            {
                Call(f, "tsmiSetting_Click");
                Call(f, "btnStop_Click");
                Application.Idle += answer;
                // Enter held with Shift, Control and Alt is the key combination that opens
                // fSetting.
                Call(f, "fUtama_KeyUp", new KeyEventArgs(Keys.Enter | Keys.Shift | Keys.Control | Keys.Alt));

                CConfig.Load();
                Assert.False(CConfig.PrinterBarcodeEnable);
                Assert.True(CConfig.COMPortEnable);
                Assert.False(((Panel)Get(f, "pnlPrinterBarcode")).Visible);
                Assert.True(((Panel)Get(f, "pnlSerialPort")).Visible);
                // The window height must equal this fixed sum once the printer panel is hidden and
                // the serial panel is shown.
                Assert.Equal(21 + 18 + 55 + 71, f.Height);
            }
            finally
            {
                // The handler is unhooked again in case the dialog never appeared, so it cannot
                // act during a later test.
                Application.Idle -= answer;
                Exit(f);
            }
        }

        [Fact]
        public void CloseOnlyHidesExitStopsTheServiceAndEnds()
        {
            fUtama f = Start();
            Call(f, "tsmiSetting_Click");
            // Close must hide the form rather than dispose it, and the service must keep answering
            // afterwards.
            f.Close();
            Assert.False(f.Visible);
            Assert.False(f.IsDisposed);
            Assert.NotNull(Ask("weight"));

            // Exit disposes the form and stops the service, so a new connection is refused.
            Call(f, "tsmiExit_Click");
            Assert.True(f.IsDisposed);
            Assert.Null(Ask("weight"));
        }

        [Fact]
        public void PrintSendsDarknessDirectionAndLabelToThePrinter()
        {
            File.WriteAllText(Listener, "");
            fUtama f = Start();
            try
            {
                // The lines after "print" are printed exactly as sent, each one ending in CRLF.
                Assert.Equal("{\"print\":true}", Ask("print\nN\nB10,10,0,1,2,6,50,B,\"123\"\nP1"));
                // D12 and ZB come from the Darkness of 12 and the ArahCetak of "B" that Start
                // saved, and they come before the label's own lines.
                string expected = "D12\r\nZB\r\nN\r\nB10,10,0,1,2,6,50,B,\"123\"\r\nP1\r\n";
                // The print queue writes the job on its own schedule, so the file is polled every
                // 100 ms for up to 30 seconds.
                for (int i = 0; i < 300 && File.ReadAllText(Listener) != expected; i++)
                    Thread.Sleep(100);
                Assert.Equal(expected, File.ReadAllText(Listener));
            }
            finally { Exit(f); }
        }

        [Fact]
        public void RequestsThatCantBeDoneGetAnError()
        {
            fUtama f = Start(printer: false, serial: false);
            try
            {
                Assert.Equal("{\"error\":\"printer barcode is disabled\"}", Ask("print\nP1"));
                Assert.Equal("{\"error\":\"serial port is disabled\"}", Ask("weight"));
                Assert.Equal("{\"error\":\"unknown request\"}", Ask("tare"));
            }
            finally { Exit(f); }

            // No printer has this name, so OpenPrinter fails, CRawPrinter.Cetak returns false, and
            // the service answers with the spooler error.
            f = Start(printerName: "NoSuchPrinter");
            try
            {
                Assert.Equal("{\"error\":\"the spooler refused the job\"}", Ask("print\nP1"));
            }
            finally { Exit(f); }
        }

        [Fact]
        public void ScaleLineOnTheSerialPortIsServedAsWeight()
        {
            fUtama f = Start(serial: true);
            try
            {
                SerialPort sp = (SerialPort)Get(f, "spMT");
                // When serial is enabled, the form is expected to open the port during startup.
                Assert.True(sp.IsOpen);

                // This line must be served as 12.5 g with dynamic set to true. The weight uses
                // invariant formatting, so no culture's decimal comma can appear.
                Scan(sp, "S D    12.50 g\r\n");
                Assert.Equal("{\"weight\":12.5,\"unit\":\"g\",\"dynamic\":true}", Ask("weight"));

                // A line without a weight must leave the last reading unchanged.
                Scan(sp, "S I\r\n");
                Assert.Equal("{\"weight\":12.5,\"unit\":\"g\",\"dynamic\":true}", Ask("weight"));

                // Stop frees the port, so Start opens it again with a new baud rate.
                Call(f, "btnStop_Click");
                Assert.False(sp.IsOpen);
                Call(f, "tsmiSetting_Click");
                ((ComboBox)Get(f, "cbBaudrate")).SelectedValue = 38400;
                Call(f, "btnUpdate_Click");
                Call(f, "btnStart_Click");
                Assert.True(sp.IsOpen);
                // Start must open the port again with the baud rate that Update saved.
                Assert.Equal(38400, sp.BaudRate);
            }
            finally { Exit(f); }
        }

        /// <summary>
        /// Writes a line at the scale's end and, once it has arrived, raises DataReceived as the
        /// Windows serial driver would; Mono never raises it.
        /// </summary>
        static void Scan(SerialPort sp, string line)
        {
            // Closing the stream after each line flushes the bytes through to the port before the
            // wait below begins.
            using (FileStream scale = new FileStream(Scale, FileMode.Open, FileAccess.Write))
            {
                byte[] b = System.Text.Encoding.ASCII.GetBytes(line);
                scale.Write(b, 0, b.Length);
            }
            // The wait lasts up to three seconds, until the whole ASCII line is buffered, so the
            // handler can read it in one go.
            for (int i = 0; i < 300 && sp.BytesToRead < line.Length; i++)
                Thread.Sleep(10);
            // SerialDataReceivedEventArgs has no public constructor, so it is created through
            // reflection with SerialData.Chars.
            object e = Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { SerialData.Chars }, null);
            // The event's handlers run before Scan returns, and the Ask that follows relies on
            // that.
            typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(SerialDataReceivedEventArgs) }, null).Invoke(sp, new[] { e });
        }
    }
}
