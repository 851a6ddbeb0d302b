/*
 * The constructor fills each box from the GENESIS_FTP keys. Browse hands the current, unsaved box
 * values to dlgFTPDirectories, and Save copies all eight boxes back into the same parser before
 * rewriting the file.
 */
using MeldaZa.Controls;
using System;
using System.Windows.Forms;

namespace ZalvoNor {
    /// <summary>
    /// Edits the GENESIS_FTP section of torbetec_service.ini, the section frmRoot reads. The
    /// button beside the server folder browses the server with dlgFTPDirectories, which also
    /// brings back the trusted host key fingerprint. Save writes the section and closes with OK.
    /// </summary>
    public partial class frmSettings : Form {
        const string SECTION = "GENESIS_FTP";
        readonly IniParser ini;

        public frmSettings() {
            InitializeComponent();
            // The parser is built after InitializeComponent because the boxes it fills must exist.
            // It holds every section of the file, and SaveSettings writes all of them back.
            ini = new IniParser(frmRoot.config_file);
            txtHOST.Text = ini.GetSetting(SECTION, "HOST");
            txtPORT.Text = ini.GetSetting(SECTION, "PORT");
            txtUSER.Text = ini.GetSetting(SECTION, "USER");
            txtPASSWORD.Text = ini.GetSetting(SECTION, "PASSWORD");
            string protocol = ini.GetSetting(SECTION, "PROTOCOL");
            // A stored protocol that is not in the list, including the "" returned for an absent
            // key, is added as an item. A DropDownList can only select an existing item, so
            // without this the stored value would be lost on Save.
            if (!cboPROTOCOL.Items.Contains(protocol)) {
                cboPROTOCOL.Items.Add(protocol);
            }
            cboPROTOCOL.SelectedItem = protocol;
            txtLOCALDIR.Text = ini.GetSetting(SECTION, "LOCALDIR");
            txtSERVERDIR.Text = ini.GetSetting(SECTION, "SERVERDIR");
            txtFINGERPRINT.Text = ini.GetSetting(SECTION, "FINGERPRINT");
        }

        private void btnBrowse_Click(object sender, EventArgs e) {
            // The dialog receives whatever is currently typed, not the saved file values; the port
            // goes through Object2Int.
            using (dlgFTPDirectories dlg = new dlgFTPDirectories(txtSERVERDIR.Text, cboPROTOCOL.Text, txtHOST.Text, txtPORT.Text.Object2Int(), txtUSER.Text, txtPASSWORD.Text, txtFINGERPRINT.Text)) {
                // Only an OK result replaces the server folder and the fingerprint; cancelling the
                // dialog keeps both.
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
            // The password is stored untrimmed, unlike the other boxes, so any leading or trailing
            // spaces are kept.
            ini.AddSetting(SECTION, "PASSWORD", txtPASSWORD.Text);
            ini.AddSetting(SECTION, "PROTOCOL", cboPROTOCOL.Text);
            ini.AddSetting(SECTION, "LOCALDIR", txtLOCALDIR.Text.Trim());
            ini.AddSetting(SECTION, "SERVERDIR", txtSERVERDIR.Text.Trim());
            ini.AddSetting(SECTION, "FINGERPRINT", txtFINGERPRINT.Text.Trim());
            // Nothing reaches the disk before this call, so Cancel leaves the file unchanged.
            ini.SaveSettings();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
