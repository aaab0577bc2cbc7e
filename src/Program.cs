/*
 * Starts the Windows Forms app, running a SOSI_Redigering form until that window closes.
 */
using System;
using System.Windows.Forms;

namespace SOSI_Redigering
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for clipboard and dialog COM calls.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SOSI_Redigering());
        }
    }
}
