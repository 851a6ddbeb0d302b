using MeldaZa.Controls;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ZalvoNor {
    /// <summary>
    /// Edits the GENESIS_FTP section of torbetec_service.ini, the section frmRoot reads. The
    /// button beside the server folder browses the server with dlgFTPDirectories, which also
    /// brings back the trusted host key fingerprint. Save writes the section and closes with OK.
    /// </summary>
    public class frmSettings : Form {
        const string SECTION = "GENESIS_FTP";
        readonly string config_file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86), "torbetec_service.ini");
        readonly IniParser ini;
        TextBox txtHOST, txtPORT, txtUSER, txtPASSWORD, txtLOCALDIR, txtSERVERDIR, txtFINGERPRINT;
        ComboBox cboPROTOCOL;
        Button btnBrowse, btnSave, btnCancel;

        public frmSettings() {
            InitializeComponent();
            ini = new IniParser(config_file);
            txtHOST.Text = ini.GetSetting(SECTION, "HOST");
            txtPORT.Text = ini.GetSetting(SECTION, "PORT");
            txtUSER.Text = ini.GetSetting(SECTION, "USER");
            txtPASSWORD.Text = ini.GetSetting(SECTION, "PASSWORD");
            cboPROTOCOL.Text = ini.GetSetting(SECTION, "PROTOCOL") == "FTP" ? "FTP" : "SFTP";
            txtLOCALDIR.Text = ini.GetSetting(SECTION, "LOCALDIR");
            txtSERVERDIR.Text = ini.GetSetting(SECTION, "SERVERDIR");
            txtFINGERPRINT.Text = ini.GetSetting(SECTION, "FINGERPRINT");
        }

        private void btnBrowse_Click(object sender, EventArgs e) {
            using (dlgFTPDirectories dlg = new dlgFTPDirectories(txtSERVERDIR.Text, cboPROTOCOL.Text, txtHOST.Text, txtPORT.Text.Object2Int(), txtUSER.Text, txtPASSWORD.Text, txtFINGERPRINT.Text)) {
                if (dlg.ShowDialog(this) == DialogResult.OK) {
                    txtSERVERDIR.Text = dlg.SelectedURL;
                    txtFINGERPRINT.Text = dlg.FTP_FINGERPRINT;
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e) {
            ini.AddSetting(SECTION, "HOST", txtHOST.Text.Trim());
            ini.AddSetting(SECTION, "PORT", txtPORT.Text.Trim());
            ini.AddSetting(SECTION, "USER", txtUSER.Text.Trim());
            ini.AddSetting(SECTION, "PASSWORD", txtPASSWORD.Text);
            ini.AddSetting(SECTION, "PROTOCOL", cboPROTOCOL.Text);
            ini.AddSetting(SECTION, "LOCALDIR", txtLOCALDIR.Text.Trim());
            ini.AddSetting(SECTION, "SERVERDIR", txtSERVERDIR.Text.Trim());
            ini.AddSetting(SECTION, "FINGERPRINT", txtFINGERPRINT.Text.Trim());
            ini.SaveSettings();
            DialogResult = DialogResult.OK;
            Close();
        }

        private TextBox AddField(string caption, string name, int row) {
            this.Controls.Add(new Label { Text = caption, Location = new Point(12, 15 + row * 28), AutoSize = true });
            TextBox txt = new TextBox { Name = name, Location = new Point(110, 12 + row * 28), Size = new Size(300, 20) };
            this.Controls.Add(txt);
            return txt;
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            this.txtHOST = AddField("Host", "txtHOST", 0);
            this.txtPORT = AddField("Port", "txtPORT", 1);
            this.txtUSER = AddField("User", "txtUSER", 2);
            this.txtPASSWORD = AddField("Password", "txtPASSWORD", 3);
            this.txtPASSWORD.PasswordChar = '*';
            this.Controls.Add(new Label { Text = "Protocol", Location = new Point(12, 127), AutoSize = true });
            this.cboPROTOCOL = new ComboBox { Name = "cboPROTOCOL", Location = new Point(110, 124), Size = new Size(100, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            this.cboPROTOCOL.Items.AddRange(new object[] { "SFTP", "FTP" });
            this.Controls.Add(this.cboPROTOCOL);
            this.txtLOCALDIR = AddField("Local Folder", "txtLOCALDIR", 5);
            this.txtSERVERDIR = AddField("Server Folder", "txtSERVERDIR", 6);
            this.txtSERVERDIR.Width = 266;
            this.btnBrowse = new Button { Name = "btnBrowse", Text = "...", Location = new Point(380, 178), Size = new Size(30, 22) };
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.Controls.Add(this.btnBrowse);
            this.txtFINGERPRINT = AddField("Fingerprint", "txtFINGERPRINT", 7);
            this.btnSave = new Button { Name = "btnSave", Text = "&Save", Location = new Point(244, 236), Size = new Size(80, 28) };
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(330, 236), Size = new Size(80, 28), DialogResult = DialogResult.Cancel };
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(424, 276);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.ResumeLayout(false);
        }
    }
}
