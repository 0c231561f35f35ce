namespace Updater
{
    partial class UpdaterForm
    {
        private System.ComponentModel.IContainer components = null;

        private Label labelStatus;
        private ProgressBar progressBar;
        private Label labelPercent;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdaterForm));
            labelStatus = new Label();
            progressBar = new ProgressBar();
            labelPercent = new Label();
            SuspendLayout();
            // 
            // labelStatus
            // 
            labelStatus.AutoEllipsis = true;
            labelStatus.Location = new Point(30, 20);
            labelStatus.Name = "labelStatus";
            labelStatus.Size = new Size(366, 20);
            labelStatus.TabIndex = 0;
            labelStatus.Text = "Checking for updates...";
            labelStatus.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            progressBar.Location = new Point(30, 50);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(333, 23);
            progressBar.TabIndex = 1;
            // 
            // labelPercent
            // 
            labelPercent.AutoSize = true;
            labelPercent.Location = new Point(373, 55);
            labelPercent.Name = "labelPercent";
            labelPercent.Size = new Size(23, 15);
            labelPercent.TabIndex = 2;
            labelPercent.Text = "0%";
            // 
            // UpdaterForm
            // 
            ClientSize = new Size(434, 110);
            Controls.Add(labelStatus);
            Controls.Add(progressBar);
            Controls.Add(labelPercent);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "UpdaterForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Updating Application...";
            Shown += UpdaterForm_Shown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
