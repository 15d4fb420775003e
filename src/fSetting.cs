/*
 * Offers a small dialog with two switches that turn the printer barcode section and the serial
 * port section on or off. When the dialog is shown it reloads CConfig and copies both flags into
 * the check boxes, and Update writes them back, saves and closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QualaTec.Classes;

namespace QualaTec
{
    public class fSetting : Form
    {

        private IContainer components = null;
        private Button btnUpdate;
        private CheckBox cbSerialPort;
        private CheckBox cbPrinterBarcode;

        public fSetting()
        {
            this.InitializeComponent();
        }

        private void fSetting_Shown(object sender, EventArgs e)
        {
            CConfig.Load();

            //printer barcode
            cbPrinterBarcode.Checked = CConfig.PrinterBarcodeEnable;

            //serial port
            cbSerialPort.Checked = CConfig.COMPortEnable;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            //printer barcode
            CConfig.PrinterBarcodeEnable = cbPrinterBarcode.Checked;

            //serial port
            CConfig.COMPortEnable = cbSerialPort.Checked;

            // Saving before the close lets the caller reload CConfig and see the new switches once
            // ShowDialog returns.
            CConfig.Save();

            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fSetting));
            this.btnUpdate = new System.Windows.Forms.Button();
            this.cbSerialPort = new System.Windows.Forms.CheckBox();
            this.cbPrinterBarcode = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUpdate.Location = new System.Drawing.Point(12, 53);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(77, 26);
            this.btnUpdate.TabIndex = 8;
            this.btnUpdate.Text = "&Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // cbSerialPort
            // 
            this.cbSerialPort.AutoSize = true;
            this.cbSerialPort.Location = new System.Drawing.Point(12, 32);
            this.cbSerialPort.Name = "cbSerialPort";
            this.cbSerialPort.Size = new System.Drawing.Size(74, 17);
            this.cbSerialPort.TabIndex = 7;
            this.cbSerialPort.Text = "Serial Port";
            this.cbSerialPort.UseVisualStyleBackColor = true;
            // 
            // cbPrinterBarcode
            // 
            this.cbPrinterBarcode.AutoSize = true;
            this.cbPrinterBarcode.Location = new System.Drawing.Point(12, 12);
            this.cbPrinterBarcode.Name = "cbPrinterBarcode";
            this.cbPrinterBarcode.Size = new System.Drawing.Size(99, 17);
            this.cbPrinterBarcode.TabIndex = 6;
            this.cbPrinterBarcode.Text = "Printer Barcode";
            this.cbPrinterBarcode.UseVisualStyleBackColor = true;
            // 
            // fSetting
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(123, 91);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.cbSerialPort);
            this.Controls.Add(this.cbPrinterBarcode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Setting";
            this.Shown += new System.EventHandler(this.fSetting_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
