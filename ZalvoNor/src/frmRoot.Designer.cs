namespace ZalvoNor {
    partial class frmRoot {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRoot));
            this.timerService = new System.Windows.Forms.Timer(this.components);
            this.background_worker = new System.ComponentModel.BackgroundWorker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblMSG = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSettings = new System.Windows.Forms.Button();
            this.clTime = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.clStatus = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.clMessage = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.list_log = new System.Windows.Forms.ListView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.runToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fullToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appCodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appStyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appCodeAndStyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.appServerPluginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // timerService
            // 
            this.timerService.Enabled = true;
            this.timerService.Interval = 120000;
            // 
            // background_worker
            // 
            this.background_worker.WorkerReportsProgress = true;
            this.background_worker.WorkerSupportsCancellation = true;
            this.background_worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.background_worker_DoWork);
            this.background_worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.background_worker_RunWorkerCompleted);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblMSG);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnSettings);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 356);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(563, 94);
            this.panel1.TabIndex = 8;
            // 
            // lblMSG
            // 
            this.lblMSG.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblMSG.Location = new System.Drawing.Point(0, 29);
            this.lblMSG.Margin = new System.Windows.Forms.Padding(5);
            this.lblMSG.Name = "lblMSG";
            this.lblMSG.Padding = new System.Windows.Forms.Padding(5);
            this.lblMSG.Size = new System.Drawing.Size(423, 65);
            this.lblMSG.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(563, 29);
            this.label1.TabIndex = 4;
            this.label1.Text = "NOTE: Right Click For More Options";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnSettings
            // 
            this.btnSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettings.Image = global::ZalvoNor.Properties.Resources.icons8_maintenance_48px;
            this.btnSettings.Location = new System.Drawing.Point(431, 28);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(126, 60);
            this.btnSettings.TabIndex = 2;
            this.btnSettings.Text = "&Settings";
            this.btnSettings.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // clTime
            // 
            this.clTime.Text = "Time";
            this.clTime.Width = 120;
            // 
            // clStatus
            // 
            this.clStatus.Text = "Status";
            this.clStatus.Width = 100;
            // 
            // clMessage
            // 
            this.clMessage.Text = "Message";
            this.clMessage.Width = 300;
            // 
            // list_log
            // 
            this.list_log.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clMessage,
            this.clStatus,
            this.clTime});
            this.list_log.ContextMenuStrip = this.contextMenuStrip1;
            this.list_log.Dock = System.Windows.Forms.DockStyle.Fill;
            this.list_log.HideSelection = false;
            this.list_log.Location = new System.Drawing.Point(0, 100);
            this.list_log.Name = "list_log";
            this.list_log.Size = new System.Drawing.Size(563, 256);
            this.list_log.TabIndex = 7;
            this.list_log.UseCompatibleStateImageBehavior = false;
            this.list_log.View = System.Windows.Forms.View.Details;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runToolStripMenuItem,
            this.stopToolStripMenuItem,
            this.toolStripMenuItem1,
            this.settingsToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(181, 98);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // runToolStripMenuItem
            // 
            this.runToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fullToolStripMenuItem,
            this.appCodeToolStripMenuItem,
            this.appStyleToolStripMenuItem,
            this.appCodeAndStyleToolStripMenuItem,
            this.appServerPluginToolStripMenuItem});
            this.runToolStripMenuItem.Name = "runToolStripMenuItem";
            this.runToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.runToolStripMenuItem.Text = "&Start";
            this.runToolStripMenuItem.Click += new System.EventHandler(this.runToolStripMenuItem_Click);
            // 
            // fullToolStripMenuItem
            // 
            this.fullToolStripMenuItem.Name = "fullToolStripMenuItem";
            this.fullToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.fullToolStripMenuItem.Text = "Full";
            this.fullToolStripMenuItem.Click += new System.EventHandler(this.fullToolStripMenuItem_Click);
            // 
            // appCodeToolStripMenuItem
            // 
            this.appCodeToolStripMenuItem.Name = "appCodeToolStripMenuItem";
            this.appCodeToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.appCodeToolStripMenuItem.Text = "App Code";
            this.appCodeToolStripMenuItem.Click += new System.EventHandler(this.appCodeToolStripMenuItem_Click);
            // 
            // appStyleToolStripMenuItem
            // 
            this.appStyleToolStripMenuItem.Name = "appStyleToolStripMenuItem";
            this.appStyleToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.appStyleToolStripMenuItem.Text = "App Style";
            this.appStyleToolStripMenuItem.Click += new System.EventHandler(this.appStyleToolStripMenuItem_Click);
            // 
            // appCodeAndStyleToolStripMenuItem
            // 
            this.appCodeAndStyleToolStripMenuItem.Name = "appCodeAndStyleToolStripMenuItem";
            this.appCodeAndStyleToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.appCodeAndStyleToolStripMenuItem.Text = "App Code And Style";
            this.appCodeAndStyleToolStripMenuItem.Click += new System.EventHandler(this.appCodeAndStyleToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.stopToolStripMenuItem.Text = "S&top";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(177, 6);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.settingsToolStripMenuItem.Text = "S&ettings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitle.Location = new System.Drawing.Point(127, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(436, 100);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblTitle.Click += new System.EventHandler(this.lblTitle_Click);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblTitle);
            this.pnlTop.Controls.Add(this.picLogo);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(563, 100);
            this.pnlTop.TabIndex = 6;
            // 
            // picLogo
            // 
            this.picLogo.Dock = System.Windows.Forms.DockStyle.Left;
            this.picLogo.Image = global::ZalvoNor.Properties.Resources.Genesis_Retail_Software_01;
            this.picLogo.Location = new System.Drawing.Point(0, 0);
            this.picLogo.Name = "picLogo";
            this.picLogo.Padding = new System.Windows.Forms.Padding(10);
            this.picLogo.Size = new System.Drawing.Size(127, 100);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLogo.TabIndex = 0;
            this.picLogo.TabStop = false;
            // 
            // appServerPluginToolStripMenuItem
            // 
            this.appServerPluginToolStripMenuItem.Name = "appServerPluginToolStripMenuItem";
            this.appServerPluginToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.appServerPluginToolStripMenuItem.Text = "App Server Plugin";
            this.appServerPluginToolStripMenuItem.Click += new System.EventHandler(this.appServerPluginToolStripMenuItem_Click);
            // 
            // frmRoot
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(563, 450);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.list_log);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRoot";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ZalvoNor";
            this.Load += new System.EventHandler(this.frmRoot_Load);
            this.panel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer timerService;
        private System.ComponentModel.BackgroundWorker background_worker;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ColumnHeader clTime;
        private System.Windows.Forms.ColumnHeader clStatus;
        private System.Windows.Forms.ColumnHeader clMessage;
        private System.Windows.Forms.ListView list_log;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem runToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fullToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem appCodeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem appStyleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem appCodeAndStyleToolStripMenuItem;
        private System.Windows.Forms.Label lblMSG;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem appServerPluginToolStripMenuItem;
    }
}
