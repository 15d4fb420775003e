using System.Globalization;
using System.Text;

using WebSocketSharp;
using WebSocketSharp.Server;

namespace QualaTec.Classes
{
    /// <summary>
    /// The service at /devctrl. Each text message gets one JSON reply: "weight" gives the scale's
    /// last reading, "print" followed by EPL2 lines prints them as one label on the barcode printer.
    /// </summary>
    public class CWssp : WebSocketBehavior
    {
        protected override void OnMessage(MessageEventArgs e)
        {
            string[] xBaris = e.Data.TrimEnd('\r', '\n').Replace("\r\n", "\n").Split('\n');

            switch (xBaris[0])
            {
                case "weight":
                    if (CConfig.COMPortEnable == false)
                    {
                        Send(Error("serial port is disabled"));
                        break;
                    }

                    Send(string.Format(CultureInfo.InvariantCulture, "{{\"weight\":{0},\"unit\":\"{1}\",\"dynamic\":{2}}}",
                        CMettlerToledo.Balance, CMettlerToledo.Unit, CMettlerToledo.IsDynamic ? "true" : "false"));
                    break;

                case "print":
                    if (CConfig.PrinterBarcodeEnable == false)
                    {
                        Send(Error("printer barcode is disabled"));
                        break;
                    }

                    // Darkness and direction from the configuration come before the label's lines.
                    StringBuilder xJob = new StringBuilder();
                    xJob.Append("D" + CConfig.Darkness + "\r\n");
                    xJob.Append("Z" + CConfig.ArahCetak + "\r\n");
                    for (int i = 1; i < xBaris.Length; i++)
                        xJob.Append(xBaris[i] + "\r\n");

                    Send(CRawPrinter.Cetak(CConfig.PrinterBarcode, xJob.ToString()) ? "{\"print\":true}" : Error("the spooler refused the job"));
                    break;

                default:
                    Send(Error("unknown request"));
                    break;
            }
        }

        private static string Error(string xReason)
        {
            return "{\"error\":\"" + xReason + "\"}";
        }
    }
}
