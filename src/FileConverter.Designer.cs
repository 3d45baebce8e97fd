namespace FileConverter
{
    partial class FileConverter
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ImageList imgListIcon;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox grpDestination;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btnClearStatus;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.TabControl tabCtrlConvert;
        private System.Windows.Forms.TabPage tabPageJobs;
        private System.Windows.Forms.ListBox lstBoxJobs;
        private System.Windows.Forms.TabPage tabPageStatus;
        private System.Windows.Forms.ListBox lstBoxStatus;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnConvert;
        private System.Windows.Forms.GroupBox grpSource;
        private System.Windows.Forms.Button btnClearSelection;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.ListView LstSourceFolderFiles;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Button btnBrowseSource;
        private System.Windows.Forms.ComboBox cmbCBSourceFolder;
        private System.Windows.Forms.Label lblSourceFolder;
        private System.Windows.Forms.ComboBox cmbCBSourceType;
        private System.Windows.Forms.Label lblSourceDataType;
        internal System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.ComboBox cmbDestType;
        private System.Windows.Forms.Label lblDestinationDataType;
        private System.Windows.Forms.Label lblDestinationFolder;
        private System.Windows.Forms.Button btnDestBrowseFolder;
        private System.Windows.Forms.ComboBox cmbDestFolder;
        internal System.Windows.Forms.Splitter Splitter1;
        private System.Windows.Forms.Button btnAddJobs;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileConverter));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnClearSelection = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.LstSourceFolderFiles = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.btnBrowseSource = new System.Windows.Forms.Button();
            this.cmbCBSourceFolder = new System.Windows.Forms.ComboBox();
            this.cmbCBSourceType = new System.Windows.Forms.ComboBox();
            this.cmbDestType = new System.Windows.Forms.ComboBox();
            this.btnDestBrowseFolder = new System.Windows.Forms.Button();
            this.cmbDestFolder = new System.Windows.Forms.ComboBox();
            this.btnClearStatus = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.tabCtrlConvert = new System.Windows.Forms.TabControl();
            this.tabPageJobs = new System.Windows.Forms.TabPage();
            this.lstBoxJobs = new System.Windows.Forms.ListBox();
            this.tabPageStatus = new System.Windows.Forms.TabPage();
            this.lstBoxStatus = new System.Windows.Forms.ListBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnConvert = new System.Windows.Forms.Button();
            this.btnAddJobs = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.imgListIcon = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.grpSource = new System.Windows.Forms.GroupBox();
            this.lblSourceFolder = new System.Windows.Forms.Label();
            this.lblSourceDataType = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.grpDestination = new System.Windows.Forms.GroupBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lblDestinationDataType = new System.Windows.Forms.Label();
            this.lblDestinationFolder = new System.Windows.Forms.Label();
            this.Splitter1 = new System.Windows.Forms.Splitter();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tabCtrlConvert.SuspendLayout();
            this.tabPageJobs.SuspendLayout();
            this.tabPageStatus.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grpSource.SuspendLayout();
            this.panel2.SuspendLayout();
            this.grpDestination.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 1000;
            this.toolTip1.ReshowDelay = 500;
            this.toolTip1.ShowAlways = true;
            // 
            // btnClearSelection
            // 
            resources.ApplyResources(this.btnClearSelection, "btnClearSelection");
            this.btnClearSelection.Name = "btnClearSelection";
            this.toolTip1.SetToolTip(this.btnClearSelection, resources.GetString("btnClearSelection.ToolTip"));
            this.btnClearSelection.UseVisualStyleBackColor = true;
            this.btnClearSelection.Click += new System.EventHandler(this.btnClearSelection_Click);
            // 
            // btnSelectAll
            // 
            resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
            this.btnSelectAll.Name = "btnSelectAll";
            this.toolTip1.SetToolTip(this.btnSelectAll, resources.GetString("btnSelectAll.ToolTip"));
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // LstSourceFolderFiles
            // 
            this.LstSourceFolderFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            resources.ApplyResources(this.LstSourceFolderFiles, "LstSourceFolderFiles");
            this.LstSourceFolderFiles.Name = "LstSourceFolderFiles";
            this.LstSourceFolderFiles.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.toolTip1.SetToolTip(this.LstSourceFolderFiles, resources.GetString("LstSourceFolderFiles.ToolTip"));
            this.LstSourceFolderFiles.UseCompatibleStateImageBehavior = false;
            this.LstSourceFolderFiles.View = System.Windows.Forms.View.Details;
            this.LstSourceFolderFiles.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.LstSourceFolderFiles_MouseDoubleClick);
            this.LstSourceFolderFiles.SelectedIndexChanged += new System.EventHandler(this.LstSourceFolderFiles_SelectedIndexChanged);
            this.LstSourceFolderFiles.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.LstSourceFolderFiles_ColumnClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // btnBrowseSource
            // 
            resources.ApplyResources(this.btnBrowseSource, "btnBrowseSource");
            this.btnBrowseSource.Name = "btnBrowseSource";
            this.toolTip1.SetToolTip(this.btnBrowseSource, resources.GetString("btnBrowseSource.ToolTip"));
            this.btnBrowseSource.UseVisualStyleBackColor = true;
            this.btnBrowseSource.Click += new System.EventHandler(this.btnBrowseSource_Click);
            // 
            // cmbCBSourceFolder
            // 
            this.cmbCBSourceFolder.DropDownHeight = 55;
            this.cmbCBSourceFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCBSourceFolder.FormattingEnabled = true;
            resources.ApplyResources(this.cmbCBSourceFolder, "cmbCBSourceFolder");
            this.cmbCBSourceFolder.Name = "cmbCBSourceFolder";
            this.toolTip1.SetToolTip(this.cmbCBSourceFolder, resources.GetString("cmbCBSourceFolder.ToolTip"));
            this.cmbCBSourceFolder.SelectionChangeCommitted += new System.EventHandler(this.cmbCBSourceFolder_SelectionChangeCommitted);
            // 
            // cmbCBSourceType
            // 
            this.cmbCBSourceType.DropDownHeight = 55;
            this.cmbCBSourceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCBSourceType.FormattingEnabled = true;
            resources.ApplyResources(this.cmbCBSourceType, "cmbCBSourceType");
            this.cmbCBSourceType.Name = "cmbCBSourceType";
            this.toolTip1.SetToolTip(this.cmbCBSourceType, resources.GetString("cmbCBSourceType.ToolTip"));
            this.cmbCBSourceType.SelectionChangeCommitted += new System.EventHandler(this.cmbCBSourceType_SelectionChangeCommitted);
            // 
            // cmbDestType
            // 
            this.cmbDestType.DropDownHeight = 55;
            this.cmbDestType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDestType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbDestType.FormattingEnabled = true;
            resources.ApplyResources(this.cmbDestType, "cmbDestType");
            this.cmbDestType.Name = "cmbDestType";
            this.toolTip1.SetToolTip(this.cmbDestType, resources.GetString("cmbDestType.ToolTip"));
            // 
            // btnDestBrowseFolder
            // 
            this.btnDestBrowseFolder.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.btnDestBrowseFolder, "btnDestBrowseFolder");
            this.btnDestBrowseFolder.Name = "btnDestBrowseFolder";
            this.toolTip1.SetToolTip(this.btnDestBrowseFolder, resources.GetString("btnDestBrowseFolder.ToolTip"));
            this.btnDestBrowseFolder.UseVisualStyleBackColor = true;
            this.btnDestBrowseFolder.Click += new System.EventHandler(this.btnDestBrowseFolder_Click);
            // 
            // cmbDestFolder
            // 
            this.cmbDestFolder.DropDownHeight = 55;
            this.cmbDestFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDestFolder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbDestFolder.FormattingEnabled = true;
            resources.ApplyResources(this.cmbDestFolder, "cmbDestFolder");
            this.cmbDestFolder.Name = "cmbDestFolder";
            this.toolTip1.SetToolTip(this.cmbDestFolder, resources.GetString("cmbDestFolder.ToolTip"));
            // 
            // btnClearStatus
            // 
            resources.ApplyResources(this.btnClearStatus, "btnClearStatus");
            this.btnClearStatus.Name = "btnClearStatus";
            this.toolTip1.SetToolTip(this.btnClearStatus, resources.GetString("btnClearStatus.ToolTip"));
            this.btnClearStatus.UseVisualStyleBackColor = true;
            this.btnClearStatus.Click += new System.EventHandler(this.btnClearStatus_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.toolTip1.SetToolTip(this.btnRemove, resources.GetString("btnRemove.ToolTip"));
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // tabCtrlConvert
            // 
            this.tabCtrlConvert.Controls.Add(this.tabPageJobs);
            this.tabCtrlConvert.Controls.Add(this.tabPageStatus);
            resources.ApplyResources(this.tabCtrlConvert, "tabCtrlConvert");
            this.tabCtrlConvert.Name = "tabCtrlConvert";
            this.tabCtrlConvert.SelectedIndex = 0;
            this.toolTip1.SetToolTip(this.tabCtrlConvert, resources.GetString("tabCtrlConvert.ToolTip"));
            this.tabCtrlConvert.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabCtrlConvert_Selecting);
            // 
            // tabPageJobs
            // 
            this.tabPageJobs.Controls.Add(this.lstBoxJobs);
            resources.ApplyResources(this.tabPageJobs, "tabPageJobs");
            this.tabPageJobs.Name = "tabPageJobs";
            this.tabPageJobs.UseVisualStyleBackColor = true;
            // 
            // lstBoxJobs
            // 
            resources.ApplyResources(this.lstBoxJobs, "lstBoxJobs");
            this.lstBoxJobs.FormattingEnabled = true;
            this.lstBoxJobs.Items.AddRange(new object[] {
            resources.GetString("lstBoxJobs.Items")});
            this.lstBoxJobs.Name = "lstBoxJobs";
            this.lstBoxJobs.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBoxJobs.SelectedIndexChanged += new System.EventHandler(this.lstBoxJobs_SelectedIndexChanged);
            // 
            // tabPageStatus
            // 
            this.tabPageStatus.Controls.Add(this.lstBoxStatus);
            resources.ApplyResources(this.tabPageStatus, "tabPageStatus");
            this.tabPageStatus.Name = "tabPageStatus";
            this.tabPageStatus.UseVisualStyleBackColor = true;
            // 
            // lstBoxStatus
            // 
            resources.ApplyResources(this.lstBoxStatus, "lstBoxStatus");
            this.lstBoxStatus.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstBoxStatus.FormattingEnabled = true;
            this.lstBoxStatus.Items.AddRange(new object[] {
            resources.GetString("lstBoxStatus.Items")});
            this.lstBoxStatus.Name = "lstBoxStatus";
            this.lstBoxStatus.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lstBoxStatus.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstBoxStatus_KeyUp);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.toolTip1.SetToolTip(this.btnHelp, resources.GetString("btnHelp.ToolTip"));
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.toolTip1.SetToolTip(this.btnClose, resources.GetString("btnClose.ToolTip"));
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnConvert
            // 
            resources.ApplyResources(this.btnConvert, "btnConvert");
            this.btnConvert.Name = "btnConvert";
            this.toolTip1.SetToolTip(this.btnConvert, resources.GetString("btnConvert.ToolTip"));
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // btnAddJobs
            // 
            resources.ApplyResources(this.btnAddJobs, "btnAddJobs");
            this.btnAddJobs.Name = "btnAddJobs";
            this.toolTip1.SetToolTip(this.btnAddJobs, resources.GetString("btnAddJobs.ToolTip"));
            this.btnAddJobs.UseVisualStyleBackColor = true;
            this.btnAddJobs.Click += new System.EventHandler(this.btnAddJobs_Click);
            // 
            // imgListIcon
            // 
            this.imgListIcon.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imgListIcon, "imgListIcon");
            this.imgListIcon.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grpSource);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // grpSource
            // 
            this.grpSource.Controls.Add(this.btnAddJobs);
            this.grpSource.Controls.Add(this.btnClearSelection);
            this.grpSource.Controls.Add(this.btnSelectAll);
            this.grpSource.Controls.Add(this.LstSourceFolderFiles);
            this.grpSource.Controls.Add(this.btnBrowseSource);
            this.grpSource.Controls.Add(this.cmbCBSourceFolder);
            this.grpSource.Controls.Add(this.lblSourceFolder);
            this.grpSource.Controls.Add(this.cmbCBSourceType);
            this.grpSource.Controls.Add(this.lblSourceDataType);
            resources.ApplyResources(this.grpSource, "grpSource");
            this.grpSource.Name = "grpSource";
            this.grpSource.TabStop = false;
            // 
            // lblSourceFolder
            // 
            resources.ApplyResources(this.lblSourceFolder, "lblSourceFolder");
            this.lblSourceFolder.Name = "lblSourceFolder";
            // 
            // lblSourceDataType
            // 
            resources.ApplyResources(this.lblSourceDataType, "lblSourceDataType");
            this.lblSourceDataType.Name = "lblSourceDataType";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.grpDestination);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // grpDestination
            // 
            this.grpDestination.Controls.Add(this.panel5);
            this.grpDestination.Controls.Add(this.panel4);
            this.grpDestination.Controls.Add(this.tabCtrlConvert);
            this.grpDestination.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpDestination.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.grpDestination, "grpDestination");
            this.grpDestination.Name = "grpDestination";
            this.grpDestination.TabStop = false;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.cmbDestType);
            this.panel5.Controls.Add(this.lblDestinationDataType);
            this.panel5.Controls.Add(this.lblDestinationFolder);
            this.panel5.Controls.Add(this.btnDestBrowseFolder);
            this.panel5.Controls.Add(this.cmbDestFolder);
            this.panel5.Controls.Add(this.Splitter1);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.panel5.Name = "panel5";
            // 
            // lblDestinationDataType
            // 
            resources.ApplyResources(this.lblDestinationDataType, "lblDestinationDataType");
            this.lblDestinationDataType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDestinationDataType.Name = "lblDestinationDataType";
            // 
            // lblDestinationFolder
            // 
            resources.ApplyResources(this.lblDestinationFolder, "lblDestinationFolder");
            this.lblDestinationFolder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDestinationFolder.Name = "lblDestinationFolder";
            // 
            // Splitter1
            // 
            this.Splitter1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.Splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.Splitter1, "Splitter1");
            this.Splitter1.Name = "Splitter1";
            this.Splitter1.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btnClearStatus);
            this.panel4.Controls.Add(this.btnRemove);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnHelp);
            this.panel3.Controls.Add(this.btnClose);
            this.panel3.Controls.Add(this.btnConvert);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // FileConverter
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IsMdiContainer = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileConverter";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.FileConverter_Load);
            this.Shown += new System.EventHandler(this.FileConverter_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FileConverter_FormClosed);
            this.tabCtrlConvert.ResumeLayout(false);
            this.tabPageJobs.ResumeLayout(false);
            this.tabPageStatus.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.grpSource.ResumeLayout(false);
            this.grpSource.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.grpDestination.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
