/*
 * Starts the application through the Visual Basic application framework so that only one instance
 * runs. A later launch opens no new window; its command line is forwarded to the running instance,
 * whose main form is asked to load a file from it.
 */
using Microsoft.VisualBasic.ApplicationServices;
using System;
using System.Windows.Forms;

namespace BraleRa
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
            Application.SetCompatibleTextRenderingDefault(false);

            string[] args = Environment.GetCommandLineArgs();
            SingleInstanceController controller = new SingleInstanceController();
            controller.Run(args);
        }
    }

    public class SingleInstanceController : WindowsFormsApplicationBase
    {
        public SingleInstanceController()
        {
            IsSingleInstance = true;
            StartupNextInstance += this_StartupNextInstance;
        }

        private void this_StartupNextInstance(object sender, StartupNextInstanceEventArgs e)
        {
            // Main passes the full Environment.GetCommandLineArgs, whose first element is the
            // program path, so a file argument is at index 1.
            if (e.CommandLine.Count > 1)
            {
                Form1 form = MainForm as Form1;
                form.LoadFile(e.CommandLine[1]);
            }
        }

        protected override void OnCreateMainForm()
        {
            MainForm = new Form1();
        }
    }
}
