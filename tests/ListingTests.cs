/*
 * Checks how the main window lists the source folder and builds jobs. The file list view has four
 * columns: name, type, size and date. The source type combo decides which entries and destination
 * types appear. The tests also cover sorting, the selection buttons, queuing into lstBoxJobs
 * alongside the FConvertRecord array, removal, and the destination folder history. Column reads
 * one sub-item from every row, Rows reads the job list, Queued reads the non-null records, and
 * SelectFiles selects exactly the named rows. Browse clicks a Browse handler and sets the path on
 * the form's FolderBrowserDialog from the dialog callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrimerelFisher.Foundation.FConvert;
using Xunit;

namespace FileConverter.Tests
{
    /// <summary>Jobs 2 to 6: listing, source type, sorting and selecting, queuing, destination.</summary>
    public class ListingTests : AppTest
    {
        private static string[] Column(FileConverter form, int column)
        {
            return Get<ListView>(form, "LstSourceFolderFiles").Items.Cast<ListViewItem>().Select(item => item.SubItems[column].Text).ToArray();
        }

        private static string[] Rows(FileConverter form)
        {
            return Get<ListBox>(form, "lstBoxJobs").Items.Cast<object>().Select(row => row.ToString()).ToArray();
        }

        private static string[] Queued(FileConverter form)
        {
            return Get<FConvertRecord[]>(form, "FConvertRecordArray").Where(record => record != null).Select(record => record.RecordSourceName).ToArray();
        }

        private static void SelectFiles(FileConverter form, params string[] names)
        {
            foreach (ListViewItem item in Get<ListView>(form, "LstSourceFolderFiles").Items)
            {
                // The assignment is made for every row, so rows that are not named are deselected
                // and earlier selections do not carry over.
                item.Selected = names.Contains(item.Text);
            }
        }

        /// <summary>Clicks a Browse button and picks the folder in the folder dialog that it opens.</summary>
        private static List<string> Browse(FileConverter form, string handler, string folder)
        {
            return WithDialogs(() => Click(form, handler), dialog =>
            {
                // The path is set on the form's own dialog component, the one the handler reads
                // once the dialog is answered.
                Get<FolderBrowserDialog>(form, "folderBrowserDialog1").SelectedPath = folder;
                return false;
            });
        }

        private static void ChooseSourceType(FileConverter form, int index)
        {
            Get<ComboBox>(form, "cmbCBSourceType").SelectedIndex = index;
            Click(form, "cmbCBSourceType_SelectionChangeCommitted");
        }

        [Fact]
        public void BrowseListsTheChosenFolderWithTypeSizeAndDate()
        {
            string other = Directory.CreateDirectory(Path.Combine(Root, "other")).FullName;
            // 2049 bytes is one byte over 2 KB, so the size column reads 3 KB. The file y.cdf is
            // not listed under the default source type.
            string file = WriteFile(other, "x.raw", 2049);
            WriteFile(other, "y.cdf", 1);
            FileConverter form = OpenMainWindow();

            Browse(form, "btnBrowseSource_Click", other);

            Assert.Equal(other, Get<ComboBox>(form, "cmbCBSourceFolder").Text);
            Assert.Equal(new[] { "x.raw" }, Column(form, 0));
            Assert.Equal(new[] { "RAW File" }, Column(form, 1));
            Assert.Equal(new[] { "3 KB" }, Column(form, 2));
            // The date column shows Convert.ToString of the last write time, which uses the
            // current culture's format.
            Assert.Equal(new[] { Convert.ToString(File.GetLastWriteTime(file)) }, Column(form, 3));
        }

        [Fact]
        public void TheHistoryComboReloadsTheList()
        {
            string other = Directory.CreateDirectory(Path.Combine(Root, "other")).FullName;
            WriteFile(other, "x.raw", 1);
            WriteFile(Source, "a.raw", 1);
            FileConverter form = OpenMainWindow();
            // Adding to the combo's items does not reload the list; the list changes only after
            // the commit handler below.
            Get<ComboBox>(form, "cmbCBSourceFolder").Items.Add(other);
            Assert.Equal(new[] { "a.raw" }, Column(form, 0));

            Get<ComboBox>(form, "cmbCBSourceFolder").SelectedItem = other;
            Click(form, "cmbCBSourceFolder_SelectionChangeCommitted");

            Assert.Equal(new[] { "x.raw" }, Column(form, 0));
        }

        [Fact]
        public void SizesRoundUpToWholeKilobytes()
        {
            WriteFile(Source, "empty.raw", 0);
            WriteFile(Source, "one.raw", 1);
            WriteFile(Source, "exact.raw", 2048);
            WriteFile(Source, "over.raw", 2049);

            FileConverter form = OpenMainWindow();

            // Rows come in name order: empty, exact, one, over. Their sizes are 0 bytes as 0 KB,
            // 2048 as exactly 2 KB, 1 byte rounded up to 1 KB, and 2049 rounded up to 3 KB.
            Assert.Equal(new[] { "0 KB", "2 KB", "1 KB", "3 KB" }, Column(form, 2));
        }

        [Fact]
        public void FolderSourcesListFoldersNamedByTheExtensionWithTheirFilesSize()
        {
            // A folder whose name carries the .d extension is listed as one entry. Its two files
            // total 2500 bytes, which rounds up to 3 KB. The notes folder has no extension and is
            // not listed.
            string run = Directory.CreateDirectory(Path.Combine(Source, "run.d")).FullName;
            WriteFile(run, "part1", 1000);
            WriteFile(run, "part2", 1500);
            Directory.CreateDirectory(Path.Combine(Source, "notes"));
            FileConverter form = OpenMainWindow();

            // Index 2 of the source types is the folder type.
            ChooseSourceType(form, 2);

            Assert.Equal(new[] { "run.d" }, Column(form, 0));
            Assert.Equal(new[] { "FT ICR Next Gen Folder" }, Column(form, 1));
            Assert.Equal(new[] { "3 KB" }, Column(form, 2));
        }

        [Fact]
        public void AnUnreadableFolderGivesAccessDenied()
        {
            FileConverter form = OpenMainWindow();

            var messages = Browse(form, "btnBrowseSource_Click", "/proc/1/map_files");

            // The expected message puts the path with "is not accessible." on the first line and
            // the access error on the next.
            Assert.Contains("/proc/1/map_files is not accessible." + Environment.NewLine + "Access is denied.", messages);
        }

        [Fact]
        public void ChangingTheSourceTypeRebuildsDestinationTypesAndReloadsTheList()
        {
            WriteFile(Source, "a.raw", 1);
            WriteFile(Source, "b.cdf", 1);
            FileConverter form = OpenMainWindow();

            // Source type 1 takes .cdf files. The list switches to b.cdf, and the raw type is the
            // only destination type left.
            ChooseSourceType(form, 1);

            ComboBox destinationTypes = Get<ComboBox>(form, "cmbDestType");
            Assert.Equal(new[] { "Xcalibur Raw File *.raw" }, destinationTypes.Items.Cast<object>().Select(destinationTypes.GetItemText));
            Assert.Equal(new[] { "b.cdf" }, Column(form, 0));
        }

        [Fact]
        public void AColumnHeaderClickSortsAndTheNextReversesTheOrder()
        {
            WriteFile(Source, "a.raw", 3000);
            WriteFile(Source, "b.raw", 900);
            WriteFile(Source, "c.raw", 10000);
            FileConverter form = OpenMainWindow();

            // Column 2 is the size. 900, 3000 and 10000 bytes become 1, 3 and 10 KB, so the
            // ascending order is b, a, c, compared as numbers; compared as text, "10 KB" would
            // come before "3 KB". A second click on the same column reverses the order.
            Call(form, "LstSourceFolderFiles_ColumnClick", form, new ColumnClickEventArgs(2));
            Assert.Equal(new[] { "b.raw", "a.raw", "c.raw" }, Column(form, 0));

            Call(form, "LstSourceFolderFiles_ColumnClick", form, new ColumnClickEventArgs(2));
            Assert.Equal(new[] { "c.raw", "a.raw", "b.raw" }, Column(form, 0));
        }

        [Fact]
        public void SelectAllAndClearSelectionSetTheSelectionAndButtons()
        {
            WriteFile(Source, "a.raw", 1);
            WriteFile(Source, "b.raw", 1);
            FileConverter form = OpenMainWindow();
            ListView files = Get<ListView>(form, "LstSourceFolderFiles");

            Click(form, "btnSelectAll_Click");
            Assert.Equal(2, files.SelectedItems.Count);
            // Add Jobs and Clear Selection are both enabled when something is selected and both
            // disabled when nothing is.
            Assert.True(Get<Button>(form, "btnAddJobs").Enabled && Get<Button>(form, "btnClearSelection").Enabled);

            Click(form, "btnClearSelection_Click");
            Assert.Equal(0, files.SelectedItems.Count);
            Assert.False(Get<Button>(form, "btnAddJobs").Enabled || Get<Button>(form, "btnClearSelection").Enabled);
        }

        [Fact]
        public void AddAndDoubleClickQueueAJobForEachSelectedFile()
        {
            WriteFile(Source, "a.raw", 1);
            WriteFile(Source, "b.raw", 1);
            FileConverter form = OpenMainWindow();

            SelectFiles(form, "a.raw");
            Click(form, "btnAddJobs_Click");
            SelectFiles(form, "b.raw");
            // A double-click queues the selected file just as the Add button does.
            Call(form, "LstSourceFolderFiles_MouseDoubleClick", form, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));

            // Each row shows the source path, an arrow with three spaces on each side, and the
            // destination path with .cdf in place of .raw.
            Assert.Equal(new[]
            {
                Source + @"\a.raw   -->   " + Destination + @"\a.cdf",
                Source + @"\b.raw   -->   " + Destination + @"\b.cdf"
            }, Rows(form));
            FConvertRecord record = Get<FConvertRecord[]>(form, "FConvertRecordArray").Last();
            Assert.Equal("b.cdf", record.RecordDestinationName);
            // The record's destination format is ANDI_MS, which matches the default .cdf
            // destination type.
            Assert.Equal(ConvertFileFormat.ANDI_MS, record.RecordDestinationFormat);
            Assert.True(Get<Button>(form, "btnConvert").Enabled);
        }

        [Fact]
        public void ADestinationThatIsNoWritableFolderQueuesNothing()
        {
            WriteFile(Source, "a.raw", 1);
            FileConverter form = OpenMainWindow();
            ComboBox destinations = Get<ComboBox>(form, "cmbDestFolder");
            // The selected destination is a path under Root that is never created.
            destinations.SelectedIndex = destinations.Items.Add(Path.Combine(Root, "missing"));
            SelectFiles(form, "a.raw");

            var messages = WithDialogs(() => Click(form, "btnAddJobs_Click"));

            // Only one message is shown, and no record is added.
            Assert.Equal(new[] { "The destination folder does not exist or cannot be written to." }, messages);
            Assert.Empty(Queued(form));
        }

        [Fact]
        public void RemoveDropsTheSelectedRowsAndTheirRecordsAfterEarlierRemovals()
        {
            foreach (string name in new[] { "a.raw", "b.raw", "c.raw", "d.raw" })
            {
                WriteFile(Source, name, 1);
            }
            FileConverter form = OpenMainWindow();
            Click(form, "btnSelectAll_Click");
            Click(form, "btnAddJobs_Click");
            ListBox jobs = Get<ListBox>(form, "lstBoxJobs");

            // Once b.raw is removed, index 1 holds c.raw. The second removal must therefore map
            // rows to records after the earlier shift, leaving a.raw and d.raw.
            jobs.SetSelected(1, true);
            Click(form, "btnRemove_Click");
            jobs.SetSelected(1, true);
            Click(form, "btnRemove_Click");

            Assert.Equal(new[] { "a.raw", "d.raw" }, Queued(form));
            // Each row's source path is taken up to its first space, and its backslashes are
            // turned into slashes before Path.GetFileName is applied.
            Assert.Equal(new[] { "a.raw", "d.raw" }, Rows(form).Select(row => Path.GetFileName(row.Substring(0, row.IndexOf(' ')).Replace('\\', '/'))));
        }

        [Fact]
        public void DestinationBrowseAddsTheFolderToAHistoryOfAtMost25()
        {
            FileConverter form = OpenMainWindow();
            ComboBox destinations = Get<ComboBox>(form, "cmbDestFolder");
            // The 24 folders added here join the starting destination, which brings the history to
            // 25. Adding the chosen folder must therefore push one entry out.
            for (int i = 1; i < 25; i++)
            {
                destinations.Items.Add(Path.Combine(Root, "d" + i));
            }
            string chosen = Directory.CreateDirectory(Path.Combine(Root, "chosen")).FullName;

            Browse(form, "btnDestBrowseFolder_Click", chosen);

            Assert.Equal(25, destinations.Items.Count);
            // The entry that drops out is Destination, which was in the list before the 24
            // additions. The new folder becomes the selected item.
            Assert.DoesNotContain(Destination, destinations.Items.Cast<string>());
            Assert.Equal(chosen, destinations.SelectedItem);
        }
    }
}
