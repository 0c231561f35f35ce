using System.Collections.Generic;
using System.Windows.Forms;

namespace MovieRenamer
{
    partial class ReportIssue
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbFeature;
        private System.Windows.Forms.RadioButton rbBug;
        private System.Windows.Forms.Label lblBuild;
        private System.Windows.Forms.Label lblProduct;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox tbDescription;
        private System.Windows.Forms.Label lblAttachment;
        private System.Windows.Forms.OpenFileDialog openAttachment;
        private System.Windows.Forms.PictureBox btnCancel;
        private System.Windows.Forms.PictureBox btnSubmit;
        public System.Windows.Forms.ToolTip toolTips;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblCancel;
        private System.Windows.Forms.Label lblSubmit;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Label lblBuildNo;
        private System.Windows.Forms.Label lblProductName;
        private System.Windows.Forms.Label lblAttachedFile;
        private System.Windows.Forms.Label lblEmailAddress;
        private System.Windows.Forms.Label lblFullName;
        private TableLayoutPanel tblMain;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel lblStatus;
        private TableLayoutPanel tblTop;
        private TableLayoutPanel tblBottom;
        private TableLayoutPanel tblMiddle;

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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportIssue));
            groupBox1 = new GroupBox();
            rbFeature = new RadioButton();
            rbBug = new RadioButton();
            lblBuild = new Label();
            lblProduct = new Label();
            lblDescription = new Label();
            tbDescription = new TextBox();
            lblAttachment = new Label();
            openAttachment = new OpenFileDialog();
            btnCancel = new PictureBox();
            btnSubmit = new PictureBox();
            toolTips = new ToolTip(components);
            lblEmail = new Label();
            lblName = new Label();
            lblProductName = new Label();
            lblBuildNo = new Label();
            lblAttachedFile = new Label();
            lblCancel = new Label();
            lblSubmit = new Label();
            lblFullName = new Label();
            lblEmailAddress = new Label();
            errorProvider = new ErrorProvider(components);
            tblMain = new TableLayoutPanel();
            statusStrip1 = new StatusStrip();
            lblStatus = new ToolStripStatusLabel();
            tblTop = new TableLayoutPanel();
            tblBottom = new TableLayoutPanel();
            tblMiddle = new TableLayoutPanel();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)btnCancel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnSubmit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)errorProvider).BeginInit();
            tblMain.SuspendLayout();
            statusStrip1.SuspendLayout();
            tblTop.SuspendLayout();
            tblBottom.SuspendLayout();
            tblMiddle.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.AutoSize = true;
            groupBox1.BackColor = System.Drawing.Color.SlateGray;
            groupBox1.Controls.Add(rbFeature);
            groupBox1.Controls.Add(rbBug);
            groupBox1.Dock = DockStyle.Fill;
            groupBox1.FlatStyle = FlatStyle.Flat;
            groupBox1.Location = new System.Drawing.Point(0, 0);
            groupBox1.Margin = new Padding(0);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new Padding(3, 4, 3, 4);
            tblTop.SetRowSpan(groupBox1, 4);
            groupBox1.Size = new System.Drawing.Size(161, 92);
            groupBox1.TabIndex = 5;
            groupBox1.TabStop = false;
            // 
            // rbFeature
            // 
            rbFeature.AutoSize = true;
            rbFeature.BackColor = System.Drawing.Color.SlateGray;
            rbFeature.FlatStyle = FlatStyle.Flat;
            rbFeature.ForeColor = System.Drawing.Color.White;
            rbFeature.Location = new System.Drawing.Point(11, 40);
            rbFeature.Margin = new Padding(3, 4, 3, 4);
            rbFeature.Name = "rbFeature";
            rbFeature.Size = new System.Drawing.Size(144, 24);
            rbFeature.TabIndex = 4;
            rbFeature.TabStop = true;
            rbFeature.Text = "Request a Feature";
            rbFeature.UseVisualStyleBackColor = false;
            // 
            // rbBug
            // 
            rbBug.AutoSize = true;
            rbBug.BackColor = System.Drawing.Color.SlateGray;
            rbBug.FlatStyle = FlatStyle.Flat;
            rbBug.ForeColor = System.Drawing.Color.White;
            rbBug.Location = new System.Drawing.Point(11, 14);
            rbBug.Margin = new Padding(3, 4, 3, 4);
            rbBug.Name = "rbBug";
            rbBug.Size = new System.Drawing.Size(52, 24);
            rbBug.TabIndex = 3;
            rbBug.TabStop = true;
            rbBug.Text = "Bug";
            rbBug.UseVisualStyleBackColor = false;
            // 
            // lblBuild
            // 
            lblBuild.Anchor = AnchorStyles.Left;
            lblBuild.AutoSize = true;
            lblBuild.ForeColor = System.Drawing.Color.White;
            lblBuild.Location = new System.Drawing.Point(339, 47);
            lblBuild.Name = "lblBuild";
            lblBuild.Size = new System.Drawing.Size(43, 20);
            lblBuild.TabIndex = 2;
            lblBuild.Text = "Build";
            toolTips.SetToolTip(lblBuild, "Set by the app");
            // 
            // lblProduct
            // 
            lblProduct.Anchor = AnchorStyles.Left;
            lblProduct.AutoSize = true;
            lblProduct.ForeColor = System.Drawing.Color.White;
            lblProduct.Location = new System.Drawing.Point(339, 25);
            lblProduct.Name = "lblProduct";
            lblProduct.Size = new System.Drawing.Size(60, 20);
            lblProduct.TabIndex = 4;
            lblProduct.Text = "Product";
            toolTips.SetToolTip(lblProduct, "Set by the app");
            // 
            // lblDescription
            // 
            lblDescription.AutoSize = true;
            lblDescription.ForeColor = System.Drawing.Color.White;
            lblDescription.Location = new System.Drawing.Point(3, 0);
            lblDescription.Margin = new Padding(3, 0, 3, 5);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new System.Drawing.Size(204, 20);
            lblDescription.TabIndex = 5;
            lblDescription.Text = "Description (1,024 chars max)";
            toolTips.SetToolTip(lblDescription, "Add a description below");
            // 
            // tbDescription
            // 
            tbDescription.AccessibleRole = AccessibleRole.None;
            tbDescription.BackColor = System.Drawing.Color.Black;
            tbDescription.Dock = DockStyle.Fill;
            tbDescription.ForeColor = System.Drawing.Color.White;
            tbDescription.Location = new System.Drawing.Point(3, 29);
            tbDescription.Margin = new Padding(3, 4, 3, 4);
            tbDescription.MaxLength = 1024;
            tbDescription.Multiline = true;
            tbDescription.Name = "tbDescription";
            tbDescription.ScrollBars = ScrollBars.Vertical;
            tbDescription.Size = new System.Drawing.Size(514, 77);
            tbDescription.TabIndex = 5;
            // 
            // lblAttachment
            // 
            lblAttachment.AutoSize = true;
            lblAttachment.ForeColor = System.Drawing.Color.White;
            lblAttachment.Location = new System.Drawing.Point(3, 110);
            lblAttachment.Margin = new Padding(3, 0, 3, 5);
            lblAttachment.Name = "lblAttachment";
            lblAttachment.Size = new System.Drawing.Size(191, 20);
            lblAttachment.TabIndex = 7;
            lblAttachment.Text = "Click to Add an Attachment";
            toolTips.SetToolTip(lblAttachment, "Click on the box below");
            // 
            // openAttachment
            // 
            openAttachment.FileName = "openFileDialog1";
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            btnCancel.Image = Properties.Resources.cancel;
            btnCancel.Location = new System.Drawing.Point(405, 4);
            btnCancel.Margin = new Padding(3, 4, 3, 4);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(46, 32);
            btnCancel.SizeMode = PictureBoxSizeMode.Zoom;
            btnCancel.TabIndex = 9;
            btnCancel.TabStop = false;
            toolTips.SetToolTip(btnCancel, "Clear all data in form");
            btnCancel.Click += btnCancel_Click;
            btnCancel.MouseLeave += button_MouseLeave;
            btnCancel.MouseHover += button_MouseHover;
            // 
            // btnSubmit
            // 
            btnSubmit.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            btnSubmit.Image = Properties.Resources.mail_40;
            btnSubmit.Location = new System.Drawing.Point(457, 4);
            btnSubmit.Margin = new Padding(3, 4, 3, 4);
            btnSubmit.Name = "btnSubmit";
            btnSubmit.Size = new System.Drawing.Size(60, 32);
            btnSubmit.SizeMode = PictureBoxSizeMode.Zoom;
            btnSubmit.TabIndex = 10;
            btnSubmit.TabStop = false;
            toolTips.SetToolTip(btnSubmit, "Send form data");
            btnSubmit.Click += btnSubmit_Click;
            btnSubmit.MouseLeave += button_MouseLeave;
            btnSubmit.MouseHover += button_MouseHover;
            // 
            // lblEmail
            // 
            lblEmail.Anchor = AnchorStyles.Left;
            lblEmail.AutoSize = true;
            lblEmail.ForeColor = System.Drawing.Color.White;
            lblEmail.Location = new System.Drawing.Point(164, 47);
            lblEmail.Name = "lblEmail";
            lblEmail.Size = new System.Drawing.Size(46, 20);
            lblEmail.TabIndex = 12;
            lblEmail.Text = "Email";
            toolTips.SetToolTip(lblEmail, "Your email address");
            // 
            // lblName
            // 
            lblName.Anchor = AnchorStyles.Left;
            lblName.AutoSize = true;
            lblName.ForeColor = System.Drawing.Color.White;
            lblName.Location = new System.Drawing.Point(164, 25);
            lblName.Name = "lblName";
            lblName.Size = new System.Drawing.Size(49, 20);
            lblName.TabIndex = 14;
            lblName.Text = "Name";
            toolTips.SetToolTip(lblName, "Please state your name");
            // 
            // lblProductName
            // 
            lblProductName.BackColor = System.Drawing.Color.SlateGray;
            lblProductName.BorderStyle = BorderStyle.Fixed3D;
            lblProductName.FlatStyle = FlatStyle.Flat;
            lblProductName.ForeColor = System.Drawing.Color.White;
            lblProductName.Location = new System.Drawing.Point(405, 24);
            lblProductName.Name = "lblProductName";
            lblProductName.Size = new System.Drawing.Size(115, 22);
            lblProductName.TabIndex = 98;
            lblProductName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            toolTips.SetToolTip(lblProductName, "Read Only");
            // 
            // lblBuildNo
            // 
            lblBuildNo.BackColor = System.Drawing.Color.SlateGray;
            lblBuildNo.BorderStyle = BorderStyle.Fixed3D;
            lblBuildNo.FlatStyle = FlatStyle.Flat;
            lblBuildNo.ForeColor = System.Drawing.Color.White;
            lblBuildNo.Location = new System.Drawing.Point(405, 46);
            lblBuildNo.Name = "lblBuildNo";
            lblBuildNo.Size = new System.Drawing.Size(115, 22);
            lblBuildNo.TabIndex = 99;
            lblBuildNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            toolTips.SetToolTip(lblBuildNo, "Read Only");
            // 
            // lblAttachedFile
            // 
            lblAttachedFile.AutoEllipsis = true;
            lblAttachedFile.BackColor = System.Drawing.Color.White;
            lblAttachedFile.BorderStyle = BorderStyle.FixedSingle;
            lblAttachedFile.Dock = DockStyle.Fill;
            lblAttachedFile.FlatStyle = FlatStyle.Flat;
            lblAttachedFile.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblAttachedFile.ForeColor = System.Drawing.Color.Black;
            lblAttachedFile.Location = new System.Drawing.Point(3, 135);
            lblAttachedFile.Name = "lblAttachedFile";
            lblAttachedFile.Size = new System.Drawing.Size(514, 35);
            lblAttachedFile.TabIndex = 6;
            lblAttachedFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            toolTips.SetToolTip(lblAttachedFile, "Click to add an attachment");
            lblAttachedFile.UseCompatibleTextRendering = true;
            lblAttachedFile.Click += lblAttachedFile_Click;
            // 
            // lblCancel
            // 
            lblCancel.Dock = DockStyle.Top;
            lblCancel.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            lblCancel.ForeColor = System.Drawing.Color.White;
            lblCancel.Location = new System.Drawing.Point(405, 40);
            lblCancel.Name = "lblCancel";
            lblCancel.Size = new System.Drawing.Size(46, 21);
            lblCancel.TabIndex = 15;
            lblCancel.Text = "Clear";
            toolTips.SetToolTip(lblCancel, "Clear all data in form");
            // 
            // lblSubmit
            // 
            lblSubmit.AutoSize = true;
            lblSubmit.Dock = DockStyle.Top;
            lblSubmit.Font = new System.Drawing.Font("Segoe UI", 11.75F);
            lblSubmit.ForeColor = System.Drawing.Color.White;
            lblSubmit.Location = new System.Drawing.Point(457, 40);
            lblSubmit.Name = "lblSubmit";
            lblSubmit.Size = new System.Drawing.Size(60, 21);
            lblSubmit.TabIndex = 16;
            lblSubmit.Text = "Submit";
            toolTips.SetToolTip(lblSubmit, "Send Form Data");
            // 
            // lblFullName
            // 
            lblFullName.BackColor = System.Drawing.Color.SlateGray;
            lblFullName.BorderStyle = BorderStyle.Fixed3D;
            lblFullName.FlatStyle = FlatStyle.Flat;
            lblFullName.ForeColor = System.Drawing.Color.White;
            lblFullName.Location = new System.Drawing.Point(219, 24);
            lblFullName.Name = "lblFullName";
            lblFullName.Size = new System.Drawing.Size(114, 22);
            lblFullName.TabIndex = 101;
            lblFullName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            toolTips.SetToolTip(lblFullName, "Read Only");
            // 
            // lblEmailAddress
            // 
            lblEmailAddress.BackColor = System.Drawing.Color.SlateGray;
            lblEmailAddress.BorderStyle = BorderStyle.Fixed3D;
            lblEmailAddress.FlatStyle = FlatStyle.Flat;
            lblEmailAddress.ForeColor = System.Drawing.Color.White;
            lblEmailAddress.Location = new System.Drawing.Point(219, 46);
            lblEmailAddress.Name = "lblEmailAddress";
            lblEmailAddress.Size = new System.Drawing.Size(114, 22);
            lblEmailAddress.TabIndex = 102;
            lblEmailAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            toolTips.SetToolTip(lblEmailAddress, "Read Only");
            // 
            // errorProvider
            // 
            errorProvider.ContainerControl = this;
            // 
            // tblMain
            // 
            tblMain.AutoSize = true;
            tblMain.ColumnCount = 1;
            tblMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblMain.Controls.Add(statusStrip1, 0, 3);
            tblMain.Controls.Add(tblTop, 0, 0);
            tblMain.Controls.Add(tblBottom, 0, 2);
            tblMain.Controls.Add(tblMiddle, 0, 1);
            tblMain.Dock = DockStyle.Fill;
            tblMain.Location = new System.Drawing.Point(0, 0);
            tblMain.Name = "tblMain";
            tblMain.RowCount = 4;
            tblMain.RowStyles.Add(new RowStyle());
            tblMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblMain.RowStyles.Add(new RowStyle());
            tblMain.RowStyles.Add(new RowStyle());
            tblMain.Size = new System.Drawing.Size(526, 357);
            tblMain.TabIndex = 103;
            // 
            // statusStrip1
            // 
            statusStrip1.BackColor = System.Drawing.Color.SteelBlue;
            statusStrip1.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            statusStrip1.Items.AddRange(new ToolStripItem[] { lblStatus });
            statusStrip1.Location = new System.Drawing.Point(5, 335);
            statusStrip1.Margin = new Padding(5, 0, 0, 0);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(521, 22);
            statusStrip1.SizingGrip = false;
            statusStrip1.TabIndex = 104;
            statusStrip1.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            lblStatus.BackColor = System.Drawing.Color.Transparent;
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new System.Drawing.Size(475, 17);
            lblStatus.Spring = true;
            lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tblTop
            // 
            tblTop.AutoSize = true;
            tblTop.ColumnCount = 5;
            tblTop.ColumnStyles.Add(new ColumnStyle());
            tblTop.ColumnStyles.Add(new ColumnStyle());
            tblTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tblTop.ColumnStyles.Add(new ColumnStyle());
            tblTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tblTop.Controls.Add(groupBox1, 0, 0);
            tblTop.Controls.Add(lblName, 1, 1);
            tblTop.Controls.Add(lblBuildNo, 4, 2);
            tblTop.Controls.Add(lblFullName, 2, 1);
            tblTop.Controls.Add(lblProductName, 4, 1);
            tblTop.Controls.Add(lblEmail, 1, 2);
            tblTop.Controls.Add(lblEmailAddress, 2, 2);
            tblTop.Controls.Add(lblProduct, 3, 1);
            tblTop.Controls.Add(lblBuild, 3, 2);
            tblTop.Dock = DockStyle.Fill;
            tblTop.Location = new System.Drawing.Point(3, 0);
            tblTop.Margin = new Padding(3, 0, 0, 0);
            tblTop.Name = "tblTop";
            tblTop.RowCount = 4;
            tblTop.RowStyles.Add(new RowStyle());
            tblTop.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblTop.RowStyles.Add(new RowStyle());
            tblTop.RowStyles.Add(new RowStyle());
            tblTop.Size = new System.Drawing.Size(523, 92);
            tblTop.MinimumSize = new System.Drawing.Size(0, 92);
            tblTop.TabIndex = 105;
            // 
            // tblBottom
            // 
            tblBottom.AutoSize = true;
            tblBottom.ColumnCount = 3;
            tblBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblBottom.ColumnStyles.Add(new ColumnStyle());
            tblBottom.ColumnStyles.Add(new ColumnStyle());
            tblBottom.Controls.Add(btnCancel, 1, 0);
            tblBottom.Controls.Add(lblSubmit, 2, 1);
            tblBottom.Controls.Add(lblCancel, 1, 1);
            tblBottom.Controls.Add(btnSubmit, 2, 0);
            tblBottom.Dock = DockStyle.Fill;
            tblBottom.Location = new System.Drawing.Point(3, 271);
            tblBottom.Name = "tblBottom";
            tblBottom.RowCount = 2;
            tblBottom.RowStyles.Add(new RowStyle());
            tblBottom.RowStyles.Add(new RowStyle());
            tblBottom.Size = new System.Drawing.Size(520, 61);
            tblBottom.TabIndex = 106;
            // 
            // tblMiddle
            // 
            tblMiddle.ColumnCount = 1;
            tblMiddle.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblMiddle.Controls.Add(lblDescription, 0, 0);
            tblMiddle.Controls.Add(lblAttachedFile, 0, 3);
            tblMiddle.Controls.Add(tbDescription, 0, 1);
            tblMiddle.Controls.Add(lblAttachment, 0, 2);
            tblMiddle.Dock = DockStyle.Fill;
            tblMiddle.Location = new System.Drawing.Point(3, 95);
            tblMiddle.Name = "tblMiddle";
            tblMiddle.RowCount = 4;
            tblMiddle.RowStyles.Add(new RowStyle());
            tblMiddle.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblMiddle.RowStyles.Add(new RowStyle());
            tblMiddle.RowStyles.Add(new RowStyle());
            tblMiddle.Size = new System.Drawing.Size(520, 170);
            tblMiddle.TabIndex = 107;
            // 
            // ReportIssue
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.SlateGray;
            ClientSize = new System.Drawing.Size(526, 357);
            Controls.Add(tblMain);
            Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            ForeColor = System.Drawing.Color.White;
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ReportIssue";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Bugs / Features";
            Load += ReportIssueForm_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)btnCancel).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnSubmit).EndInit();
            ((System.ComponentModel.ISupportInitialize)errorProvider).EndInit();
            tblMain.ResumeLayout(false);
            tblMain.PerformLayout();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            tblTop.ResumeLayout(false);
            tblTop.PerformLayout();
            tblBottom.ResumeLayout(false);
            tblBottom.PerformLayout();
            tblMiddle.ResumeLayout(false);
            tblMiddle.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
