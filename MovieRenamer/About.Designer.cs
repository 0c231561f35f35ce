namespace MovieRenamer
{
    partial class About
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
            LinkIcons8 = new LinkLabel();
            linkTerms = new LinkLabel();
            linkPrivacy = new LinkLabel();
            lblLicenseKey = new Label();
            lblUserName = new Label();
            lblEmail = new Label();
            label4 = new Label();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            tblMain = new TableLayoutPanel();
            tblLicensing = new TableLayoutPanel();
            lblAttributions = new Label();
            flowLayoutPanel1 = new FlowLayoutPanel();
            linkTVMaze = new LinkLabel();
            linkWikiData = new LinkLabel();
            tbCommentary = new TextBox();
            tblMain.SuspendLayout();
            tblLicensing.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // LinkIcons8
            // 
            LinkIcons8.AutoSize = true;
            LinkIcons8.Dock = DockStyle.Fill;
            LinkIcons8.ForeColor = Color.White;
            LinkIcons8.LinkColor = Color.White;
            LinkIcons8.Location = new Point(3, 0);
            LinkIcons8.Name = "LinkIcons8";
            LinkIcons8.Size = new Size(43, 20);
            LinkIcons8.TabIndex = 5;
            LinkIcons8.TabStop = true;
            LinkIcons8.Tag = "https://icons8.com/";
            LinkIcons8.Text = "Icons";
            LinkIcons8.LinkClicked += LinkAttribution_LinkClicked;
            // 
            // linkTerms
            // 
            linkTerms.AutoSize = true;
            linkTerms.Dock = DockStyle.Fill;
            linkTerms.ForeColor = Color.White;
            linkTerms.LinkColor = Color.White;
            linkTerms.Location = new Point(607, 69);
            linkTerms.Name = "linkTerms";
            linkTerms.Size = new Size(152, 22);
            linkTerms.TabIndex = 8;
            linkTerms.TabStop = true;
            linkTerms.Text = "Terms and Conditions";
            linkTerms.LinkClicked += linkTerms_LinkClicked;
            // 
            // linkPrivacy
            // 
            linkPrivacy.AutoSize = true;
            linkPrivacy.Dock = DockStyle.Fill;
            linkPrivacy.ForeColor = Color.White;
            linkPrivacy.LinkColor = Color.White;
            linkPrivacy.Location = new Point(607, 47);
            linkPrivacy.Name = "linkPrivacy";
            linkPrivacy.Size = new Size(152, 22);
            linkPrivacy.TabIndex = 7;
            linkPrivacy.TabStop = true;
            linkPrivacy.Text = "Privacy Policy";
            linkPrivacy.LinkClicked += linkPrivacy_LinkClicked;
            // 
            // lblLicenseKey
            // 
            lblLicenseKey.AutoSize = false;
            lblLicenseKey.BackColor = Color.White;
            lblLicenseKey.BorderStyle = BorderStyle.FixedSingle;
            lblLicenseKey.Dock = DockStyle.Fill;
            lblLicenseKey.ForeColor = Color.Black;
            lblLicenseKey.Location = new Point(115, 69);
            lblLicenseKey.Name = "lblLicenseKey";
            lblLicenseKey.Size = new Size(486, 22);
            lblLicenseKey.TabIndex = 6;
            lblLicenseKey.Text = "license key";
            lblLicenseKey.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblUserName
            // 
            lblUserName.AutoSize = false;
            lblUserName.BackColor = Color.White;
            lblUserName.BorderStyle = BorderStyle.FixedSingle;
            lblUserName.Dock = DockStyle.Fill;
            lblUserName.ForeColor = Color.Black;
            lblUserName.Location = new Point(115, 47);
            lblUserName.Name = "lblUserName";
            lblUserName.Size = new Size(486, 22);
            lblUserName.TabIndex = 5;
            lblUserName.Text = "name";
            lblUserName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblEmail
            // 
            lblEmail.AutoSize = false;
            lblEmail.BackColor = Color.White;
            lblEmail.BorderStyle = BorderStyle.FixedSingle;
            lblEmail.Dock = DockStyle.Fill;
            lblEmail.ForeColor = Color.Black;
            lblEmail.Location = new Point(115, 25);
            lblEmail.Name = "lblEmail";
            lblEmail.Size = new Size(486, 22);
            lblEmail.TabIndex = 4;
            lblEmail.Text = "email";
            lblEmail.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Dock = DockStyle.Fill;
            label4.ForeColor = Color.White;
            label4.Location = new Point(3, 69);
            label4.Name = "label4";
            label4.Size = new Size(106, 22);
            label4.TabIndex = 3;
            label4.Text = "License Key:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Dock = DockStyle.Fill;
            label3.ForeColor = Color.White;
            label3.Location = new Point(3, 47);
            label3.Name = "label3";
            label3.Size = new Size(106, 22);
            label3.TabIndex = 2;
            label3.Text = "Name:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Dock = DockStyle.Fill;
            label2.ForeColor = Color.White;
            label2.Location = new Point(3, 25);
            label2.Name = "label2";
            label2.Size = new Size(106, 22);
            label2.TabIndex = 1;
            label2.Text = "Email Address:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            tblLicensing.SetColumnSpan(label1, 2);
            label1.ForeColor = Color.White;
            label1.Location = new Point(3, 0);
            label1.Margin = new Padding(3, 0, 3, 5);
            label1.Name = "label1";
            label1.Size = new Size(327, 20);
            label1.TabIndex = 0;
            label1.Text = "Licensing Information (obtained at Registration)";
            // 
            // tblMain
            // 
            tblMain.ColumnCount = 1;
            tblMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblMain.Controls.Add(tblLicensing, 0, 1);
            tblMain.Controls.Add(tbCommentary, 0, 0);
            tblMain.Dock = DockStyle.Fill;
            tblMain.Location = new Point(0, 0);
            tblMain.Name = "tblMain";
            tblMain.RowCount = 2;
            tblMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblMain.RowStyles.Add(new RowStyle());
            tblMain.Size = new Size(768, 522);
            tblMain.TabIndex = 7;
            // 
            // tblLicensing
            // 
            tblLicensing.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tblLicensing.AutoSize = true;
            tblLicensing.ColumnCount = 3;
            tblLicensing.ColumnStyles.Add(new ColumnStyle());
            tblLicensing.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblLicensing.ColumnStyles.Add(new ColumnStyle());
            tblLicensing.Controls.Add(linkTerms, 2, 3);
            tblLicensing.Controls.Add(label1, 0, 0);
            tblLicensing.Controls.Add(linkPrivacy, 2, 2);
            tblLicensing.Controls.Add(label2, 0, 1);
            tblLicensing.Controls.Add(label3, 0, 2);
            tblLicensing.Controls.Add(label4, 0, 3);
            tblLicensing.Controls.Add(lblLicenseKey, 1, 3);
            tblLicensing.Controls.Add(lblUserName, 1, 2);
            tblLicensing.Controls.Add(lblEmail, 1, 1);
            tblLicensing.Controls.Add(lblAttributions, 0, 4);
            tblLicensing.Controls.Add(flowLayoutPanel1, 1, 4);
            tblLicensing.Location = new Point(3, 395);
            tblLicensing.Name = "tblLicensing";
            tblLicensing.RowCount = 5;
            tblLicensing.RowStyles.Add(new RowStyle());
            tblLicensing.RowStyles.Add(new RowStyle());
            tblLicensing.RowStyles.Add(new RowStyle());
            tblLicensing.RowStyles.Add(new RowStyle());
            tblLicensing.RowStyles.Add(new RowStyle());
            tblLicensing.Size = new Size(762, 124);
            tblLicensing.TabIndex = 1;
            // 
            // lblAttributions
            // 
            lblAttributions.AutoSize = true;
            lblAttributions.BackColor = Color.Transparent;
            lblAttributions.Dock = DockStyle.Fill;
            lblAttributions.ForeColor = Color.White;
            lblAttributions.Location = new Point(3, 101);
            lblAttributions.Margin = new Padding(3, 10, 3, 0);
            lblAttributions.Name = "lblAttributions";
            lblAttributions.Size = new Size(106, 23);
            lblAttributions.TabIndex = 9;
            lblAttributions.Text = "Attributions:";
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel1.Controls.Add(LinkIcons8);
            flowLayoutPanel1.Controls.Add(linkTVMaze);
            flowLayoutPanel1.Controls.Add(linkWikiData);
            flowLayoutPanel1.Dock = DockStyle.Fill;
            flowLayoutPanel1.Location = new Point(115, 101);
            flowLayoutPanel1.Margin = new Padding(3, 10, 3, 3);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(486, 20);
            flowLayoutPanel1.TabIndex = 10;
            // 
            // linkTVMaze
            // 
            linkTVMaze.AutoSize = true;
            linkTVMaze.ForeColor = Color.White;
            linkTVMaze.LinkColor = Color.White;
            linkTVMaze.Location = new Point(52, 0);
            linkTVMaze.Name = "linkTVMaze";
            linkTVMaze.Size = new Size(62, 20);
            linkTVMaze.TabIndex = 6;
            linkTVMaze.TabStop = true;
            linkTVMaze.Tag = "https://www.tvmaze.com/";
            linkTVMaze.Text = "TVMaze";
            linkTVMaze.LinkClicked += LinkAttribution_LinkClicked;
            // 
            // linkWikiData
            // 
            linkWikiData.AutoSize = true;
            linkWikiData.ForeColor = Color.White;
            linkWikiData.LinkColor = Color.White;
            linkWikiData.Location = new Point(120, 0);
            linkWikiData.Name = "linkWikiData";
            linkWikiData.Size = new Size(70, 20);
            linkWikiData.TabIndex = 7;
            linkWikiData.TabStop = true;
            linkWikiData.Tag = "https://www.wikidata.org/";
            linkWikiData.Text = "WikiData";
            linkWikiData.LinkClicked += LinkAttribution_LinkClicked;
            // 
            // tbCommentary
            // 
            tbCommentary.BackColor = Color.SlateGray;
            tbCommentary.Dock = DockStyle.Fill;
            tbCommentary.ForeColor = Color.White;
            tbCommentary.Location = new Point(3, 3);
            tbCommentary.Multiline = true;
            tbCommentary.Name = "tbCommentary";
            tbCommentary.ScrollBars = ScrollBars.Vertical;
            tbCommentary.Size = new Size(762, 386);
            tbCommentary.TabIndex = 2;
            // 
            // About
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.SlateGray;
            ClientSize = new Size(768, 522);
            Controls.Add(tblMain);
            Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4, 3, 4, 3);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "About";
            StartPosition = FormStartPosition.CenterParent;
            Text = "About MovieRenamer...";
            Load += tsAbout_Load;
            tblMain.ResumeLayout(false);
            tblMain.PerformLayout();
            tblLicensing.ResumeLayout(false);
            tblLicensing.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        private LinkLabel LinkIcons8;
        private Label lblEmail;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
        private Label lblLicenseKey;
        private Label lblUserName;
        private LinkLabel linkPrivacy;
        private LinkLabel linkTerms;
        private TableLayoutPanel tblMain;
        private TableLayoutPanel tblLicensing;
        private TextBox tbCommentary;
        private Label lblAttributions;
        private FlowLayoutPanel flowLayoutPanel1;
        private LinkLabel linkTVMaze;
        private LinkLabel linkWikiData;
    }
}
