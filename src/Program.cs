/*
 * Runs the application as one instance: a named mutex taken without waiting lets the first launch
 * run the main form, while any later launch only shows an error.
 */
using System;
using System.Windows.Forms;
using BrimerelFisher.Foundation.Auditing.CommonUtil;
using System.Security.Permissions;
using System.Threading;
using FileConverter.Resources;
using System.Windows;
using System.Security.Principal;

namespace FileConverter
{
    static class Program
    {
        [STAThread]
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        static void Main()
        {
            // Created unowned; ownership comes only from the WaitOne below.
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, "XConvert");

            // A zero timeout returns at once; false means another running instance holds the
            // mutex.
            if (mutex.WaitOne(0, false))
            {
                try
                {
                    System.Windows.Forms.Application.EnableVisualStyles();
                    System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                    CustomExceptionHandler objCustomExceptionHandler = new CustomExceptionHandler();
                    // Attached before Run so exceptions raised on the UI thread during the message
                    // loop reach this handler.
                    System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(objCustomExceptionHandler.OnThreadException);
                    System.Windows.Forms.Application.Run(new FileConverter());
                }
                finally
                {
                    // Runs after the main form closes and Run returns, freeing the name for a
                    // later launch.
                    mutex.ReleaseMutex();
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(
                    Convert.ToString(CommonResourceFile.MutexError, Thread.CurrentThread.CurrentCulture),
                    Convert.ToString(CommonResourceFile.CurrentApplicationName, Thread.CurrentThread.CurrentCulture),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand,
                    MessageBoxDefaultButton.Button1,
                    System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                System.Windows.Forms.Application.Exit();
            }
        }
    }
}
