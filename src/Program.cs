/*
 * Entry point: enables visual styles, then runs MainForm's message loop on an STA thread.
 */
using System;
using System.Windows.Forms;

using Snopy.GUI;

namespace Snopy.GUI
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
