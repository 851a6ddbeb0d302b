/*
 * Sign In, which Enter also triggers as AcceptButton, runs one parameterised SELECT, maps the
 * first matching row into USER and closes. Failures put a message in lblMessage and keep the
 * dialog open, so callers should read USER only after an OK result.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using MeldaZa.Controls;
using MeldaZa.Models;

namespace MeldaZa.Views
{
    /// <summary>
    /// Signs a user in against the SYSUser table through GlobalSession.DBSQL. On a match USER
    /// holds the user and the dialog closes with OK; a wrong code or password keeps it open.
    /// </summary>
    public class frmSignIn : Form
    {
        public genSYSUSER USER = null;
        private Label lblUser;
        private Label lblPassword;
        private Label lblMessage;
        private TextBox txtUser;
        private TextBox txtPassword;
        private Button btnSignIn;
        private Button btnCancel;

        public frmSignIn()
        {
            InitializeComponent();
        }

        private void btnSignIn_Click(object sender, EventArgs e)
        {
            // USER is cleared first so that a missing connection or a failed query leaves it null,
            // and the check below then reports the failure.
            USER = null;
            // When DBSQL is null, the ?. operator makes command null, which the next check
            // handles.
            SqlCommand command = GlobalSession.DBSQL?.PrepareCommand("SELECT [RECID], [USERCODE], [USERNAME], [STATUS], [DEFCO], [DEFBRANCH] FROM [SYSUser] WITH(NOLOCK) WHERE [USERCODE]=@USERCODE AND [PASSWORD]=@PASSWORD");
            if (command == null)
            {
                lblMessage.Text = "No database connection.";
                return;
            }
            // The user code is trimmed but the password is sent exactly as typed, so spaces in the
            // password count.
            command.Parameters.AddWithValue("@USERCODE", txtUser.Text.Trim());
            command.Parameters.AddWithValue("@PASSWORD", txtPassword.Text);
            try
            {
                using (SqlDataReader dataReader = command.ExecuteReader())
                {
                    // Only the first matching row is read.
                    if (dataReader.Read())
                        USER = DBUTILITY.GetSYSUSER_FROM_DB(dataReader);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. USER stays null, so a database error
                // shows the same wrong-code message as a bad password.
                Utils.WriteLog(" [SignIn] " + ex.Message, "frmSignIn.cs");
            }

            if (USER == null)
            {
                lblMessage.Text = "Wrong user code or password.";
                // The password is selected so that typing again replaces it.
                txtPassword.SelectAll();
                txtPassword.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblUser = new Label();
            this.lblPassword = new Label();
            this.lblMessage = new Label();
            this.txtUser = new TextBox();
            this.txtPassword = new TextBox();
            this.btnSignIn = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new Point(12, 15);
            this.lblUser.Name = "lblUser";
            this.lblUser.Text = "User Code";
            // 
            // txtUser
            // 
            this.txtUser.Location = new Point(100, 12);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new Size(180, 20);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new Point(12, 45);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "Password";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(100, 42);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(180, 20);
            // 
            // lblMessage
            // 
            this.lblMessage.ForeColor = Color.DarkRed;
            this.lblMessage.Location = new Point(12, 72);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(268, 18);
            // 
            // btnSignIn
            // 
            this.btnSignIn.Location = new Point(114, 96);
            this.btnSignIn.Name = "btnSignIn";
            this.btnSignIn.Size = new Size(80, 28);
            this.btnSignIn.Text = "Sign In";
            this.btnSignIn.Click += new EventHandler(this.btnSignIn_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(200, 96);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 28);
            this.btnCancel.Text = "Cancel";
            // 
            // frmSignIn
            // 
            this.AcceptButton = this.btnSignIn;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(294, 136);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnSignIn);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSignIn";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Sign In";
            this.ResumeLayout(false);
        }
    }
}
