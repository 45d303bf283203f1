/*
 * Starts the Windows Forms application: it turns on visual styles and text rendering defaults,
 * then runs the main form until it closes.
 */
using System;
using System.Windows.Forms;

namespace PI4_transmit
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form_PI4_main());
        }
    }
}

namespace PI4_transmit
{
    public delegate void AbortThreadEventHandler(object sender, EventArgs e);
}
