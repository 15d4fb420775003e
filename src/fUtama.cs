/*
 * Runs a tray application that hosts a WebSocket service at "/devctrl" and can read a serial
 * scale, with a small form for the printer and serial settings. On load it reads CConfig,
 * registers itself to run at login and starts right away, and the Shown event then hides the form.
 * ProsesStart and ProsesEnd toggle the server and the serial port, and they lock or unlock the
 * setting controls as they go. Serial lines parsed on the port's event thread fill the static
 * CMettlerToledo values. Closing only hides the form, and only the tray's Exit item ends the
 * process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Drawing.Printing;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Win32;

using QualaTec.Classes;

namespace QualaTec
{
    public class fUtama : Form
    {
        /// <summary>
        /// Created on the first start and kept, so later starts restart the same server on the port
        /// it was built with.
        /// </summary>
        WebSocketSharp.Server.WebSocketServer vws;
        /// <summary>
        /// Set only by the tray Exit item, so FormClosing can tell a real exit from the window's
        /// close button.
        /// </summary>
        bool IsExit = false;

        private System.ComponentModel.IContainer components;
        private Panel pnlButton;
        private Button btnStop;
        private Button btnStart;
        private Button btnUpdate;
        private Panel pnlSerialPort;
        private ComboBox cbBaudrate;
        private Label lbLabel11;
        private ComboBox cbCOMPort;
        private Label lbLabel10;
        private Label lbJudul4;
        private Panel pnlPrinterBarcode;
        private NumericUpDown nudDarkness;
        private ComboBox cbArahCetak;
        private Label lbLabel8;
        private Label lbLabel7;
        private ComboBox cbPrinter2;
        private Label lbLabel5;
        private Label lbJudul3;
        private NotifyIcon niTray;
        private SerialPort spMT;
        private ContextMenuStrip cmsMenu;
        private ToolStripMenuItem tsmiSetting;
        private ToolStripSeparator tssSpasi;
        private ToolStripMenuItem tsmiExit;
        
        public fUtama()
        {
            this.InitializeComponent();
        }

        private void fUtama_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        private void fUtama_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A normal close is cancelled and the form is hidden instead, which leaves the tray
            // icon and the running services alive.
            if (IsExit == false)
            {
                e.Cancel = true;
                this.SuspendLayout();
                this.Visible = false;
                this.WindowState = FormWindowState.Minimized;
                this.ResumeLayout(false);
            }
        }

        private void fUtama_Load(object sender, EventArgs e)
        {
            // Config must be loaded first, because ProsesStart reads the port numbers and the
            // section switches from it.
            CConfig.Load();

            SetAutoRun();

            ProsesStart();
        }

        private void fUtama_Shown(object sender, EventArgs e)
        {
            // The form starts hidden, and SetKontrol sizes it for whenever the tray menu shows it.
            this.Visible = false;
            SetKontrol();
        }

        private void fUtama_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+Shift+Alt+Enter opens the section switches, and only while stopped. KeyPreview
            // lets the form see the keys. KeyCode, not KeyValue: Mono's KeyValue keeps the modifiers.
            if (e.Shift && e.Alt && e.Control && e.KeyCode == Keys.Enter && btnStart.Enabled == true)
            {
                // Once the dialog has saved, the lists are rebuilt and the form is resized,
                // because the sections shown may have changed.
                fSetting f = new fSetting();
                f.ShowDialog();
                f.Close();

                CetakSetting();
                SetKontrol();
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            ProsesStart();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            ProsesEnd();
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Only the sections that are switched on are copied into CConfig; the values of hidden
            // sections stay as they were loaded.
            if (CConfig.PrinterBarcodeEnable == true)
            {
                CConfig.PrinterBarcode = cbPrinter2.Text;
                CConfig.ArahCetak = cbArahCetak.SelectedValue.ToString();
                CConfig.Darkness = (int)nudDarkness.Value;
            }

            if (CConfig.COMPortEnable == true)
            {
                CConfig.COMPort = cbCOMPort.Text;
                // SelectedValue comes from the "id" ValueMember of the CBaudrate items that
                // CetakSetting binds.
                CConfig.Baudrate = (int)cbBaudrate.SelectedValue;
            }

            CConfig.Save();
        }

        private void tsmiSetting_Click(object sender, EventArgs e)
        {
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;

            CetakSetting();
        }

        private void tsmiExit_Click(object sender, EventArgs e)
        {
            IsExit = true;

            ProsesEnd();

            this.Close();
        }

        /// <summary>
        /// Fills the combo boxes from the installed printers, the current serial port names and
        /// fixed lists, then selects the saved values. Each DataSource is bound before its saved
        /// value is set, so the value is matched against the new items.
        /// </summary>
        private void CetakSetting()
        {
            IList<string> xLst2 = new List<string>();
            IList<string> xLst3 = new List<string>();

            foreach (string xPrinter in PrinterSettings.InstalledPrinters)
            {
                xLst2.Add(xPrinter);
            }

            foreach (var xPort in System.IO.Ports.SerialPort.GetPortNames())
            {
                xLst3.Add(xPort);
            }

            // printer barcode
            cbPrinter2.DataSource = xLst2;
            cbPrinter2.Text = CConfig.PrinterBarcode;

            cbArahCetak.DataSource = new List<CDirection>()
            {
                new CDirection("T", "Atas"), 
                new CDirection("B", "Bawah")
            };
            cbArahCetak.SelectedValue = CConfig.ArahCetak;

            nudDarkness.Value = CConfig.Darkness;

            // serial port
            cbCOMPort.DataSource = xLst3;
            cbCOMPort.Text = CConfig.COMPort;

            cbBaudrate.DataSource = new List<CBaudrate>()
            {
                new CBaudrate(9600, "9.600 bps"),
                new CBaudrate(19200, "19.200 bps"),
                new CBaudrate(38400, "38.400 bps")
            };
            cbBaudrate.SelectedValue = CConfig.Baudrate;
        }

        private void ProsesStart()
        {
            // The service is added only once, when the server is built.
            if (vws == null)
            {
                vws = new WebSocketSharp.Server.WebSocketServer(CConfig.wsport);
                vws.AddWebSocketService<CWssp>("/devctrl");
            }

            vws.Start();

            if (CConfig.PrinterBarcodeEnable == true)
            {
                cbPrinter2.Enabled = false;
                cbArahCetak.Enabled = false;
                nudDarkness.Enabled = false;
            }

            if (CConfig.COMPortEnable == true)
            {
                cbCOMPort.Enabled = false;
                cbBaudrate.Enabled = false;

                // If the port fails to open, the error is dropped and the form still moves to the
                // started state.
                try
                {
                    spMT.PortName = CConfig.COMPort;
                    spMT.BaudRate = CConfig.Baudrate;
                    // ReadLine in spMT_DataReceived splits the incoming data on this CRLF.
                    spMT.NewLine = "\r\n";
                    spMT.Open();
                }
                catch (Exception) { }
            }

            btnUpdate.Enabled = false;
            btnStart.Enabled = false;
            btnStop.Enabled = true;
        }

        /// <summary>
        /// The controls are reset only after both Stop and Close return; an exception jumps past
        /// them and is dropped.
        /// </summary>
        private void ProsesEnd()
        {
            try
            {
                vws.Stop();
                spMT.Close();

                cbPrinter2.Enabled = true;
                cbArahCetak.Enabled = true;
                nudDarkness.Enabled = true;
                cbCOMPort.Enabled = true;
                cbBaudrate.Enabled = true;

                btnUpdate.Enabled = true;
                btnStart.Enabled = true;
                btnStop.Enabled = false;
            }
            catch (Exception) { }
        }

        private void SetKontrol()
        {
            pnlPrinterBarcode.Visible = CConfig.PrinterBarcodeEnable;
            pnlSerialPort.Visible = CConfig.COMPortEnable;

            // The height is a fixed 39 plus the button panel and each enabled panel. With both
            // sections on, that is 21 + 18 + 55 + 92 + 71 = 257.
            int xHeight = 21 + 18 + pnlButton.Height;

            if (CConfig.PrinterBarcodeEnable == true)
                xHeight += pnlPrinterBarcode.Height;

            if (CConfig.COMPortEnable == true)
                xHeight += pnlSerialPort.Height;

            this.Height = xHeight;
        }

        private void SetAutoRun()
        {
            // Stores the exe path under the form's title in the current user's Run key so the
            // program starts at login. Nothing is written if the key can't be opened.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true))
            {
                if (key != null)
                    key.SetValue(this.Text, Assembly.GetEntryAssembly().Location);
            }
        }

        /// <summary>
        /// Runs on the serial port's event thread and writes the parsed values straight into the
        /// static CMettlerToledo fields. Waits 10 ms so more of the line can arrive, then reads
        /// whole lines while bytes remain. Any exception closes the port.
        /// </summary>
        private void spMT_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            Thread.Sleep(10);

            try
            {
                while (spMT.BytesToRead > 0)
                {
                    string xData = spMT.ReadLine();

                    // Only "S" lines are parsed. For "S D     12.345 g" the groups are xisdyn "D",
                    // xweight "12.345" and xunit "g".
                    if (Regex.IsMatch(xData, @"^S\s.\s*\d*\.\d*\s.") == true)
                    {
                        MatchCollection xMc = Regex.Matches(xData, @"^S\s(?<xisdyn>.)\s*(?<xweight>\d*\.\d*)\s(?<xunit>.)", RegexOptions.Singleline);

                        if (xMc.Count > 0)
                        {
                            CMettlerToledo.Balance = Convert.ToDouble(1.2.ToString().IndexOf('.') < 0 ? xMc[0].Groups["xweight"].Value.Replace(",", "").Replace(".", ",") : xMc[0].Groups["xweight"].Value.Replace(",", ""));
                            CMettlerToledo.Unit = xMc[0].Groups["xunit"].Value;
                            CMettlerToledo.IsDynamic = (xMc[0].Groups["xisdyn"].Value == "D");
                        }
                    }

                    Thread.Sleep(10);
                }
            }
            catch (Exception)
            {
                spMT.Close();
            }
        }

        private void spMT_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fUtama));
            this.pnlButton = new System.Windows.Forms.Panel();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.pnlSerialPort = new System.Windows.Forms.Panel();
            this.cbBaudrate = new System.Windows.Forms.ComboBox();
            this.lbLabel11 = new System.Windows.Forms.Label();
            this.cbCOMPort = new System.Windows.Forms.ComboBox();
            this.lbLabel10 = new System.Windows.Forms.Label();
            this.lbJudul4 = new System.Windows.Forms.Label();
            this.pnlPrinterBarcode = new System.Windows.Forms.Panel();
            this.nudDarkness = new System.Windows.Forms.NumericUpDown();
            this.cbArahCetak = new System.Windows.Forms.ComboBox();
            this.lbLabel8 = new System.Windows.Forms.Label();
            this.lbLabel7 = new System.Windows.Forms.Label();
            this.cbPrinter2 = new System.Windows.Forms.ComboBox();
            this.lbLabel5 = new System.Windows.Forms.Label();
            this.lbJudul3 = new System.Windows.Forms.Label();
            this.niTray = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.tssSpasi = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.spMT = new System.IO.Ports.SerialPort(this.components);
            this.pnlButton.SuspendLayout();
            this.pnlSerialPort.SuspendLayout();
            this.pnlPrinterBarcode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDarkness)).BeginInit();
            this.cmsMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButton
            // 
            this.pnlButton.Controls.Add(this.btnStop);
            this.pnlButton.Controls.Add(this.btnStart);
            this.pnlButton.Controls.Add(this.btnUpdate);
            this.pnlButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlButton.Location = new System.Drawing.Point(0, 163);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(241, 55);
            this.pnlButton.TabIndex = 26;
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(148, 26);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(50, 26);
            this.btnStop.TabIndex = 26;
            this.btnStop.Text = "&Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(99, 26);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(50, 26);
            this.btnStart.TabIndex = 25;
            this.btnStart.Text = "&Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(99, 0);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(99, 26);
            this.btnUpdate.TabIndex = 24;
            this.btnUpdate.Text = "&Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // pnlSerialPort
            // 
            this.pnlSerialPort.Controls.Add(this.cbBaudrate);
            this.pnlSerialPort.Controls.Add(this.lbLabel11);
            this.pnlSerialPort.Controls.Add(this.cbCOMPort);
            this.pnlSerialPort.Controls.Add(this.lbLabel10);
            this.pnlSerialPort.Controls.Add(this.lbJudul4);
            this.pnlSerialPort.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSerialPort.Location = new System.Drawing.Point(0, 92);
            this.pnlSerialPort.Name = "pnlSerialPort";
            this.pnlSerialPort.Size = new System.Drawing.Size(241, 71);
            this.pnlSerialPort.TabIndex = 25;
            // 
            // cbBaudrate
            // 
            this.cbBaudrate.DisplayMember = "baud";
            this.cbBaudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBaudrate.FormattingEnabled = true;
            this.cbBaudrate.Items.AddRange(new object[] {
            "9.600 bps",
            "19.200 bps",
            "32.000 bps"});
            this.cbBaudrate.Location = new System.Drawing.Point(99, 45);
            this.cbBaudrate.Name = "cbBaudrate";
            this.cbBaudrate.Size = new System.Drawing.Size(130, 21);
            this.cbBaudrate.TabIndex = 22;
            this.cbBaudrate.ValueMember = "id";
            // 
            // lbLabel11
            // 
            this.lbLabel11.AutoSize = true;
            this.lbLabel11.Location = new System.Drawing.Point(12, 48);
            this.lbLabel11.Name = "lbLabel11";
            this.lbLabel11.Size = new System.Drawing.Size(56, 13);
            this.lbLabel11.TabIndex = 21;
            this.lbLabel11.Text = "Baudrate :";
            // 
            // cbCOMPort
            // 
            this.cbCOMPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCOMPort.FormattingEnabled = true;
            this.cbCOMPort.Location = new System.Drawing.Point(99, 23);
            this.cbCOMPort.Name = "cbCOMPort";
            this.cbCOMPort.Size = new System.Drawing.Size(130, 21);
            this.cbCOMPort.TabIndex = 20;
            // 
            // lbLabel10
            // 
            this.lbLabel10.AutoSize = true;
            this.lbLabel10.Location = new System.Drawing.Point(12, 26);
            this.lbLabel10.Name = "lbLabel10";
            this.lbLabel10.Size = new System.Drawing.Size(59, 13);
            this.lbLabel10.TabIndex = 19;
            this.lbLabel10.Text = "COM Port :";
            // 
            // lbJudul4
            // 
            this.lbJudul4.AutoSize = true;
            this.lbJudul4.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbJudul4.Location = new System.Drawing.Point(12, 3);
            this.lbJudul4.Name = "lbJudul4";
            this.lbJudul4.Size = new System.Drawing.Size(80, 17);
            this.lbJudul4.TabIndex = 18;
            this.lbJudul4.Text = "Serial Port :";
            // 
            // pnlPrinterBarcode
            // 
            this.pnlPrinterBarcode.Controls.Add(this.nudDarkness);
            this.pnlPrinterBarcode.Controls.Add(this.cbArahCetak);
            this.pnlPrinterBarcode.Controls.Add(this.lbLabel8);
            this.pnlPrinterBarcode.Controls.Add(this.lbLabel7);
            this.pnlPrinterBarcode.Controls.Add(this.cbPrinter2);
            this.pnlPrinterBarcode.Controls.Add(this.lbLabel5);
            this.pnlPrinterBarcode.Controls.Add(this.lbJudul3);
            this.pnlPrinterBarcode.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPrinterBarcode.Location = new System.Drawing.Point(0, 0);
            this.pnlPrinterBarcode.Name = "pnlPrinterBarcode";
            this.pnlPrinterBarcode.Size = new System.Drawing.Size(241, 92);
            this.pnlPrinterBarcode.TabIndex = 24;
            // 
            // nudDarkness
            // 
            this.nudDarkness.Location = new System.Drawing.Point(99, 67);
            this.nudDarkness.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.nudDarkness.Name = "nudDarkness";
            this.nudDarkness.Size = new System.Drawing.Size(60, 20);
            this.nudDarkness.TabIndex = 16;
            this.nudDarkness.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // cbArahCetak
            // 
            this.cbArahCetak.DisplayMember = "name";
            this.cbArahCetak.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbArahCetak.FormattingEnabled = true;
            this.cbArahCetak.Items.AddRange(new object[] {
            "Atas",
            "Bawah"});
            this.cbArahCetak.Location = new System.Drawing.Point(99, 45);
            this.cbArahCetak.Name = "cbArahCetak";
            this.cbArahCetak.Size = new System.Drawing.Size(130, 21);
            this.cbArahCetak.TabIndex = 14;
            this.cbArahCetak.ValueMember = "id";
            // 
            // lbLabel8
            // 
            this.lbLabel8.AutoSize = true;
            this.lbLabel8.Location = new System.Drawing.Point(12, 69);
            this.lbLabel8.Name = "lbLabel8";
            this.lbLabel8.Size = new System.Drawing.Size(58, 13);
            this.lbLabel8.TabIndex = 15;
            this.lbLabel8.Text = "Darkness :";
            // 
            // lbLabel7
            // 
            this.lbLabel7.AutoSize = true;
            this.lbLabel7.Location = new System.Drawing.Point(12, 48);
            this.lbLabel7.Name = "lbLabel7";
            this.lbLabel7.Size = new System.Drawing.Size(66, 13);
            this.lbLabel7.TabIndex = 13;
            this.lbLabel7.Text = "Arah Cetak :";
            // 
            // cbPrinter2
            // 
            this.cbPrinter2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrinter2.FormattingEnabled = true;
            this.cbPrinter2.Location = new System.Drawing.Point(99, 23);
            this.cbPrinter2.Name = "cbPrinter2";
            this.cbPrinter2.Size = new System.Drawing.Size(130, 21);
            this.cbPrinter2.TabIndex = 12;
            // 
            // lbLabel5
            // 
            this.lbLabel5.AutoSize = true;
            this.lbLabel5.Location = new System.Drawing.Point(12, 26);
            this.lbLabel5.Name = "lbLabel5";
            this.lbLabel5.Size = new System.Drawing.Size(43, 13);
            this.lbLabel5.TabIndex = 11;
            this.lbLabel5.Text = "Printer :";
            // 
            // lbJudul3
            // 
            this.lbJudul3.AutoSize = true;
            this.lbJudul3.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbJudul3.Location = new System.Drawing.Point(12, 3);
            this.lbJudul3.Name = "lbJudul3";
            this.lbJudul3.Size = new System.Drawing.Size(111, 17);
            this.lbJudul3.TabIndex = 10;
            this.lbJudul3.Text = "Printer Barcode :";
            // 
            // niTray
            // 
            this.niTray.ContextMenuStrip = this.cmsMenu;
            this.niTray.Icon = ((System.Drawing.Icon)(resources.GetObject("niTray.Icon")));
            this.niTray.Text = "Contoso Device Controller";
            this.niTray.Visible = true;
            // 
            // cmsMenu
            // 
            this.cmsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSetting,
            this.tssSpasi,
            this.tsmiExit});
            this.cmsMenu.Name = "cmsMenu";
            this.cmsMenu.Size = new System.Drawing.Size(144, 54);
            // 
            // tsmiSetting
            // 
            this.tsmiSetting.Image = global::QualaTec.Properties.Resources.system_run_5;
            this.tsmiSetting.Name = "tsmiSetting";
            this.tsmiSetting.Size = new System.Drawing.Size(143, 22);
            this.tsmiSetting.Text = "&Konfigurasi...";
            this.tsmiSetting.Click += new System.EventHandler(this.tsmiSetting_Click);
            // 
            // tssSpasi
            // 
            this.tssSpasi.Name = "tssSpasi";
            this.tssSpasi.Size = new System.Drawing.Size(140, 6);
            // 
            // tsmiExit
            // 
            this.tsmiExit.Image = global::QualaTec.Properties.Resources.system_shutdown_5;
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Size = new System.Drawing.Size(143, 22);
            this.tsmiExit.Text = "&Exit...";
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // spMT
            // 
            this.spMT.Handshake = System.IO.Ports.Handshake.XOnXOff;
            this.spMT.ErrorReceived += new System.IO.Ports.SerialErrorReceivedEventHandler(this.spMT_ErrorReceived);
            this.spMT.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.spMT_DataReceived);
            // 
            // fUtama
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(241, 218);
            this.Controls.Add(this.pnlButton);
            this.Controls.Add(this.pnlSerialPort);
            this.Controls.Add(this.pnlPrinterBarcode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fUtama";
            this.Text = "Contoso Device Controller";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.fUtama_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.fUtama_FormClosed);
            this.Load += new System.EventHandler(this.fUtama_Load);
            this.Shown += new System.EventHandler(this.fUtama_Shown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.fUtama_KeyUp);
            this.pnlButton.ResumeLayout(false);
            this.pnlSerialPort.ResumeLayout(false);
            this.pnlSerialPort.PerformLayout();
            this.pnlPrinterBarcode.ResumeLayout(false);
            this.pnlPrinterBarcode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDarkness)).EndInit();
            this.cmsMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
