namespace MovieRenamer
{
    partial class RenamerForm
    {
        private System.ComponentModel.IContainer components = null;

        private FlowLayoutPanel pnlMenu;
        private Button buttonSettings;
        private Button buttonAbout;
        private Button buttonReportIssue;
        private GroupBox grpStep1;
        private Button buttonFind;
        private GroupBox grpStep2;
        public Button buttonRename;
        public Button buttonGoBack;
        public Button btnVS;
        public DataGridView videoList;
        private StatusStrip statusStrip;
        public ToolStripStatusLabel lblStatus;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private static Button New_Button(string text, EventHandler click)
        {
            var button = new Button { Text = text, AutoSize = true, BackColor = Color.LightSteelBlue, ForeColor = Color.Black, Margin = new Padding(6) };
            button.Click += click;
            return button;
        }

        private static DataGridViewTextBoxColumn New_Column(string property, string header, int width)
        {
            return new DataGridViewTextBoxColumn { Name = property, DataPropertyName = property, HeaderText = header, Width = width, ReadOnly = true };
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            buttonSettings = New_Button("Settings", buttonSettings_Click);
            buttonAbout = New_Button("About", buttonAbout_Click);
            buttonReportIssue = New_Button("Report issue", buttonReportIssue_Click);
            pnlMenu = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            pnlMenu.Controls.AddRange([buttonSettings, buttonAbout, buttonReportIssue]);

            buttonFind = New_Button("Find", buttonFind_Click);
            grpStep1 = new GroupBox { Text = "Step 1: Find videos", Dock = DockStyle.Top, Height = 70, ForeColor = Color.White };
            grpStep1.Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Fill, Controls = { buttonFind } });

            buttonRename = New_Button("Rename", buttonRename_Click);
            buttonGoBack = New_Button("Back", buttonGoBack_Click);
            btnVS = New_Button("VideoScaler", btnVS_Click);
            grpStep2 = new GroupBox { Text = "Step 2: Rename the selected videos", Dock = DockStyle.Top, Height = 70, ForeColor = Color.White };
            grpStep2.Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Fill, Controls = { buttonRename, buttonGoBack, btnVS } });

            videoList = new DataGridView
            {
                Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                RowHeadersVisible = false, BackgroundColor = Color.SlateGray, ForeColor = Color.Black,
            };
            videoList.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Checked", DataPropertyName = "Checked", HeaderText = "", Width = 30 });
            videoList.Columns.AddRange(
                New_Column("OriginalFileName", "File", 260), New_Column("VideoType", "Type", 60), New_Column("FileSize", "Size", 70),
                New_Column("TargetFolder", "Target", 220), New_Column("NewFileName", "New name", 260), New_Column("Status", "Status", 180));
            videoList.CurrentCellDirtyStateChanged += videoList_CurrentCellDirtyStateChanged;

            lblStatus = new ToolStripStatusLabel();
            statusStrip = new StatusStrip { BackColor = Color.SlateGray };
            statusStrip.Items.Add(lblStatus);

            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.SlateGray;
            ForeColor = Color.White;
            ClientSize = new Size(1100, 600);
            Controls.Add(videoList);
            Controls.Add(grpStep2);
            Controls.Add(grpStep1);
            Controls.Add(pnlMenu);
            Controls.Add(statusStrip);
            Name = "RenamerForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "MovieRenamer";
            Load += RenamerForm_Load;
            FormClosing += RenamerForm_FormClosing;
        }
    }
}
