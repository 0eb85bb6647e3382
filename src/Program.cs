/*
 * Runs the WinForms message loop on the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace dePMD85
{
    static class Program
    {
        [STAThread]
        static void Main() {
            Application.Run(new MainForm());
        }
    }
}
