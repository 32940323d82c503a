/*
 * Entry point: runs the main form's message loop until that form closes.
 */
using System;
using System.Windows.Forms;

namespace GtoMove
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
