/*
 * The parser reads the whole file once, when the form is created. InitializeComponent then adds
 * one labelled box per SETTINGS key to fields, and the constructor fills those boxes. Save puts
 * the values back into the same parser, so SaveSettings rewrites every section it read, not only
 * System.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MeldaZa.Controls;

namespace MeldaZa.Views
{
    /// <summary>
    /// Edits the System section of torbetec_service.ini, the section GlobalSession.reload reads.
    /// Save writes the section and closes with OK; Cancel or closing the window leaves the file
    /// as it was.
    /// </summary>
    public class frmGenesisSettings : Form
    {
        private const string SECTION = "System";
        private static readonly string[] SETTINGS = { "CO", "BRANCH", "CLIENTID", "SERVICEHOST", "DBHOST", "DBPORT", "DBUSER", "DBPWD", "DBNAME", "DBHOST2", "DBPORT2", "DBUSER2", "DBPWD2" };
        private readonly Dictionary<string, TextBox> fields = new Dictionary<string, TextBox>();
        private readonly IniParser ini = new IniParser(GlobalSession.config_file);
        private TableLayoutPanel tblFields;
        private CheckBox chkGSMSYSTEM;
        private Button btnSave;
        private Button btnCancel;

        public frmGenesisSettings()
        {
            // This must run first because it fills fields, and the lookups below throw on a key it
            // has not added.
            InitializeComponent();
            foreach (string key in SETTINGS)
                fields[key].Text = ini.GetSetting(SECTION, key);
            // Only an exact, case-sensitive "Y" checks the box, so "y" or an absent key leaves it
            // clear; Save always writes back "Y" or "N".
            chkGSMSYSTEM.Checked = ini.GetSetting(SECTION, "GSMSYSTEM").Equals("Y");
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            foreach (string key in SETTINGS)
                ini.AddSetting(SECTION, key, fields[key].Text.Trim());
            ini.AddSetting(SECTION, "GSMSYSTEM", chkGSMSYSTEM.Checked ? "Y" : "N");
            ini.SaveSettings();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Table height is 13 keys plus the GSMSYSTEM row: 14 × 26 + 6 = 370, and the buttons sit
        /// 10 pixels below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.tblFields = new TableLayoutPanel();
            this.chkGSMSYSTEM = new CheckBox();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // tblFields
            // 
            this.tblFields.ColumnCount = 2;
            this.tblFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            this.tblFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblFields.Dock = DockStyle.Top;
            this.tblFields.Height = (SETTINGS.Length + 1) * 26 + 6;
            this.tblFields.Name = "tblFields";
            foreach (string key in SETTINGS)
            {
                TextBox txt = new TextBox { Name = "txt" + key, Dock = DockStyle.Fill };
                if (key.StartsWith("DBPWD"))
                    txt.PasswordChar = '*';
                fields.Add(key, txt);
                this.tblFields.Controls.Add(new Label { Text = key, AutoSize = true, Anchor = AnchorStyles.Left });
                this.tblFields.Controls.Add(txt);
            }
            this.tblFields.Controls.Add(new Label { Text = "GSMSYSTEM", AutoSize = true, Anchor = AnchorStyles.Left });
            this.tblFields.Controls.Add(this.chkGSMSYSTEM);
            // 
            // chkGSMSYSTEM
            // 
            this.chkGSMSYSTEM.Name = "chkGSMSYSTEM";
            this.chkGSMSYSTEM.Text = "GSM tables";
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(216, this.tblFields.Height + 10);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(80, 28);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(302, this.tblFields.Height + 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 28);
            this.btnCancel.Text = "Cancel";
            // 
            // frmGenesisSettings
            // 
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(390, this.tblFields.Height + 48);
            this.Controls.Add(this.tblFields);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGenesisSettings";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.ResumeLayout(false);
        }
    }
}
