using ZalvoNor.Properties;

namespace ZalvoNor
{
    partial class dlgFTPDirectories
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgFTPDirectories));
            this.pnlTop = new System.Windows.Forms.Panel();
            this.txtParent = new System.Windows.Forms.TextBox();
            this.txtHistory = new System.Windows.Forms.ComboBox();
            this.btnHome = new System.Windows.Forms.Button();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlStatus = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.txtSelected = new System.Windows.Forms.Label();
            this.listFiles = new System.Windows.Forms.ListView();
            this.conMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.file_larger_icons = new System.Windows.Forms.ImageList(this.components);
            this.file_small_icons = new System.Windows.Forms.ImageList(this.components);
            this.background_load = new System.ComponentModel.BackgroundWorker();
            this.image_actions = new System.Windows.Forms.ImageList(this.components);
            this.pnlTop.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.conMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.txtParent);
            this.pnlTop.Controls.Add(this.txtHistory);
            this.pnlTop.Controls.Add(this.btnHome);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(714, 55);
            this.pnlTop.TabIndex = 0;
            // 
            // txtParent
            // 
            this.txtParent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtParent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtParent.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtParent.Location = new System.Drawing.Point(255, 12);
            this.txtParent.Name = "txtParent";
            this.txtParent.Size = new System.Drawing.Size(447, 22);
            this.txtParent.TabIndex = 2;
            this.txtParent.Leave += new System.EventHandler(this.txtParent_Leave);
            // 
            // txtHistory
            // 
            this.txtHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.txtHistory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.txtHistory.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtHistory.FormattingEnabled = true;
            this.txtHistory.Location = new System.Drawing.Point(57, 12);
            this.txtHistory.Name = "txtHistory";
            this.txtHistory.Size = new System.Drawing.Size(192, 32);
            this.txtHistory.TabIndex = 1;
            this.txtHistory.SelectedIndexChanged += new System.EventHandler(this.txtHistory_SelectedIndexChanged);
            // 
            // btnHome
            // 
            this.btnHome.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnHome.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnHome.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHome.Image = global::ZalvoNor.Properties.Resources.icons8_home_32px;
            this.btnHome.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnHome.Location = new System.Drawing.Point(0, 0);
            this.btnHome.Name = "btnHome";
            this.btnHome.Size = new System.Drawing.Size(56, 55);
            this.btnHome.TabIndex = 0;
            this.btnHome.Text = "Home";
            this.btnHome.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnHome.UseVisualStyleBackColor = true;
            this.btnHome.Click += new System.EventHandler(this.btnHome_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.pnlStatus);
            this.pnlBottom.Controls.Add(this.btnSubmit);
            this.pnlBottom.Controls.Add(this.txtSelected);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 350);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(714, 100);
            this.pnlBottom.TabIndex = 1;
            // 
            // pnlStatus
            // 
            this.pnlStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlStatus.Controls.Add(this.lblStatus);
            this.pnlStatus.Controls.Add(this.pictureBox1);
            this.pnlStatus.Location = new System.Drawing.Point(3, 34);
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new System.Drawing.Size(482, 64);
            this.pnlStatus.TabIndex = 2;
            // 
            // lblStatus
            // 
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.Location = new System.Drawing.Point(100, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(380, 62);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "...";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Image = global::ZalvoNor.Properties.Resources._09b24e31234507_564a1d23c07b4;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(100, 62);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // btnSubmit
            // 
            this.btnSubmit.Image = global::ZalvoNor.Properties.Resources.icons8_save_48px1;
            this.btnSubmit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSubmit.Location = new System.Drawing.Point(594, 46);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(117, 51);
            this.btnSubmit.TabIndex = 1;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // txtSelected
            // 
            this.txtSelected.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtSelected.Location = new System.Drawing.Point(0, 0);
            this.txtSelected.Name = "txtSelected";
            this.txtSelected.Size = new System.Drawing.Size(714, 43);
            this.txtSelected.TabIndex = 0;
            this.txtSelected.Text = "...";
            this.txtSelected.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // listFiles
            // 
            this.listFiles.ContextMenuStrip = this.conMenu;
            this.listFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listFiles.HideSelection = false;
            this.listFiles.LargeImageList = this.file_larger_icons;
            this.listFiles.Location = new System.Drawing.Point(0, 55);
            this.listFiles.Name = "listFiles";
            this.listFiles.ShowItemToolTips = true;
            this.listFiles.Size = new System.Drawing.Size(714, 295);
            this.listFiles.SmallImageList = this.file_small_icons;
            this.listFiles.TabIndex = 2;
            this.listFiles.UseCompatibleStateImageBehavior = false;
            this.listFiles.SelectedIndexChanged += new System.EventHandler(this.listFiles_SelectedIndexChanged);
            this.listFiles.DoubleClick += new System.EventHandler(this.listFiles_DoubleClick);
            // 
            // conMenu
            // 
            this.conMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newDirectoryToolStripMenuItem,
            this.openToolStripMenuItem,
            this.selectToolStripMenuItem,
            this.toolStripMenuItem1,
            this.removeToolStripMenuItem});
            this.conMenu.Name = "conMenu";
            this.conMenu.Size = new System.Drawing.Size(150, 98);
            // 
            // newDirectoryToolStripMenuItem
            // 
            this.newDirectoryToolStripMenuItem.Enabled = false;
            this.newDirectoryToolStripMenuItem.Image = global::ZalvoNor.Properties.Resources.icons8_add_48px;
            this.newDirectoryToolStripMenuItem.Name = "newDirectoryToolStripMenuItem";
            this.newDirectoryToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.newDirectoryToolStripMenuItem.Text = "New Directory";
            this.newDirectoryToolStripMenuItem.Click += new System.EventHandler(this.newDirectoryToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = global::ZalvoNor.Properties.Resources.icons8_opened_folder_48px;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // selectToolStripMenuItem
            // 
            this.selectToolStripMenuItem.Image = global::ZalvoNor.Properties.Resources.icons8_ok_48px;
            this.selectToolStripMenuItem.Name = "selectToolStripMenuItem";
            this.selectToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.selectToolStripMenuItem.Text = "Select";
            this.selectToolStripMenuItem.Click += new System.EventHandler(this.selectToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(146, 6);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Enabled = false;
            this.removeToolStripMenuItem.Image = global::ZalvoNor.Properties.Resources.icons8_delete_bin_48px;
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // file_larger_icons
            // 
            this.file_larger_icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("file_larger_icons.ImageStream")));
            this.file_larger_icons.TransparentColor = System.Drawing.Color.Transparent;
            this.file_larger_icons.Images.SetKeyName(0, "icons8_add_folder_96px.png");
            this.file_larger_icons.Images.SetKeyName(1, "icons8_archive_folder_96px.png");
            this.file_larger_icons.Images.SetKeyName(2, "icons8_chrome_96px.png");
            this.file_larger_icons.Images.SetKeyName(3, "icons8_document_96px.png");
            this.file_larger_icons.Images.SetKeyName(4, "icons8_file_96px.png");
            this.file_larger_icons.Images.SetKeyName(5, "icons8_folder_96px.png");
            this.file_larger_icons.Images.SetKeyName(6, "icons8_google_play_96px.png");
            this.file_larger_icons.Images.SetKeyName(7, "icons8_google_plus_96px.png");
            this.file_larger_icons.Images.SetKeyName(8, "icons8_microsoft_outlook_96px.png");
            this.file_larger_icons.Images.SetKeyName(9, "icons8_microsoft_word_96px.png");
            this.file_larger_icons.Images.SetKeyName(10, "icons8_office_365_96px.png");
            this.file_larger_icons.Images.SetKeyName(11, "icons8_opened_folder_96px.png");
            this.file_larger_icons.Images.SetKeyName(12, "icons8_pdf_96px.png");
            this.file_larger_icons.Images.SetKeyName(13, "icons8_utorrent_96px.png");
            this.file_larger_icons.Images.SetKeyName(14, "icons8_windows8_96px.png");
            this.file_larger_icons.Images.SetKeyName(15, "icons8_word_96px.png");
            // 
            // file_small_icons
            // 
            this.file_small_icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("file_small_icons.ImageStream")));
            this.file_small_icons.TransparentColor = System.Drawing.Color.Transparent;
            this.file_small_icons.Images.SetKeyName(0, "icons8_add_folder_96px.png");
            this.file_small_icons.Images.SetKeyName(1, "icons8_archive_folder_96px.png");
            this.file_small_icons.Images.SetKeyName(2, "icons8_chrome_96px.png");
            this.file_small_icons.Images.SetKeyName(3, "icons8_document_96px.png");
            this.file_small_icons.Images.SetKeyName(4, "icons8_file_96px.png");
            this.file_small_icons.Images.SetKeyName(5, "icons8_folder_96px.png");
            this.file_small_icons.Images.SetKeyName(6, "icons8_google_play_96px.png");
            this.file_small_icons.Images.SetKeyName(7, "icons8_google_plus_96px.png");
            this.file_small_icons.Images.SetKeyName(8, "icons8_microsoft_outlook_96px.png");
            this.file_small_icons.Images.SetKeyName(9, "icons8_microsoft_word_96px.png");
            this.file_small_icons.Images.SetKeyName(10, "icons8_office_365_96px.png");
            this.file_small_icons.Images.SetKeyName(11, "icons8_opened_folder_96px.png");
            this.file_small_icons.Images.SetKeyName(12, "icons8_pdf_96px.png");
            this.file_small_icons.Images.SetKeyName(13, "icons8_utorrent_96px.png");
            this.file_small_icons.Images.SetKeyName(14, "icons8_windows8_96px.png");
            this.file_small_icons.Images.SetKeyName(15, "icons8_word_96px.png");
            // 
            // background_load
            // 
            this.background_load.WorkerReportsProgress = true;
            this.background_load.WorkerSupportsCancellation = true;
            this.background_load.DoWork += new System.ComponentModel.DoWorkEventHandler(this.background_load_DoWork);
            this.background_load.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.background_load_RunWorkerCompleted);
            // 
            // image_actions
            // 
            this.image_actions.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image_actions.ImageStream")));
            this.image_actions.TransparentColor = System.Drawing.Color.Transparent;
            this.image_actions.Images.SetKeyName(0, "icons8_add_48px.png");
            this.image_actions.Images.SetKeyName(1, "icons8_add_database_48px.png");
            this.image_actions.Images.SetKeyName(2, "icons8_delete_bin_48px.png");
            this.image_actions.Images.SetKeyName(3, "icons8_edit_48px.png");
            this.image_actions.Images.SetKeyName(4, "icons8_home_48px.png");
            this.image_actions.Images.SetKeyName(5, "icons8_keyboard_48px.png");
            this.image_actions.Images.SetKeyName(6, "icons8_maintenance_48px.png");
            this.image_actions.Images.SetKeyName(7, "icons8_next_48px_1.png");
            this.image_actions.Images.SetKeyName(8, "icons8_ok_48px.png");
            this.image_actions.Images.SetKeyName(9, "icons8_opened_folder_48px.png");
            this.image_actions.Images.SetKeyName(10, "icons8_printer_maintenance_48px.png");
            this.image_actions.Images.SetKeyName(11, "icons8_reset_48px.png");
            this.image_actions.Images.SetKeyName(12, "icons8_save_48px.png");
            this.image_actions.Images.SetKeyName(13, "icons8_settings_48px.png");
            this.image_actions.Images.SetKeyName(14, "icons8_stop_squared_48px.png");
            this.image_actions.Images.SetKeyName(15, "icons8_timetable_48px.png");
            // 
            // dlgFTPDirectories
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(714, 450);
            this.Controls.Add(this.listFiles);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "dlgFTPDirectories";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FTP Client";
            this.Load += new System.EventHandler(this.dlgFTPDirectories_Load);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.pnlStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.conMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Button btnHome;
        private System.Windows.Forms.TextBox txtParent;
        private System.Windows.Forms.ComboBox txtHistory;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Label txtSelected;
        private System.Windows.Forms.Panel pnlStatus;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ListView listFiles;
        private System.ComponentModel.BackgroundWorker background_load;
        private System.Windows.Forms.ImageList image_actions;
        private System.Windows.Forms.ImageList file_larger_icons;
        private System.Windows.Forms.ContextMenuStrip conMenu;
        private System.Windows.Forms.ImageList file_small_icons;
        private System.Windows.Forms.ToolStripMenuItem newDirectoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
    }
}
