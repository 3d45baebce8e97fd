/*
 * Drives the main window through the study dialog and conversion, then checks what lands in the
 * audit folder. That folder holds studies.txt, the list of stored studies, and history.log,
 * filetracking.log and events.log, which hold tab-separated records. The constructor creates the
 * folder under Root and points the AuditFolder user value at it, so each test reads and writes
 * there. OpenWithStudy answers the study dialog that opening the main window brings up. Later
 * defers a handler click so that the same callback can answer any dialog the click opens. The last
 * test points AuditFolder at a folder that is never created.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrimerelFisher.Foundation.FConvert;
using FileConverter.Classes;
using Xunit;

namespace FileConverter.Tests
{
    /// <summary>Jobs 8 and 9: the audit trail and the study asked for at start.</summary>
    public class AuditTests : AppTest
    {
        private readonly string audit;

        public AuditTests()
        {
            // CreateDirectory also succeeds when the folder already exists, and FullName gives the
            // absolute path that the log assertions build their expected text from.
            audit = Directory.CreateDirectory(Path.Combine(Root, "audit")).FullName;
            // The value is in place before any test calls OpenMainWindow. The last test overrides
            // it the same way before opening the window, so the window must read it at start.
            SetUserValue(null, "AuditFolder", audit);
        }

        private string[] AuditLines(string file)
        {
            string path = Path.Combine(audit, file);
            // A log that was never written counts as having no lines, so Assert.Single and
            // Assert.Empty need no separate existence check.
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        private static ListBox Studies(Form dialog)
        {
            return Get<ListBox>(dialog, "lstDataSet");
        }

        /// <summary>Runs a click of the dialog after the timer's tick, so that a dialog it opens is answered too.</summary>
        private static void Later(Form dialog, string handler)
        {
            // BeginInvoke queues the click on the dialog's message loop instead of running it
            // inside the callback, so the callback returns first and can be called again for
            // whatever the click shows.
            dialog.BeginInvoke(new Action(() => Click(dialog, handler)));
        }

        /// <summary>Opens the main window; the study dialog answers with OK on the named study.</summary>
        private FileConverter OpenWithStudy(string study)
        {
            FileConverter form = null;
            WithDialogs(() => form = OpenMainWindow(), dialog =>
            {
                Studies(dialog).SelectedItem = study;
                // The selection handler is run as a user's click would run it, and only then is OK
                // pressed.
                Click(dialog, "lstDataSet_SelectedIndexChanged");
                Click(dialog, "btnOk_Click");
                return true;
            });
            return form;
        }

        [Fact]
        public void TheStudyDialogListsStoredStudiesWithTheLastChosenFirstAndTakesTheOneMovedTo()
        {
            // The store lists Alpha, then Beta. With Beta saved as the last chosen study, the
            // dialog is expected to list Beta first and preselect it.
            File.WriteAllLines(Path.Combine(audit, "studies.txt"), new[] { "Alpha", "Beta" });
            SetUserValue("AppSettings", "DataSetName", "Beta");
            string[] listed = null;
            object selected = null;
            FileConverter form = null;

            WithDialogs(() => form = OpenMainWindow(), dialog =>
            {
                listed = Studies(dialog).Items.Cast<string>().ToArray();
                selected = Studies(dialog).SelectedItem;
                // The arrow key moves the selection without a click.
                Studies(dialog).SelectedIndex = 1;
                Click(dialog, "btnOk_Click");
                return true;
            });

            Assert.Equal(new[] { "Beta", "Alpha" }, listed);
            Assert.Equal("Beta", selected);
            // Both the window title and the saved DataSetName follow the study that was moved to,
            // not the one that was preselected.
            Assert.Equal("File Converter - Study: Alpha", form.Text);
            Assert.Equal("Alpha", GetUserValue("AppSettings", "DataSetName"));
        }

        [Fact]
        public void NewWarnsOfABlankNameRefusesAListedOneAndStoresANewOne()
        {
            File.WriteAllLines(Path.Combine(audit, "studies.txt"), new[] { "Alpha" });
            // The three answers are used in turn: a blank name, a name that differs from the
            // stored Alpha only by case, and a new name. The counter asked records how many have
            // been used.
            string[] names = { " ", "alpha", "Gamma" };
            int asked = 0;
            object selected = null;

            var messages = WithDialogs(() => OpenMainWindow(), dialog =>
            {
                if (dialog is FormNewComment)
                {
                    Get<TextBox>(dialog, "txtNewComment").Text = names[asked++];
                    Later(dialog, "btnOk_Click");
                }
                else if (dialog is FormDataSetListDialog && !Application.OpenForms.Cast<Form>().Any(f => f.Modal && f != dialog))
                {
                    // New keeps being pressed until all three names are used; after that the
                    // selection is read and OK is confirmed.
                    if (asked < names.Length)
                    {
                        Later(dialog, "btnNew_Click");
                    }
                    else
                    {
                        selected = Studies(dialog).SelectedItem;
                        Click(dialog, "btnOk_Click");
                    }
                }
                return true;
            });

            // Only messages ending in a period are compared. The lower-case alpha draws the
            // duplicate message, so the name check ignores case.
            Assert.Equal(new[] { "Enter a study name.", "A study with this name already exists." }, messages.Where(m => m.EndsWith(".")));
            Assert.Equal("Gamma", selected);
            // Only Gamma is appended; the refused names leave the stored list unchanged.
            Assert.Equal(new[] { "Alpha", "Gamma" }, File.ReadAllLines(Path.Combine(audit, "studies.txt")));
        }

        [Fact]
        public void OkWithNothingSelectedIsRefusedAndExitClosesTheProgram()
        {
            File.WriteAllLines(Path.Combine(audit, "studies.txt"), new[] { "Alpha" });
            FileConverter form = null;
            bool refused = false;

            var messages = WithDialogs(() => form = OpenMainWindow(), dialog =>
            {
                if (dialog is FormDataSetListDialog)
                {
                    // On the first pass OK is clicked with nothing selected and refused is set.
                    // The next time the dialog comes up, Exit is clicked instead.
                    Later(dialog, refused ? "btnExit_Click" : "btnOk_Click");
                    refused = true;
                }
                return dialog is FormDataSetListDialog;
            });

            Assert.Contains("Select a study from the list.", messages);
            // Exit in the study dialog disposes the main window, not just the dialog.
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ConvertingRecordsChangedSettingsAndTheFileAndCloseRecordsTheStop()
        {
            File.WriteAllLines(Path.Combine(audit, "studies.txt"), new[] { "Beta" });
            File.WriteAllText(Path.Combine(Source, "a.raw"), "a");
            string other = Directory.CreateDirectory(Path.Combine(Root, "other")).FullName;
            File.WriteAllText(Path.Combine(other, "b.raw"), "b");
            FileConverter form = OpenWithStudy("Beta");
            ComboBox folders = Get<ComboBox>(form, "cmbCBSourceFolder");
            // Switching the source folder through the combo's commit handler produces the single
            // history.log record, which carries the old and the new folder.
            folders.SelectedIndex = folders.Items.Add(other);
            Click(form, "cmbCBSourceFolder_SelectionChangeCommitted");
            Click(form, "btnSelectAll_Click");
            Click(form, "btnAddJobs_Click");

            // Every dialog shown during conversion is answered with true.
            WithDialogs(() => Click(form, "btnConvert_Click"), dialog => true);
            Click(form, "btnClose_Click");

            // Assert.Single returns the only line, so each log must hold exactly one record.
            string history = Assert.Single(AuditLines("history.log"));
            Assert.Contains("ItemChanged=Source data folder\tOldValue=" + Source + "\tNewValue=" + other + "\t", history);
            string tracking = Assert.Single(AuditLines("filetracking.log"));
            Assert.Contains("DataSetName=Beta", tracking);
            Assert.Contains("FileName=b.cdf", tracking);
            Assert.Contains("FileStatus=CONVERSION_SUCCESS", tracking);
            // Each events.log line is reduced to its Event= field. The close adds the stop event
            // after the conversion event, in that order.
            Assert.Equal(new[] { "Event=File Converter created File", "Event=Application stopped" },
                AuditLines("events.log").Select(line => line.Split('\t').First(field => field.StartsWith("Event="))));
        }

        [Fact]
        public void OnlyRecordsWithoutAnErrorOrWithAColonInItAreLogged()
        {
            File.WriteAllLines(Path.Combine(audit, "studies.txt"), new[] { "Beta" });
            FileConverter form = OpenWithStudy("Beta");
            // The failed record's error has no colon and is expected to be skipped. The named
            // record's error contains a colon, and the logged FileName is z.cdf from that text
            // rather than its own y.cdf.
            var failed = new FConvertRecord { RecordDestinationPath = Destination, RecordDestinationName = "x.cdf", RecordError = "Conversion failed - Source not found" };
            var named = new FConvertRecord { RecordDestinationPath = Destination, RecordDestinationName = "y.cdf", RecordError = @"Written: C:\Out\z.cdf" };

            // A null entry is passed as well, and the call still writes exactly one tracking line
            // and one event line.
            Auditing.LogToCFRDatabase(new[] { null, failed, named });

            Assert.Contains("FileName=z.cdf", Assert.Single(AuditLines("filetracking.log")));
            Assert.Single(AuditLines("events.log"));
        }

        [Fact]
        public void WithoutTheStoreNoStudyIsAskedAndNothingIsWritten()
        {
            // This replaces the folder the constructor set with a path under Root that is never
            // created.
            SetUserValue(null, "AuditFolder", Path.Combine(Root, "missing"));
            File.WriteAllText(Path.Combine(Source, "a.raw"), "a");
            FileConverter form = null;

            var dialogs = WithDialogs(() => form = OpenMainWindow());
            Click(form, "btnSelectAll_Click");
            Click(form, "btnAddJobs_Click");
            WithDialogs(() => Click(form, "btnConvert_Click"), dialog => true);
            Click(form, "btnClose_Click");

            // No dialog appears at start, and the real audit folder stays empty through convert
            // and close.
            Assert.Empty(dialogs);
            Assert.Empty(Directory.GetFiles(audit));
        }
    }
}
