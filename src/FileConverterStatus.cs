using System;
using System.Windows.Forms;
using BrimerelFisher.Foundation.FConvert;
using System.Threading;
using System.IO;
using FileConverter.Classes;
using System.Globalization;
using FileConverter.Resources;


namespace FileConverter
{
    /// <summary>
    /// Demonstrates to the user what file is currently being converted
    /// </summary>
    public partial class FileConverterStatus : Form
    {
        #region DefinitionSection
        private const int MAXLENGTH=70;
        #endregion
        #region VariableSection

        private bool m_bAbortConversion;
        private FConvertRecord[] localArray;
        private FConvertRecord pConvRecord;
        private Thread m_pConversionThread;
        private int maximumValue;
        private string m_source = System.String.Empty;
        private string m_dest = System.String.Empty;
     

        #endregion
        #region PropertySection
        public string SourcePathAndName
        {
            get { return m_source; }
            set { m_source = value; }
        }
        public string DestinationPathName
        {
            get { return m_dest; }
            set { m_dest = value; }
        }
        public bool AbortConversion
        {
            get { return m_bAbortConversion; }
            set { m_bAbortConversion = value; }
        }

        public System.Text.StringBuilder ResultString
        {
            get { return resultString; }
            set { resultString = value; }
        }
        System.Text.StringBuilder resultString = new System.Text.StringBuilder();     
        #endregion
        #region PublicMethodSection

        /// <summary>
        /// Constructor for the FileConverterStatus form.
        /// </summary>
        /// <param name="convertArrayObject"></param>
        public FileConverterStatus(FConvertRecord[] convertArrayObject)
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                localArray = convertArrayObject;
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("FileConverterStatus.cs", "FileConverterStatus", ex.StackTrace);
            }

        }
        #endregion
        #region EventsSection
        private void FileConverterStatus_Load(object sender, EventArgs e)
        {
            try
            {
                InitialiseControlValues();
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("FileConverterStatus.cs", "FileConverterStatus_Load", ex.StackTrace);
            }
        }
        /// <summary>
        /// Initialising the label and title with properties file 
        /// </summary>
        private void InitialiseControlValues()
        {
            try
            {
                this.Text = CommonResourceFile.FileConverterStatus;
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("FileConverterStatus.cs", "InitialiseControlValues", ex.StackTrace);
            }
        }
        /// <summary>
        /// Change the value of the <c>m_bAbortConversion</c> data member to True
        /// to stop the conversion process.
        /// </summary>
        /// <param name="sender">Object that fires the event</param>
        /// <param name="e">Event Arguments</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // The flag is set first so the worker stops at its next check. The button is
                // disabled so a second click can't run this again.
                m_bAbortConversion = true;
                btnConversionCancel.Enabled = false;
                // The dialog is hidden straight away so the user sees the cancel at once, before
                // the thread stops and the form closes.
                this.Hide();

                // The worker finishes the file it is converting, sees the flag and stops.
                if (m_pConversionThread.IsAlive)
                {
                    m_pConversionThread.Join();
                }
                Close();
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("FileConverterStatus.cs", "btnCancel_Click", ex.StackTrace);
            }
        }
        /// <summary>
        /// Trigger the file conversion process 
        /// when the Progress bar form loads up.
        /// </summary>
        private void FileConverterStatus_Shown(object sender, EventArgs e)
        {
            try
            {
                // The button is redrawn before the work starts so Cancel shows at once, while the
                // rest of the dialog is still being set up.
                btnConversionCancel.Refresh();

                //Set the properties of the progress bar
                prgsBar.Visible = true;
                // The bar runs from 1 up to the number of non-null records. Null entries are
                // skipped here and in the conversion loop, so both count the same files.
                prgsBar.Minimum = 1;

                for (int i = 0; i < localArray.Length; i++)
                {
                    if (localArray[i] != null)
                    {
                        maximumValue = maximumValue + 1;
                    }
                }

                prgsBar.Maximum = maximumValue;
                prgsBar.Value = 1;
                prgsBar.Step = 1;

                //Initiate a new thread to do our file conversion  
                m_pConversionThread = new Thread(DoFileConversion);
                m_pConversionThread.Start();
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("FileConverterStatus.cs", "FileConverterStatus_Shown", ex.StackTrace);
            }
        }
        #endregion
        #region HelperMethodSection
        /// <summary>
        /// Uses a new thread to do the conversion code thus enabling the 
        /// progress bar to be able to continously update itself.
        /// </summary>
        private void DoFileConversion()
        {
            //Cycle through the list and check to see if the AbortConversion 
            //property is set to false
            //Also need to populate the member variable from/to file names with the
            //right values.
            try
            {
                for (int i = 0; i < localArray.Length; i++)
                {
                    if (localArray[i] != null)
                    {
                        pConvRecord = localArray[i];
                        SourcePathAndName = pConvRecord.RecordSourcePath + "\\" + pConvRecord.RecordSourceName;
                        DestinationPathName = pConvRecord.RecordDestinationPath + "\\" + pConvRecord.RecordDestinationName;
                        SetLabelText(m_source, m_dest);
                        try
                        {

                            // The flag is checked before each conversion, so a cancel takes effect
                            // between files and never interrupts FConvertDoConversion.
                            if (m_bAbortConversion)
                            {
                                m_pConversionThread.Abort();
                                break;
                            }

                            FConvertClass.FConvertDoConversion(pConvRecord);
                        }
                        catch (XConvertException ex)
                        {
                            XConvertUtilityClass.LogErrors("FileConverterStatus.cs", "DoFileConversion", ex.StackTrace);
                        }

                        //File conversion complete(either success or failure)					
                        //Bump up the progress bar up by one
                        SetProgressBar(maximumValue);
                        pConvRecord = null;
                        if (m_pConversionThread.IsAlive)
                        {
                            // Each file holds the dialog for at least one second, so its name
                            // stays readable even when the conversion is quick.
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                }
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("FileConverterStatus.cs", "DoFileConversion", ex.StackTrace);
            }
        }
        private delegate void SetLabelTextDelegate(string source, string destination);
        /// <summary>
        /// Set the source and destination file details
        /// which is currently being converted 
        /// in the Status Dialog. 
        /// </summary>
        /// <param name="source">Source path and file name being converted"</param>
        /// <param name="destination">"Destination path and file name being converted"</param>

        private void SetLabelText(string source, string destination)
        {
            // Control text may only be set on the UI thread, so calls from the conversion thread
            // are reposted with BeginInvoke and return at once.
            if (this.InvokeRequired)
            {
                SetLabelTextDelegate dlg = new SetLabelTextDelegate(SetLabelText);
                this.BeginInvoke(dlg, source, destination);
                return;
            }

            // The labels show the paths passed in, those of the file the call was made for. Paths
            // over MAXLENGTH (70) characters are cut to the file name alone, so a long folder path
            // is never shown.
            if (source.Length > MAXLENGTH)
            {
                source = Path.GetFileName(source);
            }
            lblStatusFrom.Text = System.Convert.ToString("Converting ", CultureInfo.CurrentCulture) + source + System.Convert.ToString(" File ", CultureInfo.CurrentCulture);

            if (destination.Length > MAXLENGTH)
            {
                destination = Path.GetFileName(destination);
            }
            lblStatusTo.Text = System.Convert.ToString("To ", CultureInfo.CurrentCulture) + destination;

            lblStatusFrom.Refresh();
            lblStatusTo.Refresh();
        }
        private delegate void SetProgressBarDelegate(int maximum);
        private void SetProgressBar(int maximum)
        {
            // Calls from the conversion thread are queued to the UI thread with BeginInvoke, so
            // the worker never waits for the bar to redraw.
            if (this.InvokeRequired)
            {
                SetProgressBarDelegate dlg = new SetProgressBarDelegate(SetProgressBar);
                this.BeginInvoke(dlg, maximum);
                return;
            }
            // Value starts at 1 and moves by one per finished file until it equals the count of
            // non-null records, and then the dialog closes. With 3 records it goes 1 to 2, then 2
            // to 3, and the third call sees 3 equal to 3 and closes. The last file therefore
            // closes the dialog rather than filling the bar.
            if (prgsBar.Value != maximum)
            {
                prgsBar.Value += 1;
                prgsBar.Refresh();
            }
            else
            {
                this.Hide();
                Close();
            }
        }
        #endregion
    }
}
