namespace MovieRenamer
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class SettingsForm
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components = null;

        private StatusStrip statusStrip;
        private ToolStripStatusLabel lblStatus;
        private Label lblExtensions;
        public ComboBox ddlExtensions;
        private Label lblSourceFolder;
        private Label lblBatchSize;
        private TextBox tbSourceFolder;
        private Label labelTargetFolder;
        public ComboBox ddlDebugLevel;
        private Label lblLogLevel;
        private TableLayoutPanel tblMain;
        private PictureBox btnSave;
        private Label lblSave;
        private TextBox tbDefaultTVFolder;
        private Label lblTargetTVFolder;
        private Label lblStepGeneral;
        private Label lblStep2;
        private Label lblStep1;
        public Label labelMovieNameFormat;
        private Label lblTVNameFormat;
        private ComboBox ddlTargetTvFormat;
        private ComboBox ddlTargetMovieFormat;
        private PictureBox btnCleanupRules;
        private ToolTip toolTip1;
        private TextBox tbDefaultMovieFolder;
        private TableLayoutPanel tblGeneral;
        private TableLayoutPanel tblStep1;
        private TableLayoutPanel tblStep2;
        private CheckBox cbNotifications;
        private CheckBox cbDeleteFolder;
        private Label lblCleanupRules;
        private ComboBox ddlBatchSize;
        private TableLayoutPanel tblButtons;

        #region Windows-Form-Designer-generated-code

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///     true if managed resources should be disposed;
        ///     otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null)) this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(
                typeof(SettingsForm));
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblBatchSize = new System.Windows.Forms.Label();
            this.tbSourceFolder = new System.Windows.Forms.TextBox();
            this.lblSourceFolder = new System.Windows.Forms.Label();
            this.lblExtensions = new System.Windows.Forms.Label();
            this.ddlExtensions = new System.Windows.Forms.ComboBox();
            this.lblTargetTVFolder = new System.Windows.Forms.Label();
            this.tbDefaultTVFolder = new System.Windows.Forms.TextBox();
            this.labelTargetFolder = new System.Windows.Forms.Label();
            this.labelMovieNameFormat = new System.Windows.Forms.Label();
            this.tbDefaultMovieFolder = new System.Windows.Forms.TextBox();
            this.ddlDebugLevel = new System.Windows.Forms.ComboBox();
            this.lblLogLevel = new System.Windows.Forms.Label();
            this.tblMain = new System.Windows.Forms.TableLayoutPanel();
            this.tblGeneral = new System.Windows.Forms.TableLayoutPanel();
            this.lblStepGeneral = new System.Windows.Forms.Label();
            this.cbNotifications = new System.Windows.Forms.CheckBox();
            this.tblStep1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblStep1 = new System.Windows.Forms.Label();
            this.cbDeleteFolder = new System.Windows.Forms.CheckBox();
            this.ddlBatchSize = new System.Windows.Forms.ComboBox();
            this.tblStep2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblStep2 = new System.Windows.Forms.Label();
            this.ddlTargetMovieFormat = new System.Windows.Forms.ComboBox();
            this.lblTVNameFormat = new System.Windows.Forms.Label();
            this.ddlTargetTvFormat = new System.Windows.Forms.ComboBox();
            this.tblButtons = new System.Windows.Forms.TableLayoutPanel();
            this.lblSave = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.PictureBox();
            this.lblCleanupRules = new System.Windows.Forms.Label();
            this.btnCleanupRules = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip.SuspendLayout();
            this.tblMain.SuspendLayout();
            this.tblGeneral.SuspendLayout();
            this.tblStep1.SuspendLayout();
            this.tblStep2.SuspendLayout();
            this.tblButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCleanupRules)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.BackColor = System.Drawing.Color.SteelBlue;
            this.tblMain.SetColumnSpan(this.statusStrip, 2);
            this.statusStrip.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.lblStatus });
            this.statusStrip.Location = new System.Drawing.Point(5, 383);
            this.statusStrip.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(679, 22);
            this.statusStrip.MinimumSize = new System.Drawing.Size(0, 22);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 0;
            this.statusStrip.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(664, 17);
            this.lblStatus.Spring = true;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBatchSize
            // 
            this.lblBatchSize.AllowDrop = true;
            this.lblBatchSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBatchSize.AutoSize = true;
            this.lblBatchSize.ForeColor = System.Drawing.Color.White;
            this.lblBatchSize.Location = new System.Drawing.Point(4, 130);
            this.lblBatchSize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBatchSize.Name = "lblBatchSize";
            this.lblBatchSize.Size = new System.Drawing.Size(77, 20);
            this.lblBatchSize.TabIndex = 33;
            this.lblBatchSize.Text = "Batch Size";
            this.lblBatchSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.lblBatchSize, "Batch size must be less than processor count");
            // 
            // tbSourceFolder
            // 
            this.tbSourceFolder.BackColor = System.Drawing.SystemColors.Window;
            this.tbSourceFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSourceFolder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSourceFolder.Location = new System.Drawing.Point(183, 29);
            this.tbSourceFolder.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tbSourceFolder.Name = "tbSourceFolder";
            this.tbSourceFolder.ReadOnly = true;
            this.tbSourceFolder.Size = new System.Drawing.Size(149, 27);
            this.tbSourceFolder.TabIndex = 30;
            this.tbSourceFolder.TabStop = false;
            this.tbSourceFolder.Click += new System.EventHandler(this.BtnBrowseSourceFolder_Click);
            this.tbSourceFolder.Validating += new CancelEventHandler(this.Folder_Validating);
            // 
            // lblSourceFolder
            // 
            this.lblSourceFolder.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSourceFolder.AutoSize = true;
            this.lblSourceFolder.ForeColor = System.Drawing.Color.White;
            this.lblSourceFolder.Location = new System.Drawing.Point(4, 32);
            this.lblSourceFolder.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSourceFolder.Name = "lblSourceFolder";
            this.lblSourceFolder.Size = new System.Drawing.Size(100, 20);
            this.lblSourceFolder.TabIndex = 31;
            this.lblSourceFolder.Text = "Source Folder";
            this.lblSourceFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.lblSourceFolder, "Folder containing file to be renamed");
            // 
            // lblExtensions
            // 
            this.lblExtensions.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblExtensions.AutoSize = true;
            this.lblExtensions.ForeColor = System.Drawing.Color.White;
            this.lblExtensions.Location = new System.Drawing.Point(4, 96);
            this.lblExtensions.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblExtensions.Name = "lblExtensions";
            this.lblExtensions.Size = new System.Drawing.Size(171, 20);
            this.lblExtensions.TabIndex = 29;
            this.lblExtensions.Text = "File Extensions to Search";
            this.lblExtensions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.lblExtensions, "Select which file types Search will use ");
            // 
            // ddlExtensions
            // 
            this.ddlExtensions.BackColor = System.Drawing.SystemColors.Window;
            this.ddlExtensions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlExtensions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlExtensions.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ddlExtensions.FormattingEnabled = true;
            this.ddlExtensions.Location = new System.Drawing.Point(183, 92);
            this.ddlExtensions.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ddlExtensions.Name = "ddlExtensions";
            this.ddlExtensions.Size = new System.Drawing.Size(149, 28);
            this.ddlExtensions.TabIndex = 28;
            this.ddlExtensions.TabStop = false;
            // 
            // lblTargetTVFolder
            // 
            this.lblTargetTVFolder.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblTargetTVFolder.AutoSize = true;
            this.lblTargetTVFolder.ForeColor = System.Drawing.Color.White;
            this.lblTargetTVFolder.Location = new System.Drawing.Point(4, 99);
            this.lblTargetTVFolder.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTargetTVFolder.Name = "lblTargetTVFolder";
            this.lblTargetTVFolder.Size = new System.Drawing.Size(125, 20);
            this.lblTargetTVFolder.TabIndex = 48;
            this.lblTargetTVFolder.Text = "Default TV Folder";
            this.toolTip1.SetToolTip(this.lblTargetTVFolder, "Destination for renamed TV Show filenames");
            // 
            // tbDefaultTVFolder
            // 
            this.tbDefaultTVFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbDefaultTVFolder.Location = new System.Drawing.Point(176, 96);
            this.tbDefaultTVFolder.Name = "tbDefaultTVFolder";
            this.tbDefaultTVFolder.Size = new System.Drawing.Size(157, 27);
            this.tbDefaultTVFolder.TabIndex = 47;
            this.tbDefaultTVFolder.Click += new System.EventHandler(this.btnBrowseTargetTVFolder_Click);
            this.tbDefaultTVFolder.Validating += new CancelEventHandler(this.Folder_Validating);
            // 
            // labelTargetFolder
            // 
            this.labelTargetFolder.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelTargetFolder.AutoSize = true;
            this.labelTargetFolder.ForeColor = System.Drawing.Color.White;
            this.labelTargetFolder.Location = new System.Drawing.Point(4, 32);
            this.labelTargetFolder.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTargetFolder.Name = "labelTargetFolder";
            this.labelTargetFolder.Size = new System.Drawing.Size(149, 20);
            this.labelTargetFolder.TabIndex = 38;
            this.labelTargetFolder.Text = "Default Movie Folder";
            this.toolTip1.SetToolTip(this.labelTargetFolder, "Destination for renamed Movie filenames");
            // 
            // labelMovieNameFormat
            // 
            this.labelMovieNameFormat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelMovieNameFormat.AutoSize = true;
            this.labelMovieNameFormat.ForeColor = System.Drawing.Color.White;
            this.labelMovieNameFormat.Location = new System.Drawing.Point(4, 66);
            this.labelMovieNameFormat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMovieNameFormat.Name = "labelMovieNameFormat";
            this.labelMovieNameFormat.Size = new System.Drawing.Size(165, 20);
            this.labelMovieNameFormat.TabIndex = 42;
            this.labelMovieNameFormat.Text = "Movie Filename Format";
            this.toolTip1.SetToolTip(this.labelMovieNameFormat, "ormat used for renamed Movie files");
            // 
            // tbDefaultMovieFolder
            // 
            this.tbDefaultMovieFolder.BackColor = System.Drawing.SystemColors.Window;
            this.tbDefaultMovieFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbDefaultMovieFolder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbDefaultMovieFolder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbDefaultMovieFolder.Location = new System.Drawing.Point(177, 29);
            this.tbDefaultMovieFolder.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tbDefaultMovieFolder.Name = "tbDefaultMovieFolder";
            this.tbDefaultMovieFolder.ReadOnly = true;
            this.tbDefaultMovieFolder.Size = new System.Drawing.Size(155, 27);
            this.tbDefaultMovieFolder.TabIndex = 43;
            this.tbDefaultMovieFolder.Click += new System.EventHandler(this.BtnBrowseTargetFolder_Click);
            this.tbDefaultMovieFolder.Validating += new CancelEventHandler(this.Folder_Validating);
            // 
            // ddlDebugLevel
            // 
            this.ddlDebugLevel.BackColor = System.Drawing.Color.SlateGray;
            this.ddlDebugLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlDebugLevel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ddlDebugLevel.ForeColor = System.Drawing.Color.White;
            this.ddlDebugLevel.FormattingEnabled = true;
            this.ddlDebugLevel.ItemHeight = 20;
            this.ddlDebugLevel.Location = new System.Drawing.Point(145, 32);
            this.ddlDebugLevel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ddlDebugLevel.Name = "ddlDebugLevel";
            this.ddlDebugLevel.Size = new System.Drawing.Size(82, 28);
            this.ddlDebugLevel.TabIndex = 62;
            this.ddlDebugLevel.TabStop = false;
            // 
            // lblLogLevel
            // 
            this.lblLogLevel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLogLevel.AutoSize = true;
            this.lblLogLevel.BackColor = System.Drawing.Color.Transparent;
            this.lblLogLevel.ForeColor = System.Drawing.Color.White;
            this.lblLogLevel.Location = new System.Drawing.Point(4, 33);
            this.lblLogLevel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLogLevel.Name = "lblLogLevel";
            this.lblLogLevel.Size = new System.Drawing.Size(72, 20);
            this.lblLogLevel.TabIndex = 63;
            this.lblLogLevel.Text = "Log Level";
            this.lblLogLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.lblLogLevel, "Set the app logging level");
            // 
            // tblMain
            // 
            this.tblMain.AutoSize = true;
            this.tblMain.ColumnCount = 2;
            this.tblMain.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblMain.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblMain.Controls.Add(this.statusStrip, 0, 3);
            this.tblMain.Controls.Add(this.tblGeneral, 0, 0);
            this.tblMain.Controls.Add(this.tblStep1, 0, 1);
            this.tblMain.Controls.Add(this.tblStep2, 1, 1);
            this.tblMain.Controls.Add(this.tblButtons, 0, 2);
            this.tblMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblMain.Location = new System.Drawing.Point(0, 0);
            this.tblMain.Name = "tblMain";
            this.tblMain.RowCount = 4;
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblMain.Size = new System.Drawing.Size(684, 405);
            this.tblMain.TabIndex = 2;
            // 
            // tblGeneral
            // 
            this.tblGeneral.AutoSize = true;
            this.tblGeneral.ColumnCount = 2;
            this.tblGeneral.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblGeneral.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblGeneral.Controls.Add(this.lblStepGeneral, 0, 0);
            this.tblGeneral.Controls.Add(this.ddlDebugLevel, 1, 1);
            this.tblGeneral.Controls.Add(this.lblLogLevel, 0, 1);
            this.tblGeneral.Controls.Add(this.cbNotifications, 1, 2);
            this.tblGeneral.Dock = System.Windows.Forms.DockStyle.Left;
            this.tblGeneral.Location = new System.Drawing.Point(3, 3);
            this.tblGeneral.Name = "tblGeneral";
            this.tblGeneral.RowCount = 5;
            this.tblGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblGeneral.Size = new System.Drawing.Size(260, 88);
            this.tblGeneral.TabIndex = 5;
            // 
            // lblStepGeneral
            // 
            this.lblStepGeneral.AutoSize = true;
            this.lblStepGeneral.Font = new System.Drawing.Font("Segoe UI", 11.75F,
                (System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline)));
            this.lblStepGeneral.Location = new System.Drawing.Point(3, 0);
            this.lblStepGeneral.Name = "lblStepGeneral";
            this.lblStepGeneral.Size = new System.Drawing.Size(135, 21);
            this.lblStepGeneral.TabIndex = 66;
            this.lblStepGeneral.Text = "General Settings";
            // 
            // cbNotifications
            // 
            this.cbNotifications.Anchor = (AnchorStyles)(System.Windows.Forms.AnchorStyles.Top |
                                                          System.Windows.Forms.AnchorStyles.Bottom |
                                                          System.Windows.Forms.AnchorStyles.Left |
                                                          System.Windows.Forms.AnchorStyles.Right);
            this.cbNotifications.AutoSize = true;
            this.cbNotifications.Location = new System.Drawing.Point(144, 61);
            this.cbNotifications.Name = "cbNotifications";
            this.cbNotifications.Size = new System.Drawing.Size(113, 24);
            this.cbNotifications.TabIndex = 68;
            this.cbNotifications.Text = "Notifications";
            this.toolTip1.SetToolTip(this.cbNotifications, "Set Windows Notifications");
            this.cbNotifications.UseVisualStyleBackColor = true;
            // 
            // tblStep1
            // 
            this.tblStep1.AutoSize = true;
            this.tblStep1.ColumnCount = 2;
            this.tblStep1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblStep1.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblStep1.Controls.Add(this.lblStep1, 0, 0);
            this.tblStep1.Controls.Add(this.lblSourceFolder, 0, 1);
            this.tblStep1.Controls.Add(this.tbSourceFolder, 1, 1);
            this.tblStep1.Controls.Add(this.ddlExtensions, 1, 3);
            this.tblStep1.Controls.Add(this.lblBatchSize, 0, 4);
            this.tblStep1.Controls.Add(this.lblExtensions, 0, 3);
            this.tblStep1.Controls.Add(this.cbDeleteFolder, 1, 2);
            this.tblStep1.Controls.Add(this.ddlBatchSize, 1, 4);
            this.tblStep1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblStep1.Location = new System.Drawing.Point(3, 99);
            this.tblStep1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.tblStep1.Name = "tblStep1";
            this.tblStep1.RowCount = 7;
            this.tblStep1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStep1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStep1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStep1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStep1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStep1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStep1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStep1.Size = new System.Drawing.Size(336, 220);
            this.tblStep1.TabIndex = 6;
            // 
            // lblStep1
            // 
            this.lblStep1.AutoSize = true;
            this.tblStep1.SetColumnSpan(this.lblStep1, 2);
            this.lblStep1.Font = new System.Drawing.Font("Segoe UI", 11.75F,
                (System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline)));
            this.lblStep1.Location = new System.Drawing.Point(3, 0);
            this.lblStep1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 5);
            this.lblStep1.Name = "lblStep1";
            this.lblStep1.Size = new System.Drawing.Size(123, 21);
            this.lblStep1.TabIndex = 64;
            this.lblStep1.Text = "Step 1 Settings";
            this.toolTip1.SetToolTip(this.lblStep1, "Used by Search");
            // 
            // cbDeleteFolder
            // 
            this.cbDeleteFolder.AutoSize = true;
            this.cbDeleteFolder.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbDeleteFolder.Location = new System.Drawing.Point(182, 62);
            this.cbDeleteFolder.Name = "cbDeleteFolder";
            this.cbDeleteFolder.Size = new System.Drawing.Size(151, 24);
            this.cbDeleteFolder.TabIndex = 77;
            this.cbDeleteFolder.Text = "Cleanup Subfolders in Source Folder";
            this.toolTip1.SetToolTip(this.cbDeleteFolder, "Delete subfolders in source folder after renaming");
            this.cbDeleteFolder.UseVisualStyleBackColor = true;
            // 
            // ddlBatchSize
            // 
            this.ddlBatchSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlBatchSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlBatchSize.FormattingEnabled = true;
            this.ddlBatchSize.Location = new System.Drawing.Point(182, 126);
            this.ddlBatchSize.Name = "ddlBatchSize";
            this.ddlBatchSize.Size = new System.Drawing.Size(151, 28);
            this.ddlBatchSize.TabIndex = 78;
            // 
            // tblStep2
            // 
            this.tblStep2.ColumnCount = 2;
            this.tblStep2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblStep2.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblStep2.Controls.Add(this.lblStep2, 0, 0);
            this.tblStep2.Controls.Add(this.labelTargetFolder, 0, 2);
            this.tblStep2.Controls.Add(this.labelMovieNameFormat, 0, 3);
            this.tblStep2.Controls.Add(this.tbDefaultMovieFolder, 1, 2);
            this.tblStep2.Controls.Add(this.ddlTargetMovieFormat, 1, 3);
            this.tblStep2.Controls.Add(this.lblTargetTVFolder, 0, 5);
            this.tblStep2.Controls.Add(this.tbDefaultTVFolder, 1, 5);
            this.tblStep2.Controls.Add(this.lblTVNameFormat, 0, 6);
            this.tblStep2.Controls.Add(this.ddlTargetTvFormat, 1, 6);
            this.tblStep2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblStep2.Location = new System.Drawing.Point(345, 99);
            this.tblStep2.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.tblStep2.Name = "tblStep2";
            this.tblStep2.RowCount = 8;
            this.tblStep2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStep2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStep2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStep2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStep2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStep2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStep2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStep2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblStep2.Size = new System.Drawing.Size(336, 220);
            this.tblStep2.TabIndex = 7;
            // 
            // lblStep2
            // 
            this.lblStep2.AutoSize = true;
            this.tblStep2.SetColumnSpan(this.lblStep2, 2);
            this.lblStep2.Font = new System.Drawing.Font("Segoe UI", 11.75F,
                (System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline)));
            this.lblStep2.Location = new System.Drawing.Point(3, 0);
            this.lblStep2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 5);
            this.lblStep2.Name = "lblStep2";
            this.lblStep2.Size = new System.Drawing.Size(123, 21);
            this.lblStep2.TabIndex = 65;
            this.lblStep2.Text = "Step 2 Settings";
            this.toolTip1.SetToolTip(this.lblStep2, "Used by Renamers");
            // 
            // ddlTargetMovieFormat
            // 
            this.ddlTargetMovieFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlTargetMovieFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlTargetMovieFormat.DropDownWidth = 160;
            this.ddlTargetMovieFormat.FormattingEnabled = true;
            this.ddlTargetMovieFormat.Location = new System.Drawing.Point(176, 62);
            this.ddlTargetMovieFormat.Name = "ddlTargetMovieFormat";
            this.ddlTargetMovieFormat.Size = new System.Drawing.Size(157, 28);
            this.ddlTargetMovieFormat.TabIndex = 74;
            this.toolTip1.SetToolTip(this.ddlTargetMovieFormat, "F");
            this.ddlTargetMovieFormat.SelectedIndexChanged += new System.EventHandler(this.Format_SelectedIndexChanged);
            // 
            // lblTVNameFormat
            // 
            this.lblTVNameFormat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblTVNameFormat.AutoSize = true;
            this.lblTVNameFormat.ForeColor = System.Drawing.Color.White;
            this.lblTVNameFormat.Location = new System.Drawing.Point(4, 133);
            this.lblTVNameFormat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTVNameFormat.Name = "lblTVNameFormat";
            this.lblTVNameFormat.Size = new System.Drawing.Size(141, 20);
            this.lblTVNameFormat.TabIndex = 72;
            this.lblTVNameFormat.Text = "TV Filename Format";
            this.toolTip1.SetToolTip(this.lblTVNameFormat, "ormat used for renamed TV Show files");
            // 
            // ddlTargetTvFormat
            // 
            this.ddlTargetTvFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlTargetTvFormat.DropDownHeight = 150;
            this.ddlTargetTvFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlTargetTvFormat.DropDownWidth = 300;
            this.ddlTargetTvFormat.FormattingEnabled = true;
            this.ddlTargetTvFormat.IntegralHeight = false;
            this.ddlTargetTvFormat.Location = new System.Drawing.Point(176, 129);
            this.ddlTargetTvFormat.Name = "ddlTargetTvFormat";
            this.ddlTargetTvFormat.Size = new System.Drawing.Size(157, 28);
            this.ddlTargetTvFormat.TabIndex = 75;
            this.ddlTargetTvFormat.SelectedIndexChanged += new System.EventHandler(this.Format_SelectedIndexChanged);
            // 
            // tblButtons
            // 
            this.tblButtons.AutoSize = true;
            this.tblButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tblButtons.ColumnCount = 4;
            this.tblMain.SetColumnSpan(this.tblButtons, 2);
            this.tblButtons.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblButtons.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblButtons.Controls.Add(this.lblSave, 2, 1);
            this.tblButtons.Controls.Add(this.btnSave, 2, 0);
            this.tblButtons.Controls.Add(this.lblCleanupRules, 1, 1);
            this.tblButtons.Controls.Add(this.btnCleanupRules, 1, 0);
            this.tblButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tblButtons.Location = new System.Drawing.Point(3, 322);
            this.tblButtons.Name = "tblButtons";
            this.tblButtons.RowCount = 2;
            this.tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblButtons.Size = new System.Drawing.Size(678, 58);
            this.tblButtons.TabIndex = 10;
            // 
            // lblSave
            // 
            this.lblSave.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblSave.AutoSize = true;
            this.lblSave.Location = new System.Drawing.Point(371, 38);
            this.lblSave.Name = "lblSave";
            this.lblSave.Size = new System.Drawing.Size(40, 20);
            this.lblSave.TabIndex = 3;
            this.lblSave.Text = "Save";
            this.lblSave.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblSave, "Save Settings");
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnSave.Image = global::MovieRenamer.Properties.Resources.save25;
            this.btnSave.Location = new System.Drawing.Point(375, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(32, 32);
            this.btnSave.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnSave.TabIndex = 2;
            this.btnSave.TabStop = false;
            this.toolTip1.SetToolTip(this.btnSave, "Save these Settings");
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnSave.MouseLeave += new System.EventHandler(this.button_MouseLeave);
            this.btnSave.MouseHover += new System.EventHandler(this.button_MouseHover);
            // 
            // lblCleanupRules
            // 
            this.lblCleanupRules.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblCleanupRules.AutoSize = true;
            this.lblCleanupRules.Location = new System.Drawing.Point(266, 38);
            this.lblCleanupRules.Name = "lblCleanupRules";
            this.lblCleanupRules.Size = new System.Drawing.Size(99, 20);
            this.lblCleanupRules.TabIndex = 77;
            this.lblCleanupRules.Text = "Target Strings";
            this.lblCleanupRules.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblCleanupRules, "Strings that will be removed from filenames");
            // 
            // btnCleanupRules
            // 
            this.btnCleanupRules.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCleanupRules.Image = global::MovieRenamer.Properties.Resources.filter_40;
            this.btnCleanupRules.Location = new System.Drawing.Point(299, 3);
            this.btnCleanupRules.Name = "btnCleanupRules";
            this.btnCleanupRules.Size = new System.Drawing.Size(32, 32);
            this.btnCleanupRules.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnCleanupRules.TabIndex = 76;
            this.btnCleanupRules.TabStop = false;
            this.toolTip1.SetToolTip(this.btnCleanupRules, "Renaming Rules");
            this.btnCleanupRules.Click += new System.EventHandler(this.btnCleanupRules_Click);
            this.btnCleanupRules.MouseLeave += new System.EventHandler(this.button_MouseLeave);
            this.btnCleanupRules.MouseHover += new System.EventHandler(this.button_MouseHover);
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.SlateGray;
            this.ClientSize = new System.Drawing.Size(684, 405);
            this.Controls.Add(this.tblMain);
            this.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsForm_FormClosing);
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.tblMain.ResumeLayout(false);
            this.tblMain.PerformLayout();
            this.tblGeneral.ResumeLayout(false);
            this.tblGeneral.PerformLayout();
            this.tblStep1.ResumeLayout(false);
            this.tblStep1.PerformLayout();
            this.tblStep2.ResumeLayout(false);
            this.tblStep2.PerformLayout();
            this.tblButtons.ResumeLayout(false);
            this.tblButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCleanupRules)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
