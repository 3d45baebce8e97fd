using FileConverter.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using BrimerelFisher.Foundation.Auditing.CFRDBResources;
using BrimerelFisher.Foundation.Auditing.CFRUtil;
using BrimerelFisher.Foundation.Auditing.CommonUtil;
using FileConverter.Resources;

namespace FileConverter
{
    /// <summary>
    /// Form for diaplying saved datasets.
    /// </summary>
    public class FormDataSetListDialog : Form
    {
        #region Private Fields
        /// <summary>
        /// To check whether the page is Closed or not
        /// </summary>
        private bool isClosed;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private Button btnStudyNameSelectorNew;
        private Label lblStudy;
        private ListBox lstDataSet;
        private Button btnStudyNameSelectorOk;
        private Button btnStudyNameSelectorHelp;
        private Button btnStudyNameSelectorExit;

        /// <summary>
        /// Dataset name Variable.
        /// </summary>
        private string datasetName = string.Empty;

        /// <summary>
        /// Stores values from the audit DB.
        /// </summary>
        private CFRUtility objCfr = new CFRUtility();

        /// <summary>
        /// Instance of Brimerel specific List
        /// </summary>
        private BrimerelXcaliburList list = new BrimerelXcaliburList();

        #endregion Private Fields

        #region Public Property

        /// <summary>
        /// looks for whether the page has been closed.
        /// </summary>
        [System.CLSCompliant(false)]
        public bool CLOSED
        {
            // True only after Exit is used. OK closes the form without setting it, so callers can
            // tell the two ways of closing apart.
            get
            {
                return this.isClosed;
            }
        }

        /// <summary>
        /// Gets or sets the dataset name.
        /// </summary>
        /// <value>The dataset name.</value>
        public string DataSetName
        {
            get
            {
                return this.datasetName;
            }

            set
            {
                this.datasetName = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [hide new button]
        /// Sets the local variable for hiding New Button
        /// </summary>
        /// <value><c>true</c> if [hide new button]; otherwise, <c>false</c>.</value>
        public bool HideNewButton { private get; set; }
        #endregion Public Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FormDataSetListDialog"/> class.
        /// </summary>
        public FormDataSetListDialog()
        {
            // Only XConvertException is caught and logged here. Any other exception from building
            // the controls reaches the caller.
            try
            {
                this.InitializeComponent();
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("FormDataSetListDialog.cs", "FormDataSetListDialog", ex.StackTrace);
            }
        }

        #endregion Constructor

        #region Event Handler

        /// <summary>
        /// Handles the Click event of the btnExit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnExit_Click(object sender, EventArgs e)
        {
            try
            {
                // Set before Close so the flag is already true when the caller reads CLOSED after
                // the form has gone.
                this.isClosed = true;
                this.Close();
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("FormDataSetListDialog.cs", "btnExit_Click", ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnNew control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnNew_Click(object sender, EventArgs e)
        {
            try
            {
                // A fresh dialog each time, so NewComment starts empty and stays empty if the user
                // cancels or gives a blank name.
                FormNewComment formNewComment = new FormNewComment();
                formNewComment.ShowDialog();

                bool unique = true;

                // An empty result means nothing was entered. Nothing is added and no message is
                // shown here.
                if (!string.IsNullOrEmpty(formNewComment.NewComment))
                {
                    if (this.lstDataSet.Items.Count > 0)
                    {
                        foreach (string item in this.lstDataSet.Items)
                        {
                            // Comparison is ordinal and ignores case, so "Study1" and "STUDY1"
                            // count as the same name. A duplicate is rejected before anything is
                            // written to the audit database.
                            if (string.Equals(formNewComment.NewComment, item, StringComparison.OrdinalIgnoreCase))
                            {
                                unique = false;
                                break;
                            }
                        }
                    }

                    if (unique)
                    {
                        // The name is added to the list, kept as the chosen name, then stored in
                        // the audit database, in that order. The list is not sorted, so the new
                        // entry is last and the selection below lands on it.
                        this.lstDataSet.Items.Add(formNewComment.NewComment);
                        this.datasetName = formNewComment.NewComment;
                        this.objCfr.AddDataSetName(this.datasetName);
                        this.lstDataSet.SelectedIndex = this.lstDataSet.Items.Count - 1;
                    }
                    else
                    {
                        MessageBox.Show(
                            Convert.ToString(CommonResourceFile.ErrorNameExists, Thread.CurrentThread.CurrentCulture),
                            Convert.ToString(CommonResourceFile.Errorlabel, Thread.CurrentThread.CurrentCulture),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Hand,
                            MessageBoxDefaultButton.Button1);
                    }
                }

                formNewComment.Dispose();
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("FormDataSetListDialog.cs", "btnNew_Click", ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the Load event of the FormDataSetListDialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void FormDataSetListDialog_Load(object sender, EventArgs e)
        {
            // HideNewButton is applied at load, so it replaces any visibility set earlier through
            // SetNewButton.
            if (this.HideNewButton)
            {
                this.btnStudyNameSelectorNew.Visible = false;
            }
            else
            {
                this.btnStudyNameSelectorNew.Visible = true;
            }

            try
            {
                this.InitialiseControlValues();

                // A null placeholder is added so that slot 0 exists; the names are read back from
                // that slot after the call.
                object[] array = null;

                this.list.Add(array);

                long lCount = 0;

                this.objCfr.GetDBDataSetNames(ref lCount, ref this.list);
                array = (object[])this.list[0];
                if (array != null)
                {
                    for (int i = 0; i < array.Length; i++)
                    {
                        // Entries that are blank or only whitespace are skipped; other entries are
                        // added as they come, without trimming.
                        if (!string.IsNullOrEmpty(array[i].ToString().Trim()))
                        {
                            this.lstDataSet.Items.Add(array[i]);
                        }
                    }
                }

                // The preselected name comes from XConvertUtilityClass. If the list holds an exact
                // match, it is moved to the top and selected. If not, datasetName still holds this
                // name but nothing is selected, so OK refuses until the user picks an entry.
                datasetName = XConvertUtilityClass.NewGetNewDataSetName;

                if (this.lstDataSet.Items.Count > 0 && this.lstDataSet.Items.Contains(datasetName))
                {
                    this.lstDataSet.Items.Remove(datasetName);
                    this.lstDataSet.Items.Insert(0, datasetName);
                    // datasetName already holds this name, so it agrees with the selection without
                    // waiting for a click.
                    this.lstDataSet.SelectedItem = datasetName;
                }
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("FormDataSetListDialog.cs", "FormDataSetListDialog_Load", ex.StackTrace);
            }
        }

        #endregion Event Handler

        #region Private Members

        /// <summary>
        /// Initialises the control values.
        /// </summary>
        private void InitialiseControlValues()
        {
            try
            {
                this.Text = CommonResourceFile.FormDataSetListDialog;
                lblStudy.Text = CommonResourceFile.lblStudy;
                btnStudyNameSelectorOk.Text = CommonResourceFile.btnStudyNameSelectorOk;
                btnStudyNameSelectorNew.Text = CommonResourceFile.btnStudyNameSelectorNew;
                btnStudyNameSelectorHelp.Text = CommonResourceFile.btnStudyNameSelectorHelp;
                btnStudyNameSelectorExit.Text = CommonResourceFile.btnStudyNameSelectorExit;
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("FormDataSetListDialog.cs", "InitialiseControlValues", ex.StackTrace);
            }
        }
        #endregion Private Members

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            WindowsImpersonationContext context = null;

            try
            {
                // An entry must be selected. The name written is datasetName, which changes only
                // through the DataSetName setter, a selection in the list, New and load.
                if (this.lstDataSet.SelectedIndex > -1)
                {
                    // Impersonate(IntPtr.Zero) reverts the thread to the process identity while
                    // the name is written. Undo restores the previous identity before the form
                    // closes.
                    context = WindowsIdentity.Impersonate(IntPtr.Zero);
                    XConvertUtilityClass.WriteDataSetName(this.datasetName);
                    context.Undo();
                    this.Close();
                }
                else
                {
                    MessageBox.Show(
                        Convert.ToString(CommonResourceFile.ErrorNoStudyList, Thread.CurrentThread.CurrentCulture),
                        Convert.ToString(CommonResourceFile.Errorlabel, Thread.CurrentThread.CurrentCulture),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand,
                        MessageBoxDefaultButton.Button1);
                }
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("FormDataSetListDialog.cs", "btnOk_Click", ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnHelp control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            string helpPath = CommonUtils.GetPlatformHelpFilePath;

            if (File.Exists(helpPath))
            {
                Help.ShowHelp(this, helpPath, "/Disk_Space_Dialog_Box.htm");
            }
            else
            {
                MessageBox.Show(
                    Convert.ToString(CommonResourceFile.HelpFileError, Thread.CurrentThread.CurrentCulture),
                    Convert.ToString(CommonResourceFile.Errorlabel, Thread.CurrentThread.CurrentCulture),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand,
                    MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.DefaultDesktopOnly);
            }
        }

        /// <summary>
        /// Sets the new button.
        /// Method is called from the parent controller(Get Data/Control Panel)
        /// to make the New button disabled in the Dataset Dialog
        /// </summary>
        /// <param name="isForbidden">if set to <c>true</c> [is forbidden].</param>
        /// <param name="isHidden">if set to <c>true</c> [is hidden].</param>
        public void SetNewButton(bool isForbidden, bool isHidden)
        {
            try
            {
                // Passing true enables and shows the button. The Visible value set here is
                // replaced at load by HideNewButton.
                this.btnStudyNameSelectorNew.Enabled = isForbidden;
                this.btnStudyNameSelectorNew.Visible = isHidden;
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("FormDataSetListDialog.cs", "SetNewButton", ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the lstDataSet control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lstDataSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps datasetName in step with the entry selected by mouse or keyboard. A change
            // that leaves no entry selected keeps the previous name.
            if (null != this.lstDataSet.Items && this.lstDataSet.Items.Count > 0 && this.lstDataSet.SelectedItem != null)
            {
                this.datasetName = this.lstDataSet.SelectedItem.ToString();
            }
        }

        #region Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls of the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormDataSetListDialog));
            this.btnStudyNameSelectorNew = new Button();
            this.lblStudy = new Label();
            this.lstDataSet = new ListBox();
            this.btnStudyNameSelectorOk = new Button();
            this.btnStudyNameSelectorHelp = new Button();
            this.btnStudyNameSelectorExit = new Button();
            this.SuspendLayout();
            //
            // btnStudyNameSelectorNew
            //
            resources.ApplyResources(this.btnStudyNameSelectorNew, "btnStudyNameSelectorNew");
            this.btnStudyNameSelectorNew.Name = "btnStudyNameSelectorNew";
            this.btnStudyNameSelectorNew.UseVisualStyleBackColor = true;
            this.btnStudyNameSelectorNew.Click += new EventHandler(this.btnNew_Click);
            //
            // lblStudy
            //
            resources.ApplyResources(this.lblStudy, "lblStudy");
            this.lblStudy.Name = "lblStudy";
            //
            // lstDataSet
            //
            this.lstDataSet.FormattingEnabled = true;
            resources.ApplyResources(this.lstDataSet, "lstDataSet");
            this.lstDataSet.Name = "lstDataSet";
            this.lstDataSet.SelectedIndexChanged += new EventHandler(this.lstDataSet_SelectedIndexChanged);
            //
            // btnStudyNameSelectorOk
            //
            resources.ApplyResources(this.btnStudyNameSelectorOk, "btnStudyNameSelectorOk");
            this.btnStudyNameSelectorOk.Name = "btnStudyNameSelectorOk";
            this.btnStudyNameSelectorOk.UseVisualStyleBackColor = true;
            this.btnStudyNameSelectorOk.Click += new EventHandler(this.btnOk_Click);
            //
            // btnStudyNameSelectorHelp
            //
            resources.ApplyResources(this.btnStudyNameSelectorHelp, "btnStudyNameSelectorHelp");
            this.btnStudyNameSelectorHelp.Name = "btnStudyNameSelectorHelp";
            this.btnStudyNameSelectorHelp.UseVisualStyleBackColor = true;
            this.btnStudyNameSelectorHelp.Click += new EventHandler(this.btnHelp_Click);
            //
            // btnStudyNameSelectorExit
            //
            resources.ApplyResources(this.btnStudyNameSelectorExit, "btnStudyNameSelectorExit");
            this.btnStudyNameSelectorExit.Name = "btnStudyNameSelectorExit";
            this.btnStudyNameSelectorExit.UseVisualStyleBackColor = true;
            this.btnStudyNameSelectorExit.Click += new EventHandler(this.btnExit_Click);
            //
            // FormDataSetListDialog
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.btnStudyNameSelectorExit);
            this.Controls.Add(this.btnStudyNameSelectorHelp);
            this.Controls.Add(this.btnStudyNameSelectorOk);
            this.Controls.Add(this.lstDataSet);
            this.Controls.Add(this.lblStudy);
            this.Controls.Add(this.btnStudyNameSelectorNew);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDataSetListDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.FormDataSetListDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
