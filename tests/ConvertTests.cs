/*
 * Queues files from the source folder into the main window's job list and runs conversion. The
 * tests check the written files, the status list, the job list and the record array that the form
 * keeps. QueueAll writes each named file with known content, opens the window, selects every
 * listed file and adds them all as jobs. Items flattens a list box into strings. Separator matches
 * the line of 250 dashes that the status list places after each file's entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BrimerelFisher.Foundation.FConvert;
using Xunit;

namespace FileConverter.Tests
{
    /// <summary>Job 7: converting the queued jobs through the status dialog.</summary>
    public class ConvertTests : AppTest
    {
        private static readonly string Separator = new string('-', 250);

        private FileConverter QueueAll(params string[] names)
        {
            foreach (string name in names)
            {
                File.WriteAllText(Path.Combine(Source, name), "data of " + name);
            }
            FileConverter form = OpenMainWindow();
            Click(form, "btnSelectAll_Click");
            Click(form, "btnAddJobs_Click");
            return form;
        }

        private static string[] Items(FileConverter form, string listBox)
        {
            return Get<ListBox>(form, listBox).Items.Cast<object>().Select(item => item.ToString()).ToArray();
        }

        [Fact]
        public void ConvertWritesEachFileAndReportsSuccessesAndErrors()
        {
            FileConverter form = QueueAll("a.raw", "b.raw");
            // b.raw is deleted after it was queued. Its job remains, but conversion finds no
            // source and reports a failure.
            File.Delete(Path.Combine(Source, "b.raw"));
            var labels = new HashSet<string>();

            WithDialogs(() => Click(form, "btnConvert_Click"), dialog =>
            {
                labels.Add(Get<Label>(dialog, "lblStatusFrom").Text);
                return true;
            });

            // The .cdf output is expected to hold exactly the text of its source file.
            Assert.Equal("data of a.raw", File.ReadAllText(Path.Combine(Destination, "a.cdf")));
            Assert.False(File.Exists(Path.Combine(Destination, "b.cdf")));
            Assert.Contains("Converting " + Source + @"\a.raw File ", labels);
            // A success takes two rows, the message and the separator. A failure takes three rows:
            // the message, the error text and the separator. The paths are surrounded by double
            // spaces.
            Assert.Equal(new[]
            {
                "Converted  " + Source + @"\a.raw  to  " + Destination + @"\a.cdf", Separator,
                "Failed to convert  " + Source + @"\b.raw  to  " + Destination + @"\b.cdf", "Conversion failed - Source not found", Separator
            }, Items(form, "lstBoxStatus"));
            // Processed jobs leave the queue, and the status tab is brought to the front.
            Assert.Empty(Items(form, "lstBoxJobs"));
            Assert.Same(Get<TabControl>(form, "tabCtrlConvert").SelectedTab, Get<TabPage>(form, "tabPageStatus"));
        }

        [Fact]
        public void CancelDuringAFileLetsItFinishAndLeavesTheRestQueued()
        {
            // 256 << 20 is 268,435,456 bytes. That makes a.raw large enough to still be converting
            // when Cancel is pressed. QueueAll then adds two small files after it.
            WriteFile(Source, "a.raw", 256 << 20);
            FileConverter form = QueueAll("b.raw", "c.raw");
            string converting = Path.Combine(Destination, "a.cdf");

            WithDialogs(() => Click(form, "btnConvert_Click"), dialog =>
            {
                // The callback acts only while the cancel button is enabled, and it waits until
                // a.cdf exists so that Cancel lands during that file.
                if (Get<Button>(dialog, "btnConversionCancel").Enabled)
                {
                    SpinWait.SpinUntil(() => File.Exists(converting));
                    Click(dialog, "btnCancel_Click");
                }
                return true;
            });

            // The file already under way completes at full length and is reported as converted,
            // while c.raw is never written.
            Assert.Equal(256 << 20, new FileInfo(converting).Length);
            Assert.StartsWith("Converted  " + Source + @"\a.raw", Items(form, "lstBoxStatus")[0]);
            Assert.False(File.Exists(Path.Combine(Destination, "c.cdf")));
            // Substring takes the five-character file name that follows the source folder and its
            // separator in each row.
            Assert.Equal(new[] { "b.raw", "c.raw" }, Items(form, "lstBoxJobs").Select(row => row.Substring(Source.Length + 1, 5)));
            // The two jobs still queued keep their two non-null records.
            Assert.Equal(2, Get<FConvertRecord[]>(form, "FConvertRecordArray").Count(record => record != null));
        }

        [Fact]
        public void CtrlCCopiesTheStatusAndClearStatusEmptiesIt()
        {
            FileConverter form = QueueAll("a.raw");
            WithDialogs(() => Click(form, "btnConvert_Click"), dialog => true);

            // KeyUp with Ctrl+C copies every status row, each followed by a newline.
            Call(form, "lstBoxStatus_KeyUp", form, new KeyEventArgs(Keys.Control | Keys.C));
            Assert.Equal(string.Concat(Items(form, "lstBoxStatus").Select(row => row + Environment.NewLine)), Clipboard.GetText());

            Click(form, "btnClearStatus_Click");
            Assert.Empty(Items(form, "lstBoxStatus"));
            // Clear Status also disables its own button.
            Assert.False(Get<Button>(form, "btnClearStatus").Enabled);
        }

        [Fact]
        public void PostConversionKeepsOnlyUnprocessedRecordsInStepWithTheRows()
        {
            FileConverter form = QueueAll("a.raw", "b.raw", "c.raw");
            FConvertRecord[] records = Get<FConvertRecord[]>(form, "FConvertRecordArray");
            // With three files queued, indices 1 to 3 are used. Marking 1 as succeeded and 3 as
            // failed should leave only index 2.
            records[1].RecordStatus = ConversionStatus.CONVERSION_SUCCESS;
            records[3].RecordStatus = ConversionStatus.CONVERSION_FAILED;

            Call(form, "PostConversion");

            // The compacted array keeps a null first slot followed by b.raw, and the job list
            // drops to the one matching row.
            Assert.Equal(new[] { null, "b.raw" }, Get<FConvertRecord[]>(form, "FConvertRecordArray").Select(record => record?.RecordSourceName));
            Assert.Equal(new[] { Source + @"\b.raw   -->   " + Destination + @"\b.cdf" }, Items(form, "lstBoxJobs"));
            // The status list is expected to hold four rows afterwards.
            Assert.Equal(4, Items(form, "lstBoxStatus").Length);
        }
    }
}
