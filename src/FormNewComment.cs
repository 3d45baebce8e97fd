using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FileConverter.Classes;
using FileConverter.Resources;

namespace FileConverter
{
    /// <summary>
    /// Small dialog that asks for a new dataset name and exposes it through NewComment. NewComment
    /// stays empty unless OK is pressed with text that is not blank.
    /// </summary>
    public class FormNewComment : Form
    {
        #region Variables
        private IContainer components;
        private Label lblStudyName;
        private TextBox txtNewComment;
        private Button btnNewStudyNameCancel;
        private Button btnNewStudyNameOk;
        private string newComment = string.Empty;
        #endregion Variables

        #region Properties
        /// <summary>
        /// Gets or sets the new comment.
        /// </summary>
        /// <value>The new comment.</value>
        public string NewComment
        {
            get
            {
                return this.newComment;
            }

            set
            {
                this.newComment = value;
            }
        }
        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FormNewComment"/> class.
        /// </summary>
        public FormNewComment()
        {
            // Only XConvertException is caught and logged here. Any other exception from building
            // the controls reaches the caller.
            try
            {
                this.InitializeComponent();
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("frmNewComment.cs", "FormNewComment", ex.StackTrace);
            }
        }

        #endregion Constructor

        #region Event Handler

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
               // Cancel leaves NewComment untouched, so it is still empty for a fresh dialog.
               this.Close();
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("frmNewComment.cs", "btnCancel_Click", ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Blank or whitespace-only text is refused with a warning. The dialog still
                // closes, leaving NewComment empty, so the caller adds nothing.
                if (!string.IsNullOrEmpty(this.txtNewComment.Text.Trim()))
                {
                    // The text is stored untrimmed, so leading or trailing spaces become part of
                    // the name and of the caller's duplicate check.
                    this.NewComment = this.txtNewComment.Text;
                }
                else
                {
                    MessageBox.Show(
                        Convert.ToString(CommonResourceFile.ErrorNoName, System.Threading.Thread.CurrentThread.CurrentCulture),
                        Convert.ToString(CommonResourceFile.Errorlabel, System.Threading.Thread.CurrentThread.CurrentCulture),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);
                }

                this.Close();
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("frmNewComment.cs", "btnOk_Click", ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the KeyPress event of the txtNewComment control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyPressEventArgs"/> instance containing the event data.</param>
        private void txtNewComment_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Enter in the text box runs the same path as OK.
                if (e.KeyChar == '\r')
                {
                    this.btnOk_Click(sender, EventArgs.Empty);
                }
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("frmNewComment.cs", "txtNewComment_KeyPress", ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the Load event of the FormNewComment control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void FormNewComment_Load(object sender, EventArgs e)
        {
            try
            {
                this.InitialiseControlValues();
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("frmNewComment.cs", "FormNewComment_Load", ex.StackTrace);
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
                this.Text = CommonResourceFile.FormNewComment;
                lblStudyName.Text = CommonResourceFile.lblStudyName;
                btnNewStudyNameOk.Text = CommonResourceFile.btnNewStudyNameOk;
                btnNewStudyNameCancel.Text = CommonResourceFile.btnNewStudyNameCancel;
            }
            catch (XConvertException ex)
            {
                XConvertUtilityClass.LogErrors("frmNewComment.cs", "InitialiseControlValues", ex.StackTrace);
            }
        }

        #endregion Private Members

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormNewComment));
            this.lblStudyName = new Label();
            this.txtNewComment = new TextBox();
            this.btnNewStudyNameCancel = new Button();
            this.btnNewStudyNameOk = new Button();
            this.SuspendLayout();
            //
            // lblStudyName
            //
            resources.ApplyResources(this.lblStudyName, "lblStudyName");
            this.lblStudyName.Name = "lblStudyName";
            //
            // txtNewComment
            //
            resources.ApplyResources(this.txtNewComment, "txtNewComment");
            this.txtNewComment.Name = "txtNewComment";
            this.txtNewComment.KeyPress += new KeyPressEventHandler(this.txtNewComment_KeyPress);
            //
            // btnNewStudyNameCancel
            //
            resources.ApplyResources(this.btnNewStudyNameCancel, "btnNewStudyNameCancel");
            this.btnNewStudyNameCancel.Name = "btnNewStudyNameCancel";
            this.btnNewStudyNameCancel.UseVisualStyleBackColor = true;
            this.btnNewStudyNameCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // btnNewStudyNameOk
            //
            resources.ApplyResources(this.btnNewStudyNameOk, "btnNewStudyNameOk");
            this.btnNewStudyNameOk.Name = "btnNewStudyNameOk";
            this.btnNewStudyNameOk.UseVisualStyleBackColor = true;
            this.btnNewStudyNameOk.Click += new EventHandler(this.btnOk_Click);
            //
            // FormNewComment
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnNewStudyNameOk);
            this.Controls.Add(this.btnNewStudyNameCancel);
            this.Controls.Add(this.txtNewComment);
            this.Controls.Add(this.lblStudyName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNewComment";
            this.ShowIcon = false;
            this.TopMost = true;
            this.Load += new EventHandler(this.FormNewComment_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
