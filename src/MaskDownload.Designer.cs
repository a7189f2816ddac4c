namespace Norrivex
{
    partial class MaskDownload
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaskDownload));
            this.pictureResult = new System.Windows.Forms.PictureBox();
            this.lblResult = new System.Windows.Forms.Label();
            this.panelResult = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblWait = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.list = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.lblPerc = new System.Windows.Forms.Label();
            this.progressBarZip = new System.Windows.Forms.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.lblZipPerc = new System.Windows.Forms.Label();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.pictureResult)).BeginInit();
            this.panelResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureResult
            // 
            resources.ApplyResources(this.pictureResult, "pictureResult");
            this.pictureResult.Name = "pictureResult";
            this.pictureResult.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureResult, resources.GetString("pictureResult.ToolTip"));
            // 
            // lblResult
            // 
            resources.ApplyResources(this.lblResult, "lblResult");
            this.lblResult.Name = "lblResult";
            this.toolTip1.SetToolTip(this.lblResult, resources.GetString("lblResult.ToolTip"));
            // 
            // panelResult
            // 
            resources.ApplyResources(this.panelResult, "panelResult");
            this.panelResult.Controls.Add(this.btnClose);
            this.panelResult.Controls.Add(this.pictureResult);
            this.panelResult.Controls.Add(this.lblResult);
            this.panelResult.Name = "panelResult";
            this.toolTip1.SetToolTip(this.panelResult, resources.GetString("panelResult.ToolTip"));
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.toolTip1.SetToolTip(this.btnClose, resources.GetString("btnClose.ToolTip"));
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            this.toolTip1.SetToolTip(this.progressBar1, resources.GetString("progressBar1.ToolTip"));
            // 
            // lblWait
            // 
            resources.ApplyResources(this.lblWait, "lblWait");
            this.lblWait.Name = "lblWait";
            this.toolTip1.SetToolTip(this.lblWait, resources.GetString("lblWait.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // list
            // 
            resources.ApplyResources(this.list, "list");
            this.list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.list.FullRowSelect = true;
            this.list.GridLines = true;
            this.list.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.list.MultiSelect = false;
            this.list.Name = "list";
            this.toolTip1.SetToolTip(this.list, resources.GetString("list.ToolTip"));
            this.list.UseCompatibleStateImageBehavior = false;
            this.list.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // lblPerc
            // 
            resources.ApplyResources(this.lblPerc, "lblPerc");
            this.lblPerc.Name = "lblPerc";
            this.toolTip1.SetToolTip(this.lblPerc, resources.GetString("lblPerc.ToolTip"));
            // 
            // progressBarZip
            // 
            resources.ApplyResources(this.progressBarZip, "progressBarZip");
            this.progressBarZip.Name = "progressBarZip";
            this.progressBarZip.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.toolTip1.SetToolTip(this.progressBarZip, resources.GetString("progressBarZip.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.toolTip1.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // lblZipPerc
            // 
            resources.ApplyResources(this.lblZipPerc, "lblZipPerc");
            this.lblZipPerc.Name = "lblZipPerc";
            this.toolTip1.SetToolTip(this.lblZipPerc, resources.GetString("lblZipPerc.ToolTip"));
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // MaskDownload
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblZipPerc);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progressBarZip);
            this.Controls.Add(this.lblPerc);
            this.Controls.Add(this.list);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblWait);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.panelResult);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "MaskDownload";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MaskDownload_FormClosing);
            this.Shown += new System.EventHandler(this.MaskDownload_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureResult)).EndInit();
            this.panelResult.ResumeLayout(false);
            this.panelResult.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.PictureBox pictureResult;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Panel panelResult;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblWait;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView list;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.Label lblPerc;
        private System.Windows.Forms.ProgressBar progressBarZip;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblZipPerc;
    }
}
