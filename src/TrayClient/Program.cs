using System;
using System.Windows.Forms;

namespace PortablePersonality.Client.TrayClient
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, or it throws InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            // The message loop runs until MainGui closes.
            Application.Run(new MainGui());
        }
    }
}
