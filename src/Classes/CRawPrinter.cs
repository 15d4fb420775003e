using System;
using System.Runtime.InteropServices;
using System.Text;

namespace QualaTec.Classes
{
    /// <summary>
    /// Sends text unchanged to a printer through the Windows spooler, as one RAW document, the
    /// way a label printer takes its EPL2 commands.
    /// </summary>
    public static class CRawPrinter
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class DOCINFOA
        {
            public string pDocName;
            public string pOutputFile;
            public string pDataType;
        }

        [DllImport("winspool.drv", EntryPoint = "OpenPrinterA", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern bool OpenPrinter(string szPrinter, out IntPtr hPrinter, IntPtr pd);

        [DllImport("winspool.drv", EntryPoint = "StartDocPrinterA", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern int StartDocPrinter(IntPtr hPrinter, int level, [In] DOCINFOA di);

        [DllImport("winspool.drv", ExactSpelling = true, SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", ExactSpelling = true, SetLastError = true)]
        private static extern bool WritePrinter(IntPtr hPrinter, byte[] pBytes, int dwCount, out int dwWritten);

        [DllImport("winspool.drv", ExactSpelling = true, SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", ExactSpelling = true, SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", ExactSpelling = true, SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// False when the spooler refuses any step, for example a printer it doesn't know.
        /// </summary>
        public static bool Cetak(string xPrinter, string xData)
        {
            IntPtr xHandle;
            if (OpenPrinter(xPrinter, out xHandle, IntPtr.Zero) == false)
                return false;

            byte[] xBytes = Encoding.Default.GetBytes(xData);
            int xWritten;
            bool xOk = StartDocPrinter(xHandle, 1, new DOCINFOA() { pDocName = "Label", pDataType = "RAW" }) != 0;
            if (xOk)
            {
                xOk = StartPagePrinter(xHandle) && WritePrinter(xHandle, xBytes, xBytes.Length, out xWritten) && EndPagePrinter(xHandle);
                // The document is ended even after a failed page so the spooler drops it.
                xOk = EndDocPrinter(xHandle) && xOk;
            }

            ClosePrinter(xHandle);
            return xOk;
        }
    }
}
