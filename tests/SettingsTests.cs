/*
 * Checks settings kept in the registry between runs, the permission, Help and About behaviour of
 * the main window, and public calls made from outside it. Per-user values go through SetUserValue
 * and GetUserValue, while SetMachineValue writes under LocalMachine at KeyPath. Putting ConvertId
 * in Forbidden Ids or Hidden Ids changes the Convert button. OpenWithAQueuedJob leaves one a.raw
 * job queued, which would otherwise leave Convert enabled.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrimerelFisher.Foundation.Auditing.FinSSClientLibrary;
using FileConverter.Classes;
using Microsoft.Win32;
using Xunit;

namespace FileConverter.Tests
{
    /// <summary>Jobs 10 to 14: settings kept between runs, permissions, Help, About, calls for other callers.</summary>
    public class SettingsTests : AppTest
    {
        private const int ConvertId = 1511;

        private static void SetMachineValue(string name, string value)
        {
            // CreateSubKey opens the key if it exists and creates it if not. The using block
            // closes the key after the write.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyPath))
            {
                key.SetValue(name, value);
            }
        }

        private FileConverter OpenWithAQueuedJob()
        {
            WriteFile(Source, "a.raw", 1);
            FileConverter form = OpenMainWindow();
            Click(form, "btnSelectAll_Click");
            Click(form, "btnAddJobs_Click");
            return form;
        }

        [Fact]
        public void CloseSavesFoldersAndTypesAndTheNextStartRestoresThem()
        {
            string other = Directory.CreateDirectory(Path.Combine(Root, "other")).FullName;
            FileConverter form = OpenMainWindow();
            ComboBox folders = Get<ComboBox>(form, "cmbCBSourceFolder");
            // The source folder, the source type (index 2, the folder type) and the destination
            // type are all changed before closing, so all three must round-trip.
            folders.SelectedIndex = folders.Items.Add(other);
            Get<ComboBox>(form, "cmbCBSourceType").SelectedIndex = 2;
            Click(form, "cmbCBSourceType_SelectionChangeCommitted");
            Get<ComboBox>(form, "cmbDestType").SelectedIndex = 1;

            Click(form, "btnClose_Click");
            var next = new FileConverter();
            next.Show();
            // DoEvents processes pending messages so the second window's start-up runs before its
            // combos are read.
            Application.DoEvents();

            // Both folders stay in the history in their order, and the last selected one is shown.
            Assert.Equal(new[] { Source, other }, Get<ComboBox>(next, "cmbCBSourceFolder").Items.Cast<string>());
            Assert.Equal(other, Get<ComboBox>(next, "cmbCBSourceFolder").Text);
            Assert.Equal("FT ICR Next Gen Folder *.d", Get<ComboBox>(next, "cmbCBSourceType").Text);
            Assert.Equal("ANDI MS File *.cdf", Get<ComboBox>(next, "cmbDestType").Text);
            // The destination folder was never changed and comes back as it was.
            Assert.Equal(Destination, Get<ComboBox>(next, "cmbDestFolder").Text);
        }

        [Fact]
        public void HistorySlotsPastTheListAreBlanked()
        {
            FileConverter form = OpenMainWindow();
            // SPath3 holds a stale value before the call. With one folder in the history, only
            // SPath0 gets a path, and every later slot up to SPath24 is written empty.
            SetUserValue("AppSettings", "SPath3", "stale");

            form.SetSourcePathHistoryList();

            Assert.Equal(Source, GetUserValue("AppSettings", "SPath0"));
            Assert.Equal("", GetUserValue("AppSettings", "SPath3"));
            Assert.Equal("", GetUserValue("AppSettings", "SPath24"));
        }

        [Fact]
        public void AForbiddenConvertIsDisabledOrHiddenWhenWarningsAreOff()
        {
            // The forbidden list is comma-separated. ConvertId in that list disables Convert while
            // warnings are off.
            SetUserValue("FConvertGUI", "Forbidden Ids", "10976," + ConvertId);
            FileConverter form = OpenWithAQueuedJob();
            Assert.False(Get<Button>(form, "btnConvert").Enabled);

            // Once ConvertId is added to Hidden Ids, clicking Add again re-evaluates the button,
            // which is then hidden.
            SetUserValue("FConvertGUI", "Hidden Ids", ConvertId.ToString());
            Click(form, "btnAddJobs_Click");
            Assert.False(Get<Button>(form, "btnConvert").Visible);
        }

        [Fact]
        public void WithWarningsOnAForbiddenConvertIsRefusedAtTheClick()
        {
            SetUserValue("FConvertGUI", "Forbidden Ids", ConvertId.ToString());
            // With warnings on, the button stays enabled. The refusal comes as a message at the
            // click, and the job stays queued with no output written.
            SetUserValue("FConvertGUI", "Use Security Warnings", 1);
            FileConverter form = OpenWithAQueuedJob();
            Assert.True(Get<Button>(form, "btnConvert").Enabled);

            var messages = WithDialogs(() => Click(form, "btnConvert_Click"));

            Assert.Equal(new[] { "You are not allowed to do this: Authorize Convert" }, messages);
            Assert.Single(Get<ListBox>(form, "lstBoxJobs").Items);
            Assert.False(File.Exists(Path.Combine(Destination, "a.cdf")));
        }

        [Fact]
        public void HelpWithoutTheHelpFileSaysSo()
        {
            SetMachineValue("HelpFilePath", Path.Combine(Root, "missing.chm"));
            FileConverter form = OpenMainWindow();

            var messages = WithDialogs(() => Click(form, "btnHelp_Click"));
            // The study dialog's Help shows the same message when the file is missing.
            messages.AddRange(WithDialogs(() => Click(new FormDataSetListDialog(), "btnHelp_Click")));

            Assert.Equal(new[] { "The help file could not be found.", "The help file could not be found." }, messages);
        }

        [Fact]
        public void TheAboutItemOpensAboutWithTheVersionAndBuildFromTheRegistry()
        {
            SetMachineValue("Build Version", "2.1.7");
            SetMachineValue("ReleaseDateStr", "15 January 2026");
            FileConverter form = OpenMainWindow();
            string title = null, text = null;

            // The message is passed straight to WndProc with the form's handle. The callback reads
            // the title and the label of the dialog it opens.
            WithDialogs(() => Call(form, "WndProc", Message.Create(form.Handle, 0x112, (IntPtr)256, IntPtr.Zero)), dialog =>
            {
                title = dialog.Text;
                text = Get<Label>(dialog, "lblFConvert").Text;
                return false;
            });

            Assert.Equal("About File Converter", title);
            // The label has three lines: the fixed version line, then "Build" followed by the
            // Build Version value, then the ReleaseDateStr value.
            Assert.Equal("File Converter Version 1.0" + Environment.NewLine + "Build 2.1.7" + Environment.NewLine + "15 January 2026", text);
        }

        [Fact]
        public void TheCallsForOtherCallersDoWhatTheirCodeSays()
        {
            string key = "XConvert";
            SetUserValue("FConvertGUI", "Forbidden Ids", "1555");
            var authorization = new Authorization();
            // Id 1555 stays forbidden whether a SecurityCheck object or null is passed.
            Assert.False(authorization.OperationAllowed(1555, false, ref key, new SecurityCheck(), "Run", ""));
            Assert.False(authorization.OperationAllowed(1555, false, ref key, null, "Run", ""));

            // A UNC path counts as remote for the source check with XCALIBUR_RAW, while the
            // destination check with BACs returns false for the same path.
            Assert.True(Auditing.IsSourceRemote(@"\\server\share", "XCALIBUR_RAW"));
            Assert.False(Auditing.IsDestinationRemote(@"\\server\share", "BACs"));
            Assert.False(Auditing.IsSourceRemote(Source, "XCALIBUR_RAW"));
            // Both directory checks pass for existing folders, and the destination check fails for
            // a folder that does not exist.
            Assert.True(Auditing.GetSourceDir(Source) && Auditing.GetDestinationDirectory(Destination));
            Assert.False(Auditing.GetDestinationDirectory(Path.Combine(Root, "missing")));
            Assert.EndsWith(@"\FConvertGUI", Auditing.GetRegistryKeyObject().Name, StringComparison.OrdinalIgnoreCase);

            ReferDLL.AddReference("BrimerelFisher.Foundation");
            // An unknown assembly name throws FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => ReferDLL.AddReference("No.Such.Assembly"));

            var dialog = new FormDataSetListDialog();
            // SetNewButton(false, true) leaves btnStudyNameSelectorNew disabled.
            dialog.SetNewButton(false, true);
            Assert.False(Get<Button>(dialog, "btnStudyNameSelectorNew").Enabled);
        }

        [Fact]
        public void SecurityRulesDefaultsAndBounds()
        {
            var authorization = new Authorization();
            // With no stored value, UseSecurityWarnings returns false and writes 0. The string "1"
            // still reads as off, while the refusal test above stores the integer 1.
            Assert.False(authorization.UseSecurityWarnings("XConvert"));
            Assert.Equal(0, GetUserValue("FConvertGUI", "Use Security Warnings"));
            SetUserValue("FConvertGUI", "Use Security Warnings", "1");
            Assert.False(authorization.UseSecurityWarnings("XConvert"));

            SecurityCheck none = null;
            // With a null SecurityCheck, the id counts as both forbidden and hidden, and the user
            // check fails.
            Assert.True(authorization.IsTheControlForbidden(ConvertId, ref none));
            Assert.True(authorization.IsTheControlHidden(ConvertId, ref none));
            Assert.False(authorization.IdCheckForUser(ConvertId, true, ref none, "Authorize Convert", ""));

            // Before anything is stored, reading with 0 returns -1. After storing 5, reading with
            // 3 gives 0; after storing 2, the same read gives 2.
            Assert.Equal(-1, XConvertUtilityClass.ShowDestinationTypeFromRegistry(0));
            XConvertUtilityClass.SetLastSourceDestinationType(0, 5);
            Assert.Equal(0, XConvertUtilityClass.ShowDestinationTypeFromRegistry(3));
            XConvertUtilityClass.SetLastSourceDestinationType(0, 2);
            Assert.Equal(2, XConvertUtilityClass.ShowDestinationTypeFromRegistry(3));
        }
    }
}
