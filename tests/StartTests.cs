/*
 * Runs the application's real entry point inside the test process, then checks the main window it
 * shows and how an exception left unhandled on the UI thread is reported. RunMain starts a
 * WinForms timer before it invokes Program.Main through reflection, so the ticks run on the
 * message loop that Main starts. Each tick hands the visible main window to a callback and closes
 * the window once the callback returns true, which ends Main. RunMain returns the dialog messages
 * collected by WithDialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FileConverter.Tests
{
    /// <summary>Job 1, start, and job 15, unhandled exceptions: through Program.Main.</summary>
    public class StartTests : AppTest
    {
        /// <summary>Runs Program.Main; inspect is called on each tick with the shown main window until it returns true, then the window is closed.</summary>
        private static List<string> RunMain(Func<FileConverter, bool> inspect)
        {
            // The timer polls every 200 ms. Its ticks can only fire once Main is pumping messages.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                FileConverter main = Application.OpenForms.OfType<FileConverter>().FirstOrDefault(f => f.Visible);
                // Ticks are skipped while any modal form is open, such as a message box, so
                // inspection and closing wait until that form is dismissed.
                if (main != null && !Application.OpenForms.Cast<Form>().Any(f => f.Modal) && inspect(main))
                {
                    timer.Stop();
                    // Closing the main window ends Main, so the reflective call returns.
                    main.Close();
                }
            };
            timer.Start();
            // Main is static and non-public, so it is found with those binding flags and invoked
            // with no target and no arguments.
            MethodInfo entry = typeof(FileConverter).Assembly.GetType("FileConverter.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            return WithDialogs(() => entry.Invoke(null, null));
        }

        private static string[] Texts(ComboBox combo)
        {
            // GetItemText returns the text the combo box displays for each item.
            return combo.Items.Cast<object>().Select(combo.GetItemText).ToArray();
        }

        [Fact]
        public void MainShowsTheWindowWithSourceTypesFilesAndDestinationTypes()
        {
            // The .cdf file must not appear in the file list.
            WriteFile(Source, "a.raw", 10);
            WriteFile(Source, "b.cdf", 10);
            // The saved histories supply the source and destination folders the window is expected
            // to show.
            SaveHistory("SPath", Source);
            SaveHistory("DPath", Destination);
            string title = null, sourceFolder = null, destinationFolder = null;
            string[] sourceTypes = null, destinationTypes = null, files = null;

            RunMain(main =>
            {
                title = main.Text;
                sourceTypes = Texts(Get<ComboBox>(main, "cmbCBSourceType"));
                destinationTypes = Texts(Get<ComboBox>(main, "cmbDestType"));
                sourceFolder = Get<ComboBox>(main, "cmbCBSourceFolder").Text;
                destinationFolder = Get<ComboBox>(main, "cmbDestFolder").Text;
                // Each row becomes its first three column texts joined by "|", for example
                // "a.raw|RAW File|1 KB".
                files = Get<ListView>(main, "LstSourceFolderFiles").Items.Cast<ListViewItem>()
                    .Select(item => string.Join("|", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(3).Select(s => s.Text))).ToArray();
                return true;
            });

            Assert.Equal("File Converter", title);
            Assert.Equal(new[] { "Xcalibur Raw File *.raw", "ANDI MS File *.cdf", "FT ICR Next Gen Folder *.d" }, sourceTypes);
            Assert.Equal(Source, sourceFolder);
            Assert.Equal(new[] { "a.raw|RAW File|1 KB" }, files);
            Assert.Equal(new[] { "ANDI MS File *.cdf", "BACs File *.bac" }, destinationTypes);
            Assert.Equal(Destination, destinationFolder);
        }

        [Fact]
        public void AnExceptionLeftUnhandledOnTheUiThreadIsShown()
        {
            bool thrown = false;

            List<string> messages = RunMain(main =>
            {
                // The flag raises the exception only on the first tick. Returning false there
                // keeps the window open, so a later tick closes it.
                if (!thrown)
                {
                    thrown = true;
                    // What WinForms does with an exception that a UI-thread handler leaves unhandled.
                    Application.OnThreadException(new InvalidOperationException("left unhandled"));
                    return false;
                }
                return true;
            });

            // The exception's message must be among the messages captured from dialogs.
            Assert.Contains("left unhandled", messages);
        }
    }
}
