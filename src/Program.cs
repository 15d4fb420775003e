using System;
using System.Windows.Forms;

namespace QualaTec
{
    /// <summary>
    /// Entry point. Windows Forms needs STAThread.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs until fUtama really closes, which only the Exit menu allows.
            Application.Run(new fUtama());
        }
    }
}
