/*
 * Runs the converter window. The user picks a source format and folder, selects files (or, for one
 * format, folders) from the list, and queues them as conversion records against a destination
 * format and folder. Folder histories, the last chosen types and the history size are kept in the
 * current user's registry: they are read during construction and Load, and written back when the
 * window closes. The rows of the jobs list and the non-null slots of FConvertRecordArray are kept
 * in the same order, so a row position identifies its record. Converting shows a status dialog
 * over the records, logs them to the audit database, reports finished records in the status list
 * and requeues the rest.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Drawing;

using BrimerelFisher.Foundation.Configuration;
using BrimerelFisher.Foundation.FConvert;
using FileConverter.Classes;
using FileConverter.Resources;
using BrimerelFisher.Foundation.Auditing.CommonUtil;
using BrimerelFisher.Foundation.Auditing.CFRDBResources;
using BrimerelFisher.Foundation.Auditing.FinSSClientLibrary;

namespace FileConverter
{
    public partial class FileConverter : Form
    {
        #region Variable declaration

        /// <summary>
        /// Value names read from the local-machine application key to fill in the About dialog's
        /// version and build date.
        /// </summary>
        private const string ReleaseDateInRegistry = "ReleaseDateStr";
        private const string BuildVersionInRegistry = "Build Version";

        /// <summary>
        /// Divisor that turns byte counts into the KB figures of the Size column. It is also passed
        /// as the flags argument to the shell lookups: as is in GetTypeName, and plus one in the
        /// two icon helpers.
        /// </summary>
        private const int KILOBYTE = 1024;
        /// <summary>
        /// Limit on source folder entries added through the Browse button. At the limit, the oldest
        /// entry at index 0 is dropped before the new folder is appended.
        /// </summary>
        private const int MAXALLOWEDPATHS = 25;

        /// <summary>
        /// Sorter for the source file list. ColumnClick changes its column and direction, and
        /// InitializeSourceFromPath assigns it to the list after every refill.
        /// </summary>
        private ListViewItemComparer lvic = new ListViewItemComparer();
        /// <summary>
        /// Default history size, written to the registry when MaxHistList reads as zero. It is also
        /// the limit for destination folder entries added by browsing.
        /// </summary>
        private const int MAXHITLIST = 25;
        /// <summary>
        /// Registry value that holds an index into the filtered source format list, not a format
        /// code; PopulateSourceFormatComboBox uses it directly as SelectedIndex.
        /// </summary>
        private const string XCONVERT_REG_KEY_LAST_SRC_TYPE = "LastSrcType";
        /// <summary>
        /// Registry value holding how many SPathN and DPathN slots the history methods read and
        /// write.
        /// </summary>
        private const string XCONVERT_REG_KEY_MAXHISTLIST = "MaxHistList";
        /// <summary>
        /// Control id passed to the authorization calls that decide whether Convert is hidden,
        /// disabled or allowed to run.
        /// </summary>
        private const int IDC_BN_CONVERT = 1511;
        /// <summary>
        /// Command id of the About item that Load appends to the system menu; WndProc compares it
        /// with the WParam of system commands.
        /// </summary>
        private const int aboutId = 256;
        /// <summary>
        /// Result that FConvertGetDestinationFormat returns on success. Any other result leaves the
        /// destination type combo as it was.
        /// </summary>
        private const int FCONVERT_SUCCESS = 1;


        /// <summary>
        /// Authorization id checked before the study dialog is shown at startup.
        /// </summary>
        private const int ID_DATASET_SELECTION = 10973;
        /// <summary>
        /// Authorization id checked to decide whether the study dialog's New button is hidden.
        /// </summary>
        private int ID_DATASET_NEW = 10976;

        /// <summary>
        /// Number of formats reported by the conversion library in the constructor. It also sizes
        /// the destination lookup buffer in PopulateDestFormatComboBox.
        /// </summary>
        public int NumberOfFormats
        {
            get { return m_nNumFormats; }
            set { m_nNumFormats = value; }
        }
        /// <summary>
        /// Number of registry history slots per list. The constructor resets it to zero and then
        /// fills it from MaxHistList.
        /// </summary>
        public int MaxHistoryList
        {
            get { return m_nMaxHist; }
            set { m_nMaxHist = value; }
        }
        /// <summary>
        /// Prefix that ReportMessage puts on status rows for successful records; the constructor
        /// sets it from the resource file.
        /// </summary>
        public string SuccessFormat
        {
            get { return m_sSuccessFormat; }
            set { m_sSuccessFormat = value; }
        }
        /// <summary>
        /// Prefix that ReportMessage puts on status rows for failed records; the constructor sets
        /// it from the resource file.
        /// </summary>
        public string ErrorFormat
        {
            get { return m_sErrorFormat; }
            set { m_sErrorFormat = value; }
        }

        public string FileSpec
        {
            get { return m_sFileSpec; }
            set { m_sFileSpec = value; }
        }
        public string StartingPath
        {
            get { return m_sStartingPath; }
            set { m_sStartingPath = value; }
        }

        public static bool IsInstanceMethod
        {
            get { return isInstanceMethod; }
            set { isInstanceMethod = value; }
        }

        /// <summary>
        /// Exposes the static converter object. Each FileConverter constructor replaces it, so it
        /// refers to the converter of the most recently constructed window.
        /// </summary>
        public static XcaliburConvert FileConvert
        {
            get { return convert; }
            set { convert = value; }
        }

        // Create a struct with three members
        struct STT_UI
        {
            /// <summary>
            /// One audited setting: sItemChanged names it, sData holds its current text and sType
            /// the change kind written to the history record.
            /// </summary>
            public string sItemChanged;
            public string sData;
            public string sType;
        }

        /// <summary>
        /// Starts as a one-slot array holding null, and slot 0 is not filled by the code here.
        /// Records are appended by growing the array one slot at a time. Removal sets a slot to
        /// null without shrinking the array. The non-null slots, in order, match the rows of
        /// lstBoxJobs.
        /// </summary>
        private FConvertRecord[] FConvertRecordArray;
        /// <summary>
        /// Scratch array used by PostConversion for records that neither succeeded nor failed. It
        /// keeps the same layout as FConvertRecordArray, with slot 0 left null.
        /// </summary>
        private FConvertRecord[] TemporaryFConvertRecordArray;

        private string m_sFileSpec = string.Empty;
        private string m_sStartingPath = string.Empty;

        /// <summary>
        /// Wrapper for the window's system menu, kept after Load appends the separator and the
        /// About item.
        /// </summary>
        private SystemMenu m_SystemMenu;
        /// <summary>
        /// Status dialog of the latest conversion; DoConversion creates a new one each time.
        /// </summary>
        private FileConverterStatus scStatus = null;
        /// <summary>
        /// Security object taken from the converter and passed by ref to every authorization call
        /// in this class.
        /// </summary>
        private SecurityCheck objSecurityCheck = null;
        /// <summary>
        /// True only while btnSelectAll_Click selects items one by one, so the SelectedIndexChanged
        /// handler does not recompute the buttons for each item.
        /// </summary>
        private bool selectAll = false;
        /// <summary>
        /// Set by the Close button after it saves the settings, so FormClosed does not save them a
        /// second time.
        /// </summary>
        private bool regValueSaved = false;
        /// <summary>
        /// True only during Load's initialization. It tells PopulateDestFormatComboBox to restore
        /// the destination type from the registry instead of picking the first entry.
        /// </summary>
        private bool newload = false;


        private static bool isInstanceMethod = true;
        /// <summary>
        /// Baseline of the four audited settings. ProduceHistoryDiffList compares the current
        /// values against it and updates each entry that changed.
        /// </summary>
        private STT_UI[] m_arrOldValueForCFR;

        /// <summary>
        /// Every format the library reports. The source list is filtered from it, and destination
        /// codes are matched against it to get their display info.
        /// </summary>
        private FConvertFileFormatInfo[] m_arrayFileFormats;
        /// <summary>
        /// Source format from the last file-list refresh or from Shown. It keeps its previous value
        /// when the combo's SelectedValue is not a ConvertFileFormat.
        /// </summary>
        private ConvertFileFormat SrcFormat;
        private int m_nNumFormats;
        private int m_nMaxHist;
        private string m_sSuccessFormat;
        private string m_sErrorFormat;

        private Authorization auth;

        /// <summary>
        /// Static converter; the constructor replaces it, and it supplies the application name, the
        /// security object and event logging.
        /// </summary>
        private static XcaliburConvert convert;
        #endregion

        //---------------------------------------------------------------------
        // Constructor : FileConverter
        //---------------------------------------------------------------------

        public FileConverter()
        {
            // Only XConvertException is caught. A failure part-way skips the remaining steps, such
            // as loading the formats, and other exception types propagate out of the constructor.
            try
            {
                InitializeComponent();

                auth = new Authorization();

                // The converter must be created before its security object is read on the next
                // line, and before any handler calls AppName on it.
                convert = new XcaliburConvert();
                objSecurityCheck = convert.GetSecurityObject;

                // One null slot to start with. Every later append grows past it, and every loop
                // over the array skips nulls.
                FConvertRecordArray = new FConvertRecord[1];

                // Reset before the registry read. If the key cannot be opened, the size stays zero
                // and both history loops run zero times.
                MaxHistoryList = 0;

                // Get the hitlist size from the registry ...
                // Low right permissions required to read HKEY_CURRENT_USER key
                WindowsImpersonationContext impersonationContext = WindowsIdentity.Impersonate(IntPtr.Zero);

                const AuditingCurrentUserRegistryKey CurrentUserAppSettings = AuditingCurrentUserRegistryKey.AppSettings;
                const RegistryKeyPermissionCheck CurrentUserReadWritePermissions = RegistryKeyPermissionCheck.ReadWriteSubTree;

                // The key is opened and closed inside the impersonation window that Undo ends
                // below.
                RegistryKey keyPathRead = PlatformRegistry.GetCurrentUserRegistryKey(CurrentUserAppSettings, CurrentUserReadWritePermissions);
                if (keyPathRead != null)
                {

                    // Convert.ToInt32 of a null object gives 0, so a missing MaxHistList value
                    // falls through to the default branch below.
                    m_nMaxHist = Convert.ToInt32(keyPathRead.GetValue(XCONVERT_REG_KEY_MAXHISTLIST),
                                                Thread.CurrentThread.CurrentCulture);
                }

                // On a first run the value is missing, reads as 0, and 25 is written. After that,
                // 25 SPath and 25 DPath slots are kept.
                if (m_nMaxHist == 0 && keyPathRead != null)
                {
                    keyPathRead.SetValue(XCONVERT_REG_KEY_MAXHISTLIST, MAXHITLIST);
                    m_nMaxHist = MAXHITLIST;
                }

                if (keyPathRead != null)
                {
                    keyPathRead.Close();
                }
                impersonationContext.Undo();

                // The format count is fetched first because the next call sizes its array from it.
                m_nNumFormats = FConvertClass.FConvertGetNumberOfFormats();
                m_arrayFileFormats = FConvertClass.FConvertGetConvertFormats(m_nNumFormats);
                // Prefixes for status rows. PostConversion picks one according to each record's
                // RecordStatus.
                SuccessFormat = CommonResourceFile.IDS_SUCCESS;
                ErrorFormat = CommonResourceFile.IDS_ERROR;
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "FileConverter", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Event handler : FileConverter_Load
        //---------------------------------------------------------------------
        private void FileConverter_Load(object sender, System.EventArgs e)
        {
            // The order matters. Control texts, including the window title, are set before Shown
            // appends the study name. The source group fills the format combo before its file
            // list, and the button states are worked out only after both lists are filled.
            try
            {
                InitialiseControlValues();
                SystemMenu.FormInstance = this;
                m_SystemMenu = SystemMenu.FromForm();
                m_SystemMenu.AppendSeparator();
                // Adds the About command under aboutId; WndProc shows the dialog when the user
                // picks it.
                m_SystemMenu.AppendMenu(aboutId, "About Brimerel Foundation File Converter...");
                // While this is true, any PopulateDestFormatComboBox call restores the saved
                // destination type.
                newload = true;
                InitializeSourceGroup();
                InitializeDestinationGroup();
                HandleSourceBnStates();
                HandleRemoveJobsBnState();
                HandleClearStatusBNState();
                HandleConvertBNState();
                // The status tab is not shown at startup. ShowEnableStatusItems makes this button
                // visible again when that tab is selected or a conversion runs.
                btnClearStatus.Visible = false;
                // The audit baseline is taken after the source and destination folders are filled;
                // FileConverter_Shown takes it again once it has built the destination types.
                SetArrWithCurrentValues(ref m_arrOldValueForCFR);
                // Cleared before Shown runs. The Shown call to PopulateDestFormatComboBox
                // therefore takes the first entry, and Shown then applies the registry choice
                // itself.
                newload = false;
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "FileConverter_Load", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Event handler : WndProc
        //---------------------------------------------------------------------
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            try
            {
                // 0x112 is WM_SYSCOMMAND. Only a WParam equal to aboutId opens the About dialog,
                // and every message, this one included, still goes on to base.WndProc.
                if (m.Msg == 0x112)
                {
                    if (m.WParam.ToInt32() == aboutId)
                    {
                        var fAbout = new AboutFileConverter();

                        const AuditingLocalMachineRegistryKey LocalMachineApp32Bit = AuditingLocalMachineRegistryKey.App32Bit;
                        const RegistryKeyPermissionCheck LocalMachineReadPermissions = RegistryKeyPermissionCheck.ReadSubTree;

                        // If the local-machine key cannot be opened, the About dialog is shown
                        // without a version or build date.
                        RegistryKey keyPathRead = PlatformRegistry.GetLocalMachineRegistryKey(LocalMachineApp32Bit, LocalMachineReadPermissions);
                        if (keyPathRead != null)
                        {
                            fAbout.Version = (string)keyPathRead.GetValue(BuildVersionInRegistry);
                            fAbout.BuildDate = (string)keyPathRead.GetValue(ReleaseDateInRegistry);
                            keyPathRead.Close();
                        }
                        fAbout.ShowDialog();
                    }
                }
                base.WndProc(ref m);
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "WndProc", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Function : InitializeSourceGroup
        //---------------------------------------------------------------------
        private bool InitializeSourceGroup()
        {
            // History comes first. The data path or current directory is used only when the
            // history adds no entry.
            string sXcaliburDataPath = string.Empty;

            GetSourcePathHistoryList();
            try
            {
                if (cmbCBSourceFolder.Items.Count == 0)
                {
                    // Uses the data path from the auditing library when it can supply one;
                    // otherwise the process's current directory below.
                    if (Auditing.GetXcaliburDataPath(ref sXcaliburDataPath))
                    {
                        cmbCBSourceFolder.Items.Add(sXcaliburDataPath);
                    }

                    else
                    {
                        cmbCBSourceFolder.Items.Add(Directory.GetCurrentDirectory());
                    }
                    cmbCBSourceFolder.SelectedIndex = 0;
                }

                // The source format combo has to be filled before the file list, because
                // InitializeSourceFromPath takes the file extension from the source type's text.
                PopulateSourceFormatComboBox();
                OnSelchangeCbSourceFolder();

                // After a refill nothing is selected, so the selection-dependent buttons start
                // disabled.
                btnClearSelection.Enabled = false;
                btnAddJobs.Enabled = false;

            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "InitializeSourceGroup", exception.StackTrace);
            }

            // Returns true whether or not an exception was logged.
            return true;
        }


        //---------------------------------------------------------------------
        // Function : GetSourcePathHistoryList
        //---------------------------------------------------------------------
        private void GetSourcePathHistoryList()
        {
            try
            {
                // Cleared first so that calling this again does not duplicate entries.
                cmbCBSourceFolder.Items.Clear();
                string sPathEntry = string.Empty;

                const AuditingCurrentUserRegistryKey CurrentUserAppSettings = AuditingCurrentUserRegistryKey.AppSettings;
                const RegistryKeyPermissionCheck CurrentUserReadWritePermissions = RegistryKeyPermissionCheck.ReadWriteSubTree;
                const RegistryRights permissions = RegistryRights.QueryValues | RegistryRights.SetValue;

                // Opened with query and set rights because slots that are missing are created
                // below.
                RegistryKey keyPathRead = PlatformRegistry.GetCurrentUserRegistryKey(CurrentUserAppSettings, CurrentUserReadWritePermissions, permissions);

                for (int nPos = 0; nPos < m_nMaxHist; nPos++)
                {
                    // Keys are SPath0, SPath1 and so on: with a history size of 25, SPath0 through
                    // SPath24.
                    string key = "SPath" + Convert.ToString(nPos, Thread.CurrentThread.CurrentCulture);

                    if (keyPathRead != null)
                    {
                        // A missing slot is created holding an empty string, so later runs find
                        // every slot present.
                        if (keyPathRead.GetValue(key) == null)
                        {
                            keyPathRead.SetValue(key, "");
                        }

                        else
                        {
                            sPathEntry = keyPathRead.GetValue(key).ToString();
                        }
                    }

                    // A slot holding an empty string is not added to the combo.
                    if (string.Compare(sPathEntry, "", StringComparison.CurrentCulture) != 0)
                    {
                        cmbCBSourceFolder.Items.Add(sPathEntry);
                    }
                }

                if (keyPathRead != null)
                {
                    keyPathRead.Close();
                }

                // Selects the last used source path, which must match an entry exactly.
                int index = cmbCBSourceFolder.FindStringExact(XConvertUtilityClass.LastSourcePath());

                // If the last path is not in the list, nothing is selected and Text stays empty
                // for this drop-down list, so the startup file list stays empty.
                if (index > -1)
                {
                    cmbCBSourceFolder.SelectedIndex = index;
                }
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "GetSourcePathHistoryList", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Function : PopulateSourceFormatComboBox
        //---------------------------------------------------------------------
        private void PopulateSourceFormatComboBox()
        {
            try
            {
                // Only formats the library accepts as sources are offered.
                List<FConvertFileFormatInfo> sourceFormat = new List<FConvertFileFormatInfo>();
                cmbCBSourceType.Items.Clear();

                for (int nPos = 0; nPos < m_arrayFileFormats.Length; nPos++)
                {
                    if (FConvertClass.FConvertIsSourceFormat(m_arrayFileFormats[nPos].ConvertFormat))
                    {
                        sourceFormat.Add(m_arrayFileFormats[nPos]);
                    }
                }
                // Binding replaces the items. SelectedValue then yields the ConvertFormat member,
                // which callers type-check before casting.
                cmbCBSourceType.DataSource = sourceFormat;
                cmbCBSourceType.DisplayMember = "DisplayValue";
                cmbCBSourceType.ValueMember = "ConvertFormat";

                const AuditingCurrentUserRegistryKey CurrentUserAppSettings = AuditingCurrentUserRegistryKey.AppSettings;
                const RegistryKeyPermissionCheck CurrentUserReadWritePermissions = RegistryKeyPermissionCheck.ReadWriteSubTree;
                const RegistryRights permissions = RegistryRights.QueryValues | RegistryRights.SetValue;

                RegistryKey keyPathRead = PlatformRegistry.GetCurrentUserRegistryKey(CurrentUserAppSettings, CurrentUserReadWritePermissions, permissions);
                if (keyPathRead != null)
                {
                    // With no saved source type, the first source format is selected.
                    if (keyPathRead.GetValue(XCONVERT_REG_KEY_LAST_SRC_TYPE) == null)
                    {
                        cmbCBSourceType.SelectedIndex = 0;
                    }
                    else
                    {
                        // The stored value is used as a position. For example, 2 selects the third
                        // entry of this filtered list, so the saved choice follows position, not
                        // format.
                        cmbCBSourceType.SelectedIndex = Convert.ToInt16(keyPathRead.GetValue(XCONVERT_REG_KEY_LAST_SRC_TYPE),
                                                            Thread.CurrentThread.CurrentCulture);
                    }
                    keyPathRead.Close();
                }
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "PopulateSourceFormatComboBox", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Event handler : btnBrowseSource_Click
        //---------------------------------------------------------------------
        private void btnBrowseSource_Click(object sender, EventArgs e)
        {
            // Seeds the dialog with the current folder, if one is selected, so browsing starts
            // there.
            folderBrowserDialog1.ShowNewFolderButton = false;
            if (cmbCBSourceFolder.SelectedIndex > -1)
            {
                folderBrowserDialog1.SelectedPath = cmbCBSourceFolder.SelectedItem.ToString();
            }
            folderBrowserDialog1.Description = Convert.ToString("Select Source Folder", CultureInfo.CurrentCulture);
            // The dialog result is not checked; whatever SelectedPath holds afterwards is used.
            folderBrowserDialog1.ShowDialog();

            string selectedFolder = folderBrowserDialog1.SelectedPath;

            if (!string.IsNullOrEmpty(selectedFolder))
            {
                // A folder already in the list is just selected again, not added twice.
                if (!cmbCBSourceFolder.Items.Contains(selectedFolder))
                {
                    // With 25 entries, adding a new folder removes index 0 first, so the count
                    // stays at 25.
                    if (cmbCBSourceFolder.Items.Count >= MAXALLOWEDPATHS)
                    {
                        cmbCBSourceFolder.Items.RemoveAt(0);
                    }
                    cmbCBSourceFolder.Items.Add(selectedFolder);
                }
                
                // Setting SelectedItem in code does not raise SelectionChangeCommitted, so the
                // file list is refreshed here instead.
                cmbCBSourceFolder.SelectedItem = selectedFolder;

                if (Directory.Exists(selectedFolder))
                {
                    try
                    {
                        // Reading the folder acts as an access probe. An exception from it or from
                        // the refill goes to the general catch below, which shows the
                        // not-accessible message.
                        var listOfFiles = Directory.GetFiles(selectedFolder);
                        if (listOfFiles != null && listOfFiles.Length >= 0)
                        {

                            InitializeSourceFromPath(selectedFolder);
                            HandleSourceBnStates();
                        }
                    }

                    catch (Exception exception)
                    {
                        XConvertUtilityClass.LogErrors("FileConverter.cs", "InitializeSourceFromPath", exception.StackTrace);

                        // The message is the folder path followed by the not-accessible text, then
                        // the access-denied text on a new line, captioned with the window title.
                        string messageToDisplay = selectedFolder + CommonResourceFile.NotAccessible + Environment.NewLine + CommonResourceFile.AccessDenied;
                        messageToDisplay = messageToDisplay.ToString(CultureInfo.CurrentCulture);
                        string caption = this.Text.ToString(CultureInfo.CurrentCulture);

                        MessageBox.Show(messageToDisplay, caption, MessageBoxButtons.OK, MessageBoxIcon.Error,
                            MessageBoxDefaultButton.Button1);
                    }
                }
            }
        }

        //---------------------------------------------------------------------
        // Function : OnSelchangeCbSourceFolder
        //---------------------------------------------------------------------
        private void OnSelchangeCbSourceFolder()
        {
            try
            {
                // Text equals the selected entry for this drop-down list, or is empty when nothing
                // is selected. A folder that does not exist leaves the file list untouched.
                string sPath = cmbCBSourceFolder.Text;
                if (Directory.Exists(sPath))
                {
                    InitializeSourceFromPath(sPath);
                }
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "OnSelchangeCbSourceFolder", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Function : InitializeSourceFromPath
        //---------------------------------------------------------------------
        private void InitializeSourceFromPath(string sourcePath)
        {
            // Clearing the items and then calling Clear also removes the columns, so the four
            // columns added next never pile up across refills.
            LstSourceFolderFiles.Items.Clear();
            LstSourceFolderFiles.Clear();
            
            this.Cursor = Cursors.WaitCursor;
            LstSourceFolderFiles.Columns.Add(Convert.ToString("File Name", Thread.CurrentThread.CurrentCulture), 250, HorizontalAlignment.Left);
            LstSourceFolderFiles.Columns.Add(Convert.ToString("Type", Thread.CurrentThread.CurrentCulture), 200, HorizontalAlignment.Left);
            LstSourceFolderFiles.Columns.Add(Convert.ToString("Size", Thread.CurrentThread.CurrentCulture), 150, HorizontalAlignment.Left);
            LstSourceFolderFiles.Columns.Add(Convert.ToString("Date", Thread.CurrentThread.CurrentCulture), 100, HorizontalAlignment.Left);
            LstSourceFolderFiles.SmallImageList = imgListIcon;
            // BeginUpdate and EndUpdate below hold back redrawing while the list is filled.
            LstSourceFolderFiles.BeginUpdate();

            var objInfo = new DirectoryInfo(sourcePath);
            // The extension comes from the displayed source type. When it is empty, no entries are
            // added and only the headers remain.
            string strExt = Auditing.GetFileExtension(cmbCBSourceType.Text);
            LstSourceFolderFiles.LargeImageList = imgListIcon;

            if (!string.IsNullOrEmpty(strExt))
            {
                // The cast happens only when the bound value is a ConvertFileFormat; otherwise
                // SrcFormat keeps its earlier value.
                if (cmbCBSourceType.SelectedValue.GetType() == typeof(ConvertFileFormat))
                {
                    SrcFormat = (ConvertFileFormat)cmbCBSourceType.SelectedValue;
                }

                // For this format the entries are directories named with the extension, not files.
                if (SrcFormat == ConvertFileFormat.FT_ICR_NEXT_GEN)
                {
                    var directoryInfo = objInfo.GetDirectories("*." + strExt);
                    foreach (DirectoryInfo file in directoryInfo)
                    {
                        var item = new ListViewItem(file.Name, 1);

                        // The icon is keyed by the DirectoryInfo type name. The first folder's
                        // icon is therefore cached and reused for every folder entry.
                        if (!imgListIcon.Images.ContainsKey(file.GetType().ToString()))
                        {
                            imgListIcon.Images.Add(file.GetType().ToString(), GetFolderIcon(file.FullName));
                        }

                        item.ImageKey = file.GetType().ToString();
                        LstSourceFolderFiles.Items.Add(item);
                        // The Type column shows the library's format name, not the shell's type
                        // description.
                        string type = FConvertClass.FConvertGetFileFormatName(SrcFormat).ToString();
                        item.SubItems.Add(type);

                        // Sums only the files directly inside the folder; the contents of
                        // subfolders are not counted.
                        long iFolderSize = 0;

                        foreach (FileInfo fi in file.GetFiles())
                        {
                            iFolderSize += fi.Length;
                        }

                        // Rounded up to whole KB: 1536 bytes gives 1.5 and is shown as 2 KB, and
                        // an empty folder shows 0 KB.
                        Double dSize = Convert.ToDouble(iFolderSize) / Convert.ToDouble(KILOBYTE);
                        item.SubItems.Add(Convert.ToString(Math.Ceiling(dSize), CultureInfo.CurrentCulture) + CommonResourceFile.KiloBytes);
                        // Folders show their creation time, while files below show their last
                        // write time.
                        item.SubItems.Add(Convert.ToString(file.CreationTime, CultureInfo.CurrentCulture));
                    }
                }

                else
                {
                    try
                    {
                        // A file carrying any of these attributes is left out of the list.
                        var excludedAttributeMask = FileAttributes.Hidden | FileAttributes.System
                                                     | FileAttributes.Temporary | FileAttributes.Compressed;

                        foreach (FileInfo file in objInfo.GetFiles("*." + strExt))
                        {
                            bool isValidFile = (file.Attributes & excludedAttributeMask) == 0;

                            if (isValidFile)
                            {
                                var item = new ListViewItem(file.Name, 1);

                                // Icons are cached per extension, so the icon fetched for the
                                // first file with an extension is used for all of them.
                                if (!imgListIcon.Images.ContainsKey(file.Extension))
                                {
                                    imgListIcon.Images.Add(file.Extension, GetIcon(file.FullName));
                                }

                                item.ImageKey = file.Extension;
                                LstSourceFolderFiles.Items.Add(item);

                                // The Type column here comes from the shell's type name for the
                                // file.
                                item.SubItems.Add(GetTypeName(file.FullName));
                                Double fileSizeInKB = Convert.ToDouble(file.Length) / Convert.ToDouble(KILOBYTE);
                                item.SubItems.Add(Convert.ToString(Math.Ceiling(fileSizeInKB), CultureInfo.CurrentCulture) + CommonResourceFile.KiloBytes);
                                item.SubItems.Add(Convert.ToString(file.LastWriteTime, CultureInfo.CurrentCulture));
                            }
                        }
                    }

                    catch (Exception exception)
                    {
                        // A failure while listing is logged and reported; entries already added
                        // stay in the list.
                        XConvertUtilityClass.LogErrors("FileConverter.cs", "InitializeSourceFromPath", exception.StackTrace);
                        ShowMessage(CommonResourceFile.InvalidSourcePath);
                    }
                }
            }

            LstSourceFolderFiles.EndUpdate();
            this.Cursor = Cursors.Default;
            // The sorter is assigned only after the refill has finished.
            LstSourceFolderFiles.ListViewItemSorter = lvic;
            // Focus moves to a label, away from the refilled list.
            lblSourceDataType.Focus();
        }

        //-----------------------------------------------------------------------
        // Function : GetTypeName - To get the type of the file to display in the list
        //-----------------------------------------------------------------------
        private static string GetTypeName(string lpFileName)
        {
            // The shell call fills the struct. Its size is passed so the call knows the buffer it
            // may write, and only szTypeName is read back.
            var shinfo = new SafeNativeMethods.ShellFileInfo();
            int cbFileInfo = Marshal.SizeOf(shinfo);
            SafeNativeMethods.SHGetFileInfoMethod(lpFileName, 0, ref shinfo, cbFileInfo, KILOBYTE);
            return shinfo.szTypeName;
        }

        //-----------------------------------------------------------------------
        // Function : GetIcon - To populate the associated icon of the file to display in the list
        //-----------------------------------------------------------------------
        private static Icon GetIcon(string lpFileName)
        {
            // Same call as GetTypeName with the flags argument one higher; the returned handle is
            // wrapped with Icon.FromHandle.
            var shinfo = new SafeNativeMethods.ShellFileInfo();
            int cbFileInfo = Marshal.SizeOf(shinfo);
            SafeNativeMethods.SHGetFileInfoMethod(lpFileName, 0, ref shinfo, cbFileInfo, KILOBYTE + 1);
            return Icon.FromHandle(shinfo.hIcon);
        }

        //-----------------------------------------------------------------------
        // Function : GetFolderIcon - To populate the associated icon of the folder to display in the list
        //-----------------------------------------------------------------------
        private static Icon GetFolderIcon(string lpFileName)
        {
            // Differs from GetIcon only in passing 0x10 as the attribute argument, for folder
            // entries.
            var shinfo = new SafeNativeMethods.ShellFileInfo();
            int cbFileInfo = Marshal.SizeOf(shinfo);
            SafeNativeMethods.SHGetFileInfoMethod(lpFileName, 0x00000010, ref shinfo, cbFileInfo, KILOBYTE + 1);
            return Icon.FromHandle(shinfo.hIcon);
        }

        //---------------------------------------------------------------------
        // Function : InitializeDestinationGroup
        //---------------------------------------------------------------------
        private void InitializeDestinationGroup()
        {
            try
            {
                string sXcaliburDataPath = string.Empty;

                // Same fallback rule as the source group: the data path or current directory is
                // used only when the history gives no entry.
                GetDestinationPathHistoryList();

                if (cmbDestFolder.Items.Count == 0)
                {
                    if (Auditing.GetXcaliburDataPath(ref sXcaliburDataPath))
                    {
                        cmbDestFolder.Items.Add(sXcaliburDataPath);
                    }

                    else
                    {
                        cmbDestFolder.Items.Add(Directory.GetCurrentDirectory());
                    }
                    cmbDestFolder.SelectedIndex = 0;
                }
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("XcaliburConvert.cs", "InitializeDestinationGroup", exception.StackTrace);
            }
            // Outside the try block, so Remove starts disabled even when the lines above throw.
            btnRemove.Enabled = false;
        }

        //---------------------------------------------------------------------
        // Function : GetDestinationPathHistoryList
        //---------------------------------------------------------------------
        private void GetDestinationPathHistoryList()
        {
            try
            {
                // Mirrors GetSourcePathHistoryList, using DPath keys and the last destination
                // path.
                cmbDestFolder.Items.Clear();
                string sPathEntry = string.Empty;

                const AuditingCurrentUserRegistryKey CurrentUserAppSettings = AuditingCurrentUserRegistryKey.AppSettings;
                const RegistryKeyPermissionCheck CurrentUserReadWritePermissions = RegistryKeyPermissionCheck.ReadWriteSubTree;
                const RegistryRights permissions = RegistryRights.QueryValues | RegistryRights.SetValue;

                RegistryKey keyPathRead = PlatformRegistry.GetCurrentUserRegistryKey(CurrentUserAppSettings, CurrentUserReadWritePermissions, permissions);

                for (int nPos = 0; nPos < m_nMaxHist; nPos++)
                {
                    // Keys are DPath0 up to DPath one less than the history size.
                    string key = "DPath" + Convert.ToString(nPos, Thread.CurrentThread.CurrentCulture);

                    if (keyPathRead != null)
                    {
                        if (keyPathRead.GetValue(key) == null)
                        {
                            keyPathRead.SetValue(key, "");
                        }

                        else
                        {
                            sPathEntry = keyPathRead.GetValue(key).ToString();
                        }
                    }
                    if (string.Compare(sPathEntry, "", StringComparison.CurrentCulture) != 0)
                    {
                        cmbDestFolder.Items.Add(sPathEntry);
                    }
                }

                if (keyPathRead != null)
                {
                    keyPathRead.Close();
                }

                // The last destination must match an entry exactly; if it does not, nothing is
                // selected and Text stays empty until the user picks a folder.
                int index = cmbDestFolder.FindStringExact(XConvertUtilityClass.LastDestinationPath());

                if (index > -1)
                {
                    cmbDestFolder.SelectedIndex = index;
                }
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "GetDestinationPathHistoryList", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Function : PopulateDestFormatComboBox
        //---------------------------------------------------------------------
        private void PopulateDestFormatComboBox(ConvertFileFormat sourceFormat)
        {
            try
            {
                List<FConvertFileFormatInfo> destFormat = new List<FConvertFileFormatInfo>();
                // Buffer that the library fills with the destination codes allowed for the source
                // format.
                var srcToDestFormats = new ConvertFileFormat[m_nNumFormats];

                // A failed lookup returns early and leaves the previous destination list bound.
                if (FConvertClass.FConvertGetDestinationFormat(sourceFormat, srcToDestFormats, m_nNumFormats) != FCONVERT_SUCCESS)
                {
                    return;
                }

                // srcToDestFormats has m_nNumFormats slots. Indexing it up to
                // m_arrayFileFormats.Length relies on the two counts being equal.
                for (int nPos = 0; nPos < m_arrayFileFormats.Length; nPos++)
                {
                    ConvertFileFormat tempFormat = srcToDestFormats[nPos];
                    // The source format itself is never offered as a destination.
                    if (tempFormat != sourceFormat)
                    {
                        // Maps each returned code to its display info by searching all known
                        // formats.
                        for (int tempPos = 0; tempPos < m_arrayFileFormats.Length; tempPos++)
                        {
                            if (tempFormat == m_arrayFileFormats[tempPos].ConvertFormat)  // Add the supported formats to the dest type
                            {
                                destFormat.Add(m_arrayFileFormats[tempPos]);
                            }
                        }
                    }
                }
                // Binding replaces the list. Display text and SelectedValue work the same way as
                // in the source combo.
                cmbDestType.DataSource = destFormat;
                cmbDestType.DisplayMember = "DisplayValue";
                cmbDestType.ValueMember = "ConvertFormat";

                // During Load the saved destination index is restored. Afterwards the first entry
                // is chosen, and an empty list leaves the selection alone.
                if (newload)
                {
                    cmbDestType.SelectedIndex = XConvertUtilityClass.ShowDestinationTypeFromRegistry(cmbDestType.Items.Count);
                }
                else if (cmbDestType.Items.Count > 0)
                {
                    cmbDestType.SelectedIndex = 0;
                }
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "PopulateDestFormatComboBox", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Event handler : btnDestBrowseFolder_Click
        //---------------------------------------------------------------------
        private void btnDestBrowseFolder_Click(object sender, EventArgs e)
        {
            try
            {
                folderBrowserDialog1.ShowNewFolderButton = false;
                if (cmbDestFolder.SelectedIndex > -1)
                {
                    // Seeds the dialog with the selected destination folder.
                    folderBrowserDialog1.SelectedPath = cmbDestFolder.SelectedItem.ToString();
                }
                folderBrowserDialog1.Description = CommonResourceFile.BrowseDialogText;
                folderBrowserDialog1.ShowDialog();

                if (!string.IsNullOrEmpty(folderBrowserDialog1.SelectedPath))
                {
                    // Below 25 entries a new folder is appended. At 25 it is appended and index 0
                    // is then removed, so the count goes 25, 26, 25.
                    if (cmbDestFolder.Items.Count < MAXHITLIST)
                    {
                        if (!cmbDestFolder.Items.Contains(folderBrowserDialog1.SelectedPath))
                        {
                            cmbDestFolder.Items.Add(folderBrowserDialog1.SelectedPath);
                        }
                    }
                    else
                    {
                        if (!cmbDestFolder.Items.Contains(folderBrowserDialog1.SelectedPath))
                        {
                            cmbDestFolder.Items.Add(folderBrowserDialog1.SelectedPath);
                            cmbDestFolder.Items.RemoveAt(0);
                        }
                    }

                    // Selects the browsed folder whether it was new or already listed.
                    cmbDestFolder.SelectedItem = folderBrowserDialog1.SelectedPath;
                }

                // Cleared so this path does not seed the next opening of the shared dialog when no
                // folder is selected.
                folderBrowserDialog1.SelectedPath = "";
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "btnDestBrowseFolder_Click", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Function : SetSourcePathHistoryList
        //---------------------------------------------------------------------
        public bool SetSourcePathHistoryList()
        {
            bool fRet = false;
            try
            {
                string pszEntry;
                const AuditingCurrentUserRegistryKey CurrentUserAppSettings = AuditingCurrentUserRegistryKey.AppSettings;
                const RegistryKeyPermissionCheck CurrentUserReadWritePermissions = RegistryKeyPermissionCheck.ReadWriteSubTree;

                RegistryKey keyPathRead = PlatformRegistry.GetCurrentUserRegistryKey(CurrentUserAppSettings, CurrentUserReadWritePermissions);

                // Entries beyond the history size are not saved, and slots beyond the entry count
                // are written empty.
                int nPaths = cmbCBSourceFolder.Items.Count;

                // Exactly m_nMaxHist slots are written. With 25 slots and 3 entries, SPath0 to
                // SPath2 get the paths and SPath3 to SPath24 get empty strings.
                for (int nPos = 0; nPos < m_nMaxHist; nPos++)
                {
                    pszEntry = nPos < nPaths ? cmbCBSourceFolder.Items[nPos].ToString() : "";
                    string key = "SPath" + Convert.ToString(nPos, Thread.CurrentThread.CurrentCulture);

                    if (keyPathRead != null)
                    {
                        keyPathRead.SetValue(key, pszEntry);
                    }
                }

                // The last path is the selected entry, or the combo text when nothing is selected.
                pszEntry = cmbCBSourceFolder.SelectedIndex == -1
                               ? cmbCBSourceFolder.Text
                               : cmbCBSourceFolder.SelectedItem.ToString();

                if (keyPathRead != null)
                {
                    keyPathRead.SetValue(CommonResourceFile.XCONVERT_REG_KEY_SPATH_LAST, pszEntry);
                    keyPathRead.Close();
                }

                // Reports true even when the registry key could not be opened and nothing was
                // written.
                fRet = true;
            }

            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "SetSourcePathHistoryList", exception.StackTrace);
            }

            return fRet;
        }

        //---------------------------------------------------------------------
        // Function : SetDestinationPathHistoryList
        //---------------------------------------------------------------------
        public bool SetDestinationPathHistoryList()
        {
            bool fRet = false;
            try
            {
                string pszEntry;
                const AuditingCurrentUserRegistryKey CurrentUserAppSettings = AuditingCurrentUserRegistryKey.AppSettings;
                const RegistryKeyPermissionCheck CurrentUserReadWritePermissions = RegistryKeyPermissionCheck.ReadWriteSubTree;

                // Mirrors SetSourcePathHistoryList with DPath keys and the last destination path.
                RegistryKey keyPathRead = PlatformRegistry.GetCurrentUserRegistryKey(CurrentUserAppSettings, CurrentUserReadWritePermissions);

                int nPaths = cmbDestFolder.Items.Count;

                // Writes the same slot pattern as the source list: the first entries get paths and
                // the remaining slots up to m_nMaxHist get empty strings.
                for (int nPos = 0; nPos < m_nMaxHist; nPos++)
                {
                    pszEntry = nPos < nPaths ? cmbDestFolder.Items[nPos].ToString() : "";
                    string key = "DPath" + Convert.ToString(nPos, Thread.CurrentThread.CurrentCulture);

                    if (keyPathRead != null)
                    {
                        keyPathRead.SetValue(key, pszEntry);
                    }
                }

                pszEntry = cmbDestFolder.SelectedIndex == -1
                               ? cmbDestFolder.Text
                               : cmbDestFolder.SelectedItem.ToString();

                if (keyPathRead != null)
                {
                    keyPathRead.SetValue(CommonResourceFile.XCONVERT_REG_KEY_DPATH_LAST, pszEntry);
                    keyPathRead.Close();
                }

                fRet = true;
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "SetDestinationPathHistoryList", exception.StackTrace);
            }

            return fRet;
        }

        //---------------------------------------------------------------------
        // Function : HandleSourceBnStates
        //---------------------------------------------------------------------
        private void HandleSourceBnStates()
        {
            try
            {
                // Adding jobs and clearing the selection both need at least one selected file.
                if (LstSourceFolderFiles.SelectedItems.Count == 0)
                {
                    btnAddJobs.Enabled = false;
                    btnClearSelection.Enabled = false;
                }
                else
                {
                    btnAddJobs.Enabled = true;
                    btnClearSelection.Enabled = true;
                }

                // Select All needs at least one listed entry.
                if (LstSourceFolderFiles.Items.Count == 0)
                {
                    btnSelectAll.Enabled = false;
                }

                else
                {
                    btnSelectAll.Enabled = true;
                }
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "HandleSourceBnStates", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Function : HandleRemoveJobsBnState
        //---------------------------------------------------------------------
        private void HandleRemoveJobsBnState()
        {
            try
            {
                if (lstBoxJobs.SelectedItems.Count > 0)
                {
                    btnRemove.Enabled = true;
                }

                else
                {
                    btnRemove.Enabled = false;
                }
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "HandleRemoveJobsBnState", exception.StackTrace);
            }
        }

        private void HandleClearStatusBNState()
        {
            try
            {
                // The designer seeds the status list with one resource row. A first row that is
                // blank after trimming counts as a placeholder, so the list is treated as empty.
                if (lstBoxStatus.Items.Count > 0)
                {

                    if (string.IsNullOrEmpty(lstBoxStatus.Items[0].ToString().Trim()))
                    {
                        btnClearStatus.Enabled = false;
                    }
                    else
                    {
                        btnClearStatus.Enabled = true;
                    }
                }
                else
                {
                    btnClearStatus.Enabled = false;
                }
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "HandleClearStatusBNState", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Function : HandleConvertBNState
        //---------------------------------------------------------------------
        private void HandleConvertBNState()
        {
            try
            {
                // When security prompts are on, a forbidden Convert button stays usable, and the
                // check is made on click through IdCheckForUser.
                bool showSecurityPrompt = auth.UseSecurityWarnings(convert.AppName());
                bool isForbidden = auth.IsTheControlForbidden(IDC_BN_CONVERT, ref objSecurityCheck);

                if (isForbidden && !showSecurityPrompt)
                {
                    // A forbidden control is either hidden or disabled, as the authorization
                    // settings say.
                    bool isHidden = auth.IsTheControlHidden(IDC_BN_CONVERT, ref objSecurityCheck);

                    if (isHidden)
                    {
                        btnConvert.Visible = false;
                    }
                    else
                    {
                        btnConvert.Enabled = false;
                    }
                }
                else if (lstBoxJobs.Items.Count > 0)
                {
                    // The jobs list also starts with a designer row. A blank first row means
                    // nothing is queued.
                    if (string.IsNullOrEmpty(lstBoxJobs.Items[0].ToString().Trim()))
                    {
                        btnConvert.Enabled = false;
                    }
                    else
                    {
                        btnConvert.Enabled = true;
                    }
                }
                else
                {
                    btnConvert.Enabled = false;
                }
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "HandleConvertBNState", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Function : ShowEnableJobsItems
        //---------------------------------------------------------------------
        private void ShowEnableJobsItems(bool fShowEnable)
        {
            if (fShowEnable)
            {
                lstBoxJobs.Enabled = true;
                lstBoxJobs.Visible = true;
                // Enabled first, then recomputed by HandleRemoveJobsBnState, so the final state
                // follows the job selection.
                btnRemove.Enabled = true;
                HandleRemoveJobsBnState();
                btnRemove.Visible = true;
            }
            else
            {
                // Hidden and disabled together so the inactive tab's controls take no input.
                lstBoxJobs.Visible = false;
                lstBoxJobs.Enabled = false;
                btnRemove.Visible = false;
                btnRemove.Enabled = false;
            }
        }

        //---------------------------------------------------------------------
        // Function : ShowEnableStatusItems
        //---------------------------------------------------------------------
        private void ShowEnableStatusItems(bool fShowEnable)
        {
            if (fShowEnable)
            {
                lstBoxStatus.Enabled = true;
                lstBoxStatus.Visible = true;
                // Enabled first, then recomputed by HandleClearStatusBNState, so the button ends
                // disabled while the status list holds only its placeholder.
                btnClearStatus.Enabled = true;
                HandleClearStatusBNState();
                btnClearStatus.Visible = true;
            }
            else
            {
                lstBoxStatus.Visible = false;
                lstBoxStatus.Enabled = false;
                btnClearStatus.Visible = false;
                btnClearStatus.Enabled = false;
            }
        }

        //---------------------------------------------------------------------
        // Function : EnableButtons
        //---------------------------------------------------------------------
        public void EnableButtons(bool value)
        {
            try
            {
                // Add Jobs and Clear Selection are always switched together.
                if (value)
                {
                    btnClearSelection.Enabled = true;
                    btnAddJobs.Enabled = true;
                }
                else
                {
                    btnClearSelection.Enabled = false;
                    btnAddJobs.Enabled = false;
                }
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "EnableButtons", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Event handler : btnClose_Click
        //---------------------------------------------------------------------
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves both folder histories and the type indexes before closing; the flag below
                // stops FormClosed from saving again.
                SetSourcePathHistoryList();
                SetDestinationPathHistoryList();
                // Saves positions in the two combos, which PopulateSourceFormatComboBox and
                // ShowDestinationTypeFromRegistry read back as indexes.
                XConvertUtilityClass.SetLastSourceDestinationType(cmbCBSourceType.SelectedIndex, cmbDestType.SelectedIndex);
                regValueSaved = true;
                convert.LogSystemEvent("Application stopped");

                // Close raises FormClosed, which sees regValueSaved and skips saving.
                Close();
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "btnClose_Click", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Event handler : btnSelectAll_Click
        //---------------------------------------------------------------------
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Multi-select is forced on so that every item can be selected.
                LstSourceFolderFiles.MultiSelect = true;

                if (LstSourceFolderFiles.Items.Count > 0)
                {
                    // Buttons are enabled once here. The flag makes the SelectedIndexChanged
                    // events raised by the loop skip their own recomputation.
                    selectAll = true;
                    EnableButtons(true);
                    for (int nPos = 0; nPos < LstSourceFolderFiles.Items.Count; nPos++)
                    {
                        LstSourceFolderFiles.Items[nPos].Selected = true;
                    }
                    // Cleared after the loop so that later selection changes update the buttons
                    // again.
                    selectAll = false;
                    LstSourceFolderFiles.Focus();
                }
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "btnSelectAll_Click", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Event handler : btnAddJobs_Click
        //---------------------------------------------------------------------
        private void btnAddJobs_Click(object sender, EventArgs e)
        {
            try
            {
                MoveFilesToConversionList();
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "btnAddJobs_Click", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Function : MoveFilesToConversionList
        //---------------------------------------------------------------------
        private void MoveFilesToConversionList()
        {
            // Switching to the jobs tab raises the Selecting handler, which shows the jobs
            // controls.
            tabCtrlConvert.SelectedTab = tabPageJobs;
            lstBoxJobs.Enabled = true;

            string sSrcFolder = cmbCBSourceFolder.Text;
            string sdestFolder = cmbDestFolder.Text;

            // The destination is checked before any record is built. If the folder cannot be
            // written, nothing is queued.
            if (!XConvertUtilityClass.IsValidWritableDir(sdestFolder))
            {
                ShowMessage(CommonResourceFile.InvalidDestinationPath);
                return;
            }

            // Both type combos need a selection here; the formats are parsed from their
            // SelectedValue strings.
            var destFormat = XConvertUtilityClass.GetSelectedFormat(cmbDestType.SelectedValue.ToString());
            var srcFormat = XConvertUtilityClass.GetSelectedFormat(cmbCBSourceType.SelectedValue.ToString());

            // A path starting with two backslashes is marked as remote in each record.
            bool fSrcRemote = sSrcFolder.StartsWith(@"\\"); // Source Server
            bool fDestRemote = sdestFolder.StartsWith(@"\\"); // Destination Server

            // Every selected entry is queued; an entry already queued is added again as a new
            // record.
            for (int nPos = 0; nPos < LstSourceFolderFiles.SelectedItems.Count; nPos++)
            {
                // Get the record to be added to the conversion list
                string strExt = Auditing.GetFileExtension(cmbDestType.Text);
                string selectedItem = LstSourceFolderFiles.SelectedItems[nPos].Text;
                // The destination name is the source base name with the destination extension:
                // sample.abc with destination extension xyz becomes sample.xyz.
                string strName = Path.GetFileNameWithoutExtension(selectedItem);
                strName = strName + "." + strExt;

                var record = new FConvertRecord
                {
                    RecordSourceName = selectedItem,
                    RecordSourcePath = sSrcFolder,
                    RecordDestinationName = strName,
                    RecordDestinationPath = sdestFolder,
                    RecordSourceFormat = srcFormat,
                    RecordDestinationFormat = destFormat,
                    RecordStatus = ConversionStatus.NOT_YET_PROCESSED,
                    CheckSourceRemote = fSrcRemote,
                    CheckDestinationRemote = fDestRemote,
                    CheckCommandLineParsing = false,
                    Reserved = 0
                };

                // Add the record to the array ...
                FConvertRecordArray = Auditing.GrowArrayObject(FConvertRecordArray, FConvertRecordArray.Length + 1);
                // Appended after growing by one slot, which keeps the record order matching the
                // row order of the jobs list.
                FConvertRecordArray[FConvertRecordArray.Length - 1] = record;

                // Format the status message to be displayed in the listbox
                string message = sSrcFolder + @"\" + selectedItem + "   -->   " + sdestFolder + @"\" + strName;

                // The blank placeholder row is overwritten by the first job instead of staying
                // above it.
                if (lstBoxJobs.Items != null && lstBoxJobs.Items.Count > 0
                    && lstBoxJobs.Items[0].ToString().Trim().Length == 0)
                {
                    lstBoxJobs.Items[0] = message;
                }

                else
                {
                    lstBoxJobs.Items.Add(message);
                }
            }

            // Handle the button states in the 'Destination' group box
            HandleConvertBNState();
            // Convert is recomputed first, then Remove, since the queue and the selection may both
            // have changed.
            HandleRemoveJobsBnState();
            LstSourceFolderFiles.Focus();
        }

        //---------------------------------------------------------------------
        // Function : LstSourceFolderFiles_SelectedIndexChanged
        //---------------------------------------------------------------------
        private void LstSourceFolderFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Skipped while Select All runs, because that handler has already enabled the
                // buttons.
                if (!selectAll)
                {
                    if (LstSourceFolderFiles.SelectedItems.Count > 0)
                    {
                        EnableButtons(true);
                    }

                    else
                    {
                        EnableButtons(false);
                    }
                }
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "LstSourceFolderFiles_SelectedIndexChanged", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Function : btnClearSelection_Click
        //---------------------------------------------------------------------
        private void btnClearSelection_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing the selection also raises SelectedIndexChanged, which disables the same
                // buttons again.
                EnableButtons(false);
                LstSourceFolderFiles.SelectedItems.Clear();
                // Focus moves to a label so that the list does not keep keyboard focus.
                lblSourceDataType.Focus();
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "btnClearSelection_Click", exception.StackTrace);
            }

        }

        //---------------------------------------------------------------------
        // Function : lstBoxJobs_SelectedIndexChanged
        //---------------------------------------------------------------------
        private void lstBoxJobs_SelectedIndexChanged(System.Object sender, EventArgs e)
        {

            try
            {
                // Both buttons depend on the jobs list, so both are recomputed whenever its
                // selection changes.
                HandleConvertBNState();
                HandleRemoveJobsBnState();
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "lstBoxJobs_SelectedIndexChanged", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Event handler : btnRemove_Click
        //---------------------------------------------------------------------
        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // The number selected at the start caps how many rows this loop removes.
                var listCount = lstBoxJobs.SelectedItems.Count;
                int count = 0;

                while (lstBoxJobs.SelectedItems.Count > 0)
                {
                    // SelectedIndex is the lowest selected row; adding one gives the one-based
                    // position among the non-null record slots.
                    var nPosition = lstBoxJobs.SelectedIndex + 1;
                    int nActualPos = 0;

                    // Walks the slots counting non-null records. For example, with rows 0 to 3 in
                    // slots 1 to 4 and rows 1 and 3 selected, the first pass nulls slot 2, and row
                    // 3 becomes row 2, so the second pass nulls slot 4.
                    for (int index = 0; index < FConvertRecordArray.Length; index++)
                    {
                        if (FConvertRecordArray[index] != null)
                        {
                            nActualPos++;
                            if (nActualPos == nPosition) // Compare the actual position with the selected position
                            {
                                FConvertRecordArray[index] = null;
                                // Removing the row moves the next selected row into a lower index,
                                // which SelectedIndex picks up on the next pass.
                                lstBoxJobs.Items.RemoveAt(lstBoxJobs.SelectedIndex);
                                count++;
                                break;
                            }
                        }
                    }

                    // Stops once as many rows have been removed as were selected at the start.
                    if (count == listCount)
                    {
                        break;
                    }
                }

                // Nothing stays selected after removal, so Remove is disabled.
                btnRemove.Enabled = false;

                // Convert follows whether any rows remain, and an empty jobs list is disabled.
                if (lstBoxJobs.Items.Count > 0)
                {
                    btnConvert.Enabled = true;
                }

                else
                {
                    lstBoxJobs.Enabled = false;
                    btnConvert.Enabled = false;
                }

                if (lstBoxJobs.SelectedItems.Count > 0)
                {
                    lstBoxJobs.SelectedItems.Clear();
                }
                lblDestinationDataType.Focus();
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "btnRemove_Click", exception.StackTrace);
            }

        }

        //---------------------------------------------------------------------
        // Function : ShowMessage
        //---------------------------------------------------------------------
        private void ShowMessage(string message)
        {
            // Every message from this window is shown with the error caption and icon.
            MessageBox.Show(Convert.ToString(message, Thread.CurrentThread.CurrentCulture), Convert.ToString(CommonResourceFile.Errorlabel, Thread.CurrentThread.CurrentCulture),
                MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        //---------------------------------------------------------------------
        // Event handler : btnHelp_Click
        //---------------------------------------------------------------------
        private void btnHelp_Click(System.Object sender, EventArgs e)
        {
            // Topic id passed with HelpNavigator.TopicId to open the converter's help page.
            const string XCONVERT_HELP_ID = "1551";
            string fullHelpFilePath = CommonUtils.GetPlatformHelpFilePath;

            // If the help file is missing, an error message is shown instead.
            if (File.Exists(fullHelpFilePath))
            {
                Help.ShowHelp(this, fullHelpFilePath, HelpNavigator.TopicId, XCONVERT_HELP_ID);
            }

            else
            {
                ShowMessage(CommonResourceFile.HelpFileError);
            }
        }

        //---------------------------------------------------------------------
        // Event handler : LstSourceFolderFiles_ColumnClick
        //---------------------------------------------------------------------

        private void LstSourceFolderFiles_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Both branches reverse Order. The else branch also switches the sort column to the
            // clicked one.
            try
            {
                // Determine if clicked column is already the column that is being sorted.
                if (e.Column == lvic.SortColumn)
                {
                    // Reverse the current sort direction for this column.
                    if (lvic.Order == SortOrder.Ascending)
                    {
                        lvic.Order = SortOrder.Descending;
                    }
                    else
                    {
                        lvic.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    // Set the column number that is to be sorted default to ascending.
                    lvic.SortColumn = e.Column;
                    if (lvic.Order == SortOrder.Ascending)
                    {
                        lvic.Order = SortOrder.Descending;
                    }
                    else
                    {
                        lvic.Order = SortOrder.Ascending;
                    }
                }
                // Perform the sort with these new sort options.
                LstSourceFolderFiles.Sort();
                // Put back to 0 after every sort. A later click on any column other than the first
                // takes the else branch, so each click reverses the direction whichever column is
                // clicked.
                lvic.SortColumn = 0;
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "LstSourceFolderFiles_ColumnClick", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Event handler : btnConvert_Click
        //---------------------------------------------------------------------
        private void btnConvert_Click(object sender, EventArgs e)
        {
            try
            {
                // The user check gets the prompt flag and a caption. A false result returns and
                // leaves the queue untouched.
                bool showSecurityPrompt = auth.UseSecurityWarnings(convert.AppName());
                bool userAllowed = auth.IdCheckForUser(IDC_BN_CONVERT, showSecurityPrompt, ref objSecurityCheck, "Authorize Convert", "");

                if (!userAllowed)
                {
                    return;
                }

                // Switches to the status tab and its controls before converting, so the results
                // appear where the user is looking.
                tabCtrlConvert.SelectedTab = tabPageStatus;
                ShowEnableJobsItems(false);
                ShowEnableStatusItems(true);
                DoConversion();
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "btnConvert_Click", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Event handler : FileConverter_Shown
        //---------------------------------------------------------------------
        private void FileConverter_Shown(object sender, EventArgs e)
        {
            try
            {
                // By now Load has bound the source combo. The cast is done only when SelectedValue
                // is a ConvertFileFormat.
                if (cmbCBSourceType.SelectedValue.GetType() == typeof(ConvertFileFormat))
                {
                    SrcFormat = (ConvertFileFormat)cmbCBSourceType.SelectedValue;
                }

                // newload is already false here, so this picks the first destination; the next
                // line replaces it with the saved index.
                PopulateDestFormatComboBox(SrcFormat);
                cmbDestType.SelectedIndex = XConvertUtilityClass.ShowDestinationTypeFromRegistry(cmbDestType.Items.Count);
                // The first conversion then records only settings changed since start.
                SetArrWithCurrentValues(ref m_arrOldValueForCFR);
                // Shown is raised once, so the study is asked for once per start.
                ShowDataSetList();
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "FileConverter_Shown", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Function : ShowDataSetList
        //---------------------------------------------------------------------
        private void ShowDataSetList()
        {
            // Nothing is asked for when no database is configured.
            if (Auditing.IsDatabaseConfigured())
            {
                bool showSecurityPrompt = auth.UseSecurityWarnings(convert.AppName());
                bool userAllowed = auth.IdCheckForUser(ID_DATASET_SELECTION, showSecurityPrompt, ref objSecurityCheck, "Authorize Add", "");
                // A denied user gets no study dialog; the window stays open without a study in its
                // title.
                if (!userAllowed)
                {
                    return;
                }

                FormDataSetListDialog datasetDialog = new FormDataSetListDialog();

                // The New button is hidden only when it is forbidden, prompts are off, and the
                // control is set to be hidden.
                bool isForbidden = auth.IsTheControlForbidden(ID_DATASET_NEW, ref objSecurityCheck);
                if (isForbidden && !showSecurityPrompt)
                {
                    datasetDialog.HideNewButton = auth.IsTheControlHidden(ID_DATASET_NEW, ref objSecurityCheck);
                }

                datasetDialog.ShowDialog();

                // Closing the study dialog closes this window as well. FormClosed then saves the
                // settings, since regValueSaved is still false.
                if (datasetDialog.CLOSED)
                {
                    this.Close();
                }
                else
                {
                    // Appends the chosen study to the title that InitialiseControlValues set
                    // during Load.
                    this.Text += " - Study: " + datasetDialog.DataSetName;
                }
            }
        }

        //---------------------------------------------------------------------
        // Function : DoConversion
        //---------------------------------------------------------------------
        private void DoConversion()
        {
            try
            {
                // In CFR mode the setting changes are recorded before the conversion runs.
                if (Auditing.IsCFR)
                {
                    ProduceHistoryDiffList();
                }

                // Shown modally and kept off the taskbar; the code below runs only after the
                // dialog closes.
                scStatus = new FileConverterStatus(FConvertRecordArray) {ShowInTaskbar = false};
                scStatus.ShowDialog();

                // Log the activity done to the CFR db ...
                Auditing.LogToCFRDatabase(FConvertRecordArray);

                // Runs after the database logging because PostConversion replaces
                // FConvertRecordArray with only the unfinished records.
                PostConversion();

                // The queue and the status list have both changed, so both buttons are recomputed.
                HandleConvertBNState();
                HandleClearStatusBNState();
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "DoConversion", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Function : PostConversion
        //---------------------------------------------------------------------
        private void PostConversion()
        {
            lstBoxStatus.Enabled = true;
            // Starts with one null slot, the same layout as FConvertRecordArray.
            TemporaryFConvertRecordArray = new FConvertRecord[1];

            for (int index = 0; index < FConvertRecordArray.Length; index++)
            {
                if (FConvertRecordArray[index] != null)
                {
                    // Finished records get a status row with the success or error prefix and are
                    // then dropped from the queue.
                    if (FConvertRecordArray[index].RecordStatus == ConversionStatus.CONVERSION_SUCCESS)
                    {
                        ReportMessage(m_sSuccessFormat, FConvertRecordArray[index]);
                    }
                    else if (FConvertRecordArray[index].RecordStatus == ConversionStatus.CONVERSION_FAILED)
                    {
                        ReportMessage(m_sErrorFormat, FConvertRecordArray[index]);
                    }
                    else
                    {
                        // Records in any other state are carried over to be queued again.
                        TemporaryFConvertRecordArray = Auditing.GrowArrayObject(TemporaryFConvertRecordArray, TemporaryFConvertRecordArray.Length + 1);
                        TemporaryFConvertRecordArray[TemporaryFConvertRecordArray.Length - 1] = FConvertRecordArray[index];
                    }
                }
            }

            // Clearing also removes the placeholder row, so an empty queue leaves the jobs list
            // truly empty and Convert is disabled.
            lstBoxJobs.Items.Clear();
            FConvertRecordArray = new FConvertRecord[1];

            // The layout is the same as the scratch array: with two leftover records it holds
            // null, A, B, and the rebuilt array grows to 2 for A at slot 1 and to 3 for B at slot
            // 2.
            for (int index = 0; index < TemporaryFConvertRecordArray.Length; index++)
            {
                if (TemporaryFConvertRecordArray[index] != null)
                {
                    FConvertRecordArray = Auditing.GrowArrayObject(FConvertRecordArray, FConvertRecordArray.Length + 1);
                    // Slot indexes line up because both arrays start with the same null slot and
                    // grow one slot per record.
                    FConvertRecordArray[index] = TemporaryFConvertRecordArray[index];

                    // Format the status message to be displayed in the listbox
                    string message = string.Format("{0}{1}{2}{3}{4}{5}{6}",
                        TemporaryFConvertRecordArray[index].RecordSourcePath, @"\",
                        TemporaryFConvertRecordArray[index].RecordSourceName, "   -->   ",
                        TemporaryFConvertRecordArray[index].RecordDestinationPath, @"\",
                        TemporaryFConvertRecordArray[index].RecordDestinationName);
                    // The row text uses the same path format as MoveFilesToConversionList.
                    lstBoxJobs.Items.Add(message);
                }
            }

            // The jobs list stays disabled until the jobs tab is selected again.
            lstBoxJobs.Enabled = false;
            tabCtrlConvert.SelectedTab = tabPageStatus;
        }

        //---------------------------------------------------------------------
        // Function : ReportMessage
        //---------------------------------------------------------------------
        private void ReportMessage(string status, FConvertRecord record)
        {
            // A null record adds nothing.
            if (record != null)
            {
                // Format the status message to be displayed in the listbox
                string message = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
                                status, new string(' ', 2),
                                record.RecordSourcePath + @"\",
                                record.RecordSourceName, new string(' ', 2), "to", new string(' ', 2), 
                                record.RecordDestinationPath + @"\", record.RecordDestinationName);
                AddMessageToStatusList(message);

                // A record's error text, if any, goes on its own row under the record.
                if (!string.IsNullOrEmpty(record.RecordError))
                {
                    lstBoxStatus.Items.Add(record.RecordError);
                }
                // A row of 250 dashes separates one record's rows from the next.
                lstBoxStatus.Items.Add(new string('-', 250));
                // Refresh repaints the list right away.
                lstBoxStatus.Refresh();
            }
        }

        //---------------------------------------------------------------------
        // Function : AddMessageToStatusList
        //---------------------------------------------------------------------
        private void AddMessageToStatusList(string message)
        {
            // Overwrites the blank placeholder row if there is one; otherwise appends.
            if (lstBoxStatus.Items.Count > 0)
            {
                if (string.IsNullOrEmpty(lstBoxStatus.Items[0].ToString().Trim()))
                {
                    lstBoxStatus.Items[0] = message;
                    return;
                }
                lstBoxStatus.Items.Add(message);
            }
            else
            {
                lstBoxStatus.Items.Add(message);
            }
        }

        /// <summary>
        /// Builds one history record for each audited setting whose text differs from the baseline,
        /// and sends them all to the CFR utility in a single call.
        /// </summary>
        private void ProduceHistoryDiffList()
        {
            STT_UI[] arrNewValue = null;

            var objBase = new DBHistoryRecord();
            var objColl = new DBHistoryCollection();

            // Common audit fields are filled once and shared by every change recorded in this
            // pass.
            Auditing.GetAuditingCommonInfo(ref objBase);

            // Row values are fixed to NA; only OldValue, NewValue, ItemChanged and ChangeType
            // differ between changes.
            objBase.OldRow = "NA";
            objBase.NewRow = "NA";

            // The current values use the same four slots as the baseline, and the loop matches
            // them by index.
            SetArrWithCurrentValues(ref arrNewValue);

            int nNewSize = arrNewValue.Length;

            var oldSTT_UI = new STT_UI();

            for (int index = 0; index < nNewSize; index++)
            {
                // Without a baseline the old value is empty, so every setting with non-empty text
                // is recorded.
                oldSTT_UI.sData = "";

                if (m_arrOldValueForCFR != null)
                {
                    oldSTT_UI = m_arrOldValueForCFR[index];
                }

                STT_UI newSTT_UI = arrNewValue[index];

                string sOldData = oldSTT_UI.sData;
                string sNewData = newSTT_UI.sData;

                // The comparison ignores case, so C:\Data and c:\data record no change. C:\A
                // against C:\B records one Modify change for the source data folder.
                if (String.Compare(sOldData, sNewData, true, CultureInfo.CurrentCulture) != 0)
                {
                    objBase.OldValue = sOldData;
                    objBase.NewValue = sNewData;
                    objBase.ItemChanged = newSTT_UI.sItemChanged;
                    objBase.ChangeType = newSTT_UI.sType;

                    objColl.Add(objBase);
                    if (m_arrOldValueForCFR != null)
                    {
                        // The baseline takes the new value, so the next conversion records only
                        // later changes.
                        m_arrOldValueForCFR[index] = newSTT_UI;
                    }
                }
            }
            // Called even when nothing changed, with a count of 0.
            XcaliburConvert.ObjCfrUtility.AddHistoryRecords(objColl, objColl.Count);
        }

        //---------------------------------------------------------------------
        // Function : SetArrWithCurrentValues
        //--------------------------------------------------------------------- 
        private void SetArrWithCurrentValues(ref STT_UI[] arr)
        {
            try
            {
                // change to total controls changed, if new control added change it !
                arr = new STT_UI[4];

                // STT_UI is a struct, so each assignment into arr stores a copy, and reusing
                // sttEntity afterwards leaves earlier slots unchanged.
                var sttEntity = new STT_UI {
                    sData = cmbCBSourceType.Text,
                    sItemChanged = "Source data type",
                    sType = "Modify"
                };

                // Slot order is source type, source folder, destination type, destination folder;
                // ProduceHistoryDiffList depends on this order.
                arr[0] = sttEntity;

                sttEntity.sData = cmbCBSourceFolder.Text;
                sttEntity.sItemChanged = "Source data folder";
                sttEntity.sType = "Modify";
                arr[1] = sttEntity;

                sttEntity.sData = cmbDestType.Text;
                sttEntity.sItemChanged = "Destination data type";
                sttEntity.sType = "Modify";
                arr[2] = sttEntity;

                sttEntity.sData = cmbDestFolder.Text;
                sttEntity.sItemChanged = "Destination data folder";
                sttEntity.sType = "Modify";
                arr[3] = sttEntity;
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "SetArrWithCurrentValues", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Event handler : btnClearStatus_Click
        //---------------------------------------------------------------------
        private void btnClearStatus_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing also removes the placeholder row, so the state check below disables the
                // button.
                lstBoxStatus.Items.Clear();
                HandleClearStatusBNState();
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "btnClearStatus_Click", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Event handler : tabCtrlConvert_Selecting
        //---------------------------------------------------------------------
        private void tabCtrlConvert_Selecting(object sender, TabControlCancelEventArgs e)
        {
            try
            {
                // Index 0 shows the jobs controls and hides the status ones, and 1 does the
                // reverse; other indexes change nothing.
                switch (tabCtrlConvert.SelectedIndex)
                {
                    case 0:
                        ShowEnableStatusItems(false);
                        ShowEnableJobsItems(true);
                        break;

                    case 1:
                        ShowEnableJobsItems(false);
                        ShowEnableStatusItems(true);
                        break;
                }
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "tabCtrlConvert_Selecting", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Event handler : FileConverter_FormClosed
        //---------------------------------------------------------------------
        private void FileConverter_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Saves only when the Close button has not done so already, which covers closing
                // from the title bar and the close started by ShowDataSetList.
                if (!regValueSaved)
                {
                    SetSourcePathHistoryList();
                    SetDestinationPathHistoryList();
                    XConvertUtilityClass.SetLastSourceDestinationType(cmbCBSourceType.SelectedIndex, cmbDestType.SelectedIndex);
                }
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "FileConverter_FormClosed", exception.StackTrace);
            }
        }

        //---------------------------------------------------------------------
        // Function : InitialiseControlValues
        //---------------------------------------------------------------------
        private void InitialiseControlValues()
        {
            try
            {
                // Replaces the texts applied from the form's resources with those of the shared
                // resource file, including the window title.
                Text = CommonResourceFile.FileConverter;

                grpSource.Text = CommonResourceFile.grpSource;
                lblSourceDataType.Text = CommonResourceFile.lblSourceDataType;
                lblSourceFolder.Text = CommonResourceFile.lblSourceFolder;
                btnBrowseSource.Text = CommonResourceFile.btnBrowseSource;
                btnSelectAll.Text = CommonResourceFile.btnSelectAll;
                btnClearSelection.Text = CommonResourceFile.btnClearSelection;
                btnAddJobs.Text = CommonResourceFile.btnAddJobs;

                grpDestination.Text = CommonResourceFile.grpDestination;
                lblDestinationFolder.Text = CommonResourceFile.lblDestinationFolder;
                lblDestinationDataType.Text = CommonResourceFile.lblDestinationDataType;
                btnDestBrowseFolder.Text = CommonResourceFile.btnDestBrowseFolder;
                btnRemove.Text = CommonResourceFile.btnRemove;
                btnClearStatus.Text = CommonResourceFile.btnClearStatus;
                btnConvert.Text = CommonResourceFile.btnConvert;
                btnClose.Text = CommonResourceFile.btnClose;
                btnHelp.Text = CommonResourceFile.btnHelp;
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "InitialiseControlValues", exception.StackTrace);
            }
        }

        private void LstSourceFolderFiles_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Only a left double-click queues files, and it queues every selected entry, not
                // just the one clicked.
                if (e.Button == MouseButtons.Left)
                {
                    MoveFilesToConversionList();
                }
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "LstSourceFolderFiles_MouseDoubleClick", exception.StackTrace);
            }
        }

        private void cmbCBSourceFolder_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                // Fires only for a selection the user makes. The list is cleared first, so a
                // folder that no longer exists leaves it empty.
                var folder = cmbCBSourceFolder.Text;
                LstSourceFolderFiles.Items.Clear();
                if (Directory.Exists(folder))
                {
                    InitializeSourceFromPath(folder);
                    HandleSourceBnStates();
                }
                // Focus goes back to the combo after the refresh.
                cmbCBSourceFolder.Focus();
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "cmbCBSourceFolder_SelectedIndexChanged", exception.StackTrace);
            }
        }

        private void cmbCBSourceType_SelectionChangeCommitted(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Fallback used when SelectedValue is not a ConvertFileFormat.
                ConvertFileFormat sourceFormat = ConvertFileFormat.ANDI_MS;

                if (cmbCBSourceType.SelectedValue.GetType() == typeof(ConvertFileFormat))
                {
                    sourceFormat = (ConvertFileFormat)cmbCBSourceType.SelectedValue;
                }
                // The destination types are rebuilt for the new source, and the first entry is
                // chosen because newload is false.
                PopulateDestFormatComboBox(sourceFormat);
                // The file list is reloaded because the extension it filters on comes from the new
                // source type.
                OnSelchangeCbSourceFolder();
                HandleSourceBnStates();
                cmbCBSourceType.Focus();
            }
            catch (XConvertException exception)
            {
                XConvertUtilityClass.LogErrors("FileConverter.cs", "cmbCBSourceType_SelectedIndexChanged", exception.StackTrace);
            }
        }

        private void lstBoxStatus_KeyUp(object sender, KeyEventArgs e)
        {
            // Only Ctrl+C with no other modifier copies.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                string statusText = "";
                int count = lstBoxStatus.Items.Count;
                for (int i = 0; i < count; i++)
                {
                    // Every row is copied, separators and error rows included, each ending with a
                    // line break.
                    statusText = statusText + lstBoxStatus.Items[i].ToString() + Environment.NewLine;
                }
                // The clipboard is set only when there is text, since Clipboard.SetText rejects an
                // empty string.
                if (!string.IsNullOrEmpty(statusText))
                {
                    Clipboard.SetText(statusText);
                }
            }
        }
    }
}
