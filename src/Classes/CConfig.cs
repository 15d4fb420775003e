/*
 * Keeps the program's settings in static fields that other classes read directly. Load fills every
 * field from the appSettings of the assembly's own configuration file, and Save writes every field
 * back. Load must run before any field is read. Each key must already exist in the file, because
 * both methods go through the collection's indexer without checking for a missing entry.
 */
using System.Configuration;

namespace QualaTec.Classes
{
    /// <summary>
    /// The program's settings, one appSettings key per field in the exe's own .config file.
    /// </summary>
    public static class CConfig
    {
        public static int wsport;

        public static bool PrinterBarcodeEnable;
        public static string PrinterBarcode;
        public static string ArahCetak;
        public static int Darkness;

        public static bool COMPortEnable;
        public static string COMPort;
        public static int Baudrate;

        // The exe's path, not the entry assembly's, so a host that loads this assembly uses the same file.
        private static Configuration Buka()
        {
            return ConfigurationManager.OpenExeConfiguration(typeof(CConfig).Assembly.Location);
        }

        public static void Load()
        {
            KeyValueConfigurationCollection xSet = Buka().AppSettings.Settings;

            // A missing key makes .Value throw a NullReferenceException, and a malformed number
            // makes int.Parse throw. In either case, any fields assigned before the failure keep
            // their new values.
            wsport = int.Parse(xSet["wsport"].Value);

            // bool.Parse ignores case, so it reads back the "True" or "False" that Save writes
            // through ToString.
            PrinterBarcodeEnable = bool.Parse(xSet["PrinterBarcodeEnable"].Value);
            PrinterBarcode = xSet["PrinterBarcode"].Value;
            ArahCetak = xSet["ArahCetak"].Value;
            Darkness = int.Parse(xSet["Darkness"].Value);

            COMPortEnable = bool.Parse(xSet["COMPortEnable"].Value);
            COMPort = xSet["COMPort"].Value;
            Baudrate = int.Parse(xSet["Baudrate"].Value);
        }

        public static void Save()
        {
            Configuration xConfig = Buka();
            KeyValueConfigurationCollection xSet = xConfig.AppSettings.Settings;

            xSet["wsport"].Value = wsport.ToString();

            xSet["PrinterBarcodeEnable"].Value = PrinterBarcodeEnable.ToString();
            xSet["PrinterBarcode"].Value = PrinterBarcode;
            xSet["ArahCetak"].Value = ArahCetak;
            xSet["Darkness"].Value = Darkness.ToString();

            xSet["COMPortEnable"].Value = COMPortEnable.ToString();
            xSet["COMPort"].Value = COMPort;
            xSet["Baudrate"].Value = Baudrate.ToString();

            // Modified mode writes only the settings that changed back to disk. The static fields
            // stay as they are and are not read again.
            xConfig.Save(ConfigurationSaveMode.Modified);
        }
    }
}
