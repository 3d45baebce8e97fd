using System;
using System.Reflection;
using System.Windows.Forms;

using FileConverter.Classes;

namespace FileConverter
{
    /// <summary>
    /// Description of AboutFileConverter.
    /// </summary>
    public class AboutFileConverter : Form
    {
        #region Windows Control

        /// <summary>
        /// Text is name and version of File Converter.
        /// </summary>
        private System.Windows.Forms.Label lblFConvert;

        /// <summary>
        /// Text is copyright of File Converter.
        /// </summary>
        private System.Windows.Forms.Label lblCopyRight;

        /// <summary>
        /// Image box to show foundation image.
        /// </summary>
		private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// Button to close dialog.
        /// </summary>
		private System.Windows.Forms.Button btnOK;

        /// <summary>
        /// Specify that it holds all the Windows Controls.
        /// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

        /// <summary>
        /// Build version from the registry, shown when set.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Build date from the registry, shown when set.
        /// </summary>
        public string BuildDate { get; set; }

        /// <summary>
        /// constructor of AboutFileConverter class.
        /// </summary>
        public AboutFileConverter()
        {
            // Only XConvertException is caught here. Any other exception from building the
            // controls reaches whoever creates the dialog.
            try
            {
                //Initialize the controls of InitializeComponent class.
                InitializeComponent();
            }
            catch (XConvertException exceptionFileConverter)
            {
                // Only the stack trace is logged. The form is still constructed, with whichever
                // controls were created before the failure.
                XConvertUtilityClass.LogErrors("AboutFileConverter.cs", "AboutFileConverter", exceptionFileConverter.StackTrace);
            }
        }

        /// <summary>
        /// Closes the about dialog.
        /// </summary>
        /// <param name="sender">Object that holds about.</param>
        /// <param name="e">Argument of about form.</param>
        void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                //Close the message.
                Close();
            }
            catch (XConvertException exceptionFileConverter)
            {
                XConvertUtilityClass.LogErrors("AboutFileConverter.cs", "btnOK_Click", exceptionFileConverter.StackTrace);
            }
        }

        /// <summary>
        /// Initializes the about dialog when it loads.
        /// </summary>
        /// <param name="sender">Its aboutfileconverter class.</param>
        /// <param name="e">about form arguments.</param>
        void AboutFileConverter_Load(object sender, EventArgs e)
        {
            // Load runs after InitializeComponent has built the controls. The resource-file texts
            // set here replace the designer texts applied from the form's resources.
            try
            {
                //Initialize the about dialog controlst.
                InitialiseControlValues();
            }
            catch (XConvertException exceptionFileConverter)
            {
                XConvertUtilityClass.LogErrors("AboutFileConverter.cs", "AboutFileConverter_Load", exceptionFileConverter.StackTrace);
            }
        }

        /// <summary>
        /// Initilization and events of the Windows Controls.
        /// </summary>
        private void InitialiseControlValues()
        {
            try
            {
                //Initialize the AboutFileConverter controls.
                Text = Resources.CommonResourceFile.AboutFileConverter;
                // The version is read from the executing assembly, so it is the version of the
                // assembly that contains this form.
                Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                lblFConvert.Text = Resources.CommonResourceFile.lblFConvert + " " + version.ToString(2);
                if (!string.IsNullOrEmpty(Version))
                {
                    lblFConvert.Text += Environment.NewLine + "Build " + Version;
                }
                if (!string.IsNullOrEmpty(BuildDate))
                {
                    lblFConvert.Text += Environment.NewLine + BuildDate;
                }
                lblCopyRight.Text = Resources.CommonResourceFile.lblCopyRight;
                btnOK.Text = Resources.CommonResourceFile.btnOK;
            }
            catch (XConvertException exceptionFileConverter)
            {
                XConvertUtilityClass.LogErrors("AboutFileConverter.cs", "InitialiseControlValues", exceptionFileConverter.StackTrace);
            }
        }

        /// <summary>
        /// Releases the resources of the form.
        /// </summary>
        /// <param name="disposing">Release objects of windows controls.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not when called from the
            // finalizer with disposing false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The base call must run in both cases so the form releases its own handle and child
            // controls.
            base.Dispose(disposing);
        }

        #region Windows Controls

        /// <summary>
        /// Specify that it holds all the Windows Controls.
        /// </summary>
        private void InitializeComponent()
        {
            //Resource manager used to create window.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutFileConverter));

            //Initialize lblFConverter
            this.lblFConvert = new System.Windows.Forms.Label();
            //Initialize lblCopyRight
            this.lblCopyRight = new System.Windows.Forms.Label();
            //Initialize pictureBox1
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            //Initialize btnOk
            this.btnOK = new System.Windows.Forms.Button();

            //Send argument to ISupportInitialize.
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFConvert
            // 
            resources.ApplyResources(this.lblFConvert, "lblFConvert");
            this.lblFConvert.Name = "lblFConvert";
            // 
            // lblCopyRight
            // 
            resources.ApplyResources(this.lblCopyRight, "lblCopyRight");
            this.lblCopyRight.Name = "lblCopyRight";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // AboutFileConverter
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblCopyRight);
            this.Controls.Add(this.lblFConvert);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutFileConverter";
            this.Load += new System.EventHandler(this.AboutFileConverter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
