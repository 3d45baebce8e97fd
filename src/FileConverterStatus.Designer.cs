namespace FileConverter
{
    partial class FileConverterStatus
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileConverterStatus));
            this.prgsBar = new System.Windows.Forms.ProgressBar();
            this.btnConversionCancel = new System.Windows.Forms.Button();
            this.lblStatusFrom = new System.Windows.Forms.Label();
            this.lblStatusTo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // prgsBar
            // 
            resources.ApplyResources(this.prgsBar, "prgsBar");
            this.prgsBar.Name = "prgsBar";
            // 
            // btnConversionCancel
            // 
            resources.ApplyResources(this.btnConversionCancel, "btnConversionCancel");
            this.btnConversionCancel.Name = "btnConversionCancel";
            this.btnConversionCancel.UseVisualStyleBackColor = true;
            this.btnConversionCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblStatusFrom
            // 
            resources.ApplyResources(this.lblStatusFrom, "lblStatusFrom");
            this.lblStatusFrom.Name = "lblStatusFrom";
            // 
            // lblStatusTo
            // 
            resources.ApplyResources(this.lblStatusTo, "lblStatusTo");
            this.lblStatusTo.Name = "lblStatusTo";
            // 
            // FileConverterStatus
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.lblStatusTo);
            this.Controls.Add(this.lblStatusFrom);
            this.Controls.Add(this.btnConversionCancel);
            this.Controls.Add(this.prgsBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileConverterStatus";
            this.ShowIcon = false;
            this.Shown += new System.EventHandler(this.FileConverterStatus_Shown);
            this.Load += new System.EventHandler(this.FileConverterStatus_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar prgsBar;
        private System.Windows.Forms.Button btnConversionCancel;
        private System.Windows.Forms.Label lblStatusFrom;
        private System.Windows.Forms.Label lblStatusTo;
    }
}
