namespace MovieRenamer
{
    partial class CleanupRulesForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.TextBox tbRule;
        private System.Windows.Forms.PictureBox btnReload;
        private System.Windows.Forms.Label lblReload;
        private System.Windows.Forms.PictureBox btnSave;
        private System.Windows.Forms.Label lblSave;
        private System.Windows.Forms.Label lblInstructions;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TableLayoutPanel tblMain;
        private System.Windows.Forms.TableLayoutPanel tblRules;
        private System.Windows.Forms.ListBox lstRules;
        private System.Windows.Forms.TableLayoutPanel tblButtons;
        private System.Windows.Forms.PictureBox btnAdd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox btnEdit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox btnDelete;
        private System.Windows.Forms.Label label3;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CleanupRulesForm));
            lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            statusStrip = new System.Windows.Forms.StatusStrip();
            tbRule = new System.Windows.Forms.TextBox();
            lblInstructions = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            tblMain = new System.Windows.Forms.TableLayoutPanel();
            tblRules = new System.Windows.Forms.TableLayoutPanel();
            lstRules = new System.Windows.Forms.ListBox();
            tblButtons = new System.Windows.Forms.TableLayoutPanel();
            btnAdd = new System.Windows.Forms.PictureBox();
            label1 = new System.Windows.Forms.Label();
            btnEdit = new System.Windows.Forms.PictureBox();
            label2 = new System.Windows.Forms.Label();
            btnDelete = new System.Windows.Forms.PictureBox();
            label3 = new System.Windows.Forms.Label();
            btnSave = new System.Windows.Forms.PictureBox();
            lblSave = new System.Windows.Forms.Label();
            lblReload = new System.Windows.Forms.Label();
            btnReload = new System.Windows.Forms.PictureBox();
            statusStrip.SuspendLayout();
            tblMain.SuspendLayout();
            tblRules.SuspendLayout();
            tblButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)btnAdd).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnDelete).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnSave).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnReload).BeginInit();
            SuspendLayout();
            // 
            // lblStatus
            // 
            lblStatus.BackColor = System.Drawing.Color.Transparent;
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new System.Drawing.Size(383, 17);
            lblStatus.Spring = true;
            lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusStrip
            // 
            statusStrip.BackColor = System.Drawing.Color.SteelBlue;
            statusStrip.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { lblStatus });
            statusStrip.Location = new System.Drawing.Point(5, 453);
            statusStrip.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            statusStrip.Name = "statusStrip";
            statusStrip.Size = new System.Drawing.Size(398, 22);
            statusStrip.SizingGrip = false;
            statusStrip.TabIndex = 3;
            statusStrip.Text = "statusStrip1";
            // 
            // tbRule
            // 
            tblRules.SetColumnSpan(tbRule, 2);
            tbRule.Dock = System.Windows.Forms.DockStyle.Fill;
            tbRule.Location = new System.Drawing.Point(3, 262);
            tbRule.Name = "tbRule";
            tbRule.Size = new System.Drawing.Size(391, 27);
            tbRule.TabIndex = 5;
            // 
            // lblInstructions
            // 
            lblInstructions.Dock = System.Windows.Forms.DockStyle.Fill;
            lblInstructions.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblInstructions.Location = new System.Drawing.Point(3, 0);
            lblInstructions.Margin = new System.Windows.Forms.Padding(3, 0, 3, 5);
            lblInstructions.Name = "lblInstructions";
            lblInstructions.Size = new System.Drawing.Size(397, 66);
            lblInstructions.TabIndex = 16;
            lblInstructions.Text = "Target strings  below will be removed from filenames by MovieRenamer automatically.  Maintain the list of target strings here.";
            lblInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label7.Location = new System.Drawing.Point(3, 239);
            label7.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(100, 20);
            label7.TabIndex = 17;
            label7.Text = "Target String";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Dock = System.Windows.Forms.DockStyle.Top;
            label6.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label6.Location = new System.Drawing.Point(3, 71);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(397, 20);
            label6.TabIndex = 18;
            label6.Text = "Existing Target Strings";
            // 
            // tblMain
            // 
            tblMain.ColumnCount = 1;
            tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tblMain.Controls.Add(statusStrip, 0, 3);
            tblMain.Controls.Add(lblInstructions, 0, 0);
            tblMain.Controls.Add(label6, 0, 1);
            tblMain.Controls.Add(tblRules, 0, 2);
            tblMain.Dock = System.Windows.Forms.DockStyle.Fill;
            tblMain.Location = new System.Drawing.Point(0, 0);
            tblMain.Name = "tblMain";
            tblMain.RowCount = 4;
            tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblMain.Size = new System.Drawing.Size(403, 469);
            tblMain.TabIndex = 19;
            // 
            // tblRules
            // 
            tblRules.ColumnCount = 2;
            tblRules.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tblRules.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblRules.Controls.Add(tbRule, 0, 6);
            tblRules.Controls.Add(label7, 0, 5);
            tblRules.Controls.Add(lstRules, 0, 0);
            tblRules.Controls.Add(tblButtons, 0, 8);
            tblRules.Controls.Add(btnSave, 1, 3);
            tblRules.Controls.Add(lblSave, 1, 4);
            tblRules.Controls.Add(lblReload, 1, 1);
            tblRules.Controls.Add(btnReload, 1, 0);
            tblRules.Dock = System.Windows.Forms.DockStyle.Fill;
            tblRules.Location = new System.Drawing.Point(3, 94);
            tblRules.Name = "tblRules";
            tblRules.RowCount = 9;
            tblRules.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblRules.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tblRules.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblRules.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblRules.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblRules.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblRules.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblRules.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblRules.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblRules.Size = new System.Drawing.Size(397, 356);
            tblRules.TabIndex = 17;
            // 
            // lstRules
            // 
            lstRules.Dock = System.Windows.Forms.DockStyle.Fill;
            lstRules.FormattingEnabled = true;
            lstRules.ItemHeight = 20;
            lstRules.Location = new System.Drawing.Point(3, 3);
            lstRules.Name = "lstRules";
            tblRules.SetRowSpan(lstRules, 5);
            lstRules.Size = new System.Drawing.Size(329, 228);
            lstRules.TabIndex = 5;
            lstRules.SelectedIndexChanged += lstRules_SelectedIndexChanged;
            lstRules.DoubleClick += lstRules_DoubleClick;
            // 
            // tblButtons
            // 
            tblButtons.AutoSize = true;
            tblButtons.ColumnCount = 3;
            tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblButtons.Controls.Add(btnAdd, 0, 0);
            tblButtons.Controls.Add(label1, 0, 1);
            tblButtons.Controls.Add(btnEdit, 1, 0);
            tblButtons.Controls.Add(label2, 1, 1);
            tblButtons.Controls.Add(btnDelete, 2, 0);
            tblButtons.Controls.Add(label3, 2, 1);
            tblButtons.Location = new System.Drawing.Point(3, 295);
            tblButtons.Name = "tblButtons";
            tblButtons.RowCount = 2;
            tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblButtons.Size = new System.Drawing.Size(143, 58);
            tblButtons.TabIndex = 19;
            // 
            // btnAdd
            // 
            btnAdd.Image = Properties.Resources.add_40;
            btnAdd.Location = new System.Drawing.Point(3, 3);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new System.Drawing.Size(33, 32);
            btnAdd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            btnAdd.TabIndex = 6;
            btnAdd.TabStop = false;
            btnAdd.Click += btnAdd_Click;
            btnAdd.MouseLeave += button_MouseLeave;
            btnAdd.MouseHover += button_MouseHover;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 38);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(37, 20);
            label1.TabIndex = 9;
            label1.Text = "Add";
            // 
            // btnEdit
            // 
            btnEdit.Image = Properties.Resources.edit_40;
            btnEdit.Location = new System.Drawing.Point(46, 3);
            btnEdit.Name = "btnEdit";
            btnEdit.Size = new System.Drawing.Size(33, 32);
            btnEdit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            btnEdit.TabIndex = 7;
            btnEdit.TabStop = false;
            btnEdit.Click += btnEdit_Click;
            btnEdit.MouseLeave += button_MouseLeave;
            btnEdit.MouseHover += button_MouseHover;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(46, 38);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(35, 20);
            label2.TabIndex = 10;
            label2.Text = "Edit";
            // 
            // btnDelete
            // 
            btnDelete.Image = Properties.Resources.delete_40;
            btnDelete.Location = new System.Drawing.Point(87, 3);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new System.Drawing.Size(40, 32);
            btnDelete.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            btnDelete.TabIndex = 8;
            btnDelete.TabStop = false;
            btnDelete.Click += btnDelete_Click;
            btnDelete.MouseLeave += button_MouseLeave;
            btnDelete.MouseHover += button_MouseHover;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(87, 38);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(53, 20);
            label3.TabIndex = 11;
            label3.Text = "Delete";
            // 
            // btnSave
            // 
            btnSave.Anchor = System.Windows.Forms.AnchorStyles.None;
            btnSave.Image = Properties.Resources.save25;
            btnSave.Location = new System.Drawing.Point(350, 179);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(32, 32);
            btnSave.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            btnSave.TabIndex = 14;
            btnSave.TabStop = false;
            btnSave.Click += btnSave_Click;
            btnSave.MouseLeave += button_MouseLeave;
            btnSave.MouseHover += button_MouseHover;
            // 
            // lblSave
            // 
            lblSave.Anchor = System.Windows.Forms.AnchorStyles.None;
            lblSave.AutoSize = true;
            lblSave.Location = new System.Drawing.Point(346, 214);
            lblSave.Name = "lblSave";
            lblSave.Size = new System.Drawing.Size(40, 20);
            lblSave.TabIndex = 15;
            lblSave.Text = "Save";
            // 
            // lblReload
            // 
            lblReload.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lblReload.AutoSize = true;
            lblReload.Location = new System.Drawing.Point(338, 38);
            lblReload.Name = "lblReload";
            lblReload.Size = new System.Drawing.Size(56, 20);
            lblReload.TabIndex = 13;
            lblReload.Text = "Reload";
            lblReload.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnReload
            // 
            btnReload.Dock = System.Windows.Forms.DockStyle.Top;
            btnReload.Image = Properties.Resources.reset_40;
            btnReload.Location = new System.Drawing.Point(338, 3);
            btnReload.Name = "btnReload";
            btnReload.Size = new System.Drawing.Size(56, 32);
            btnReload.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            btnReload.TabIndex = 12;
            btnReload.TabStop = false;
            btnReload.Click += btnReload_Click;
            btnReload.MouseLeave += button_MouseLeave;
            btnReload.MouseHover += button_MouseHover;
            // 
            // CleanupRulesForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.SlateGray;
            ClientSize = new System.Drawing.Size(403, 469);
            Controls.Add(tblMain);
            Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            ForeColor = System.Drawing.Color.White;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "CleanupRulesForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Maintain Target Strings";
            Load += CleanupRulesForm_Load;
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            tblMain.ResumeLayout(false);
            tblMain.PerformLayout();
            tblRules.ResumeLayout(false);
            tblRules.PerformLayout();
            tblButtons.ResumeLayout(false);
            tblButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)btnAdd).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnDelete).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnSave).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnReload).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
