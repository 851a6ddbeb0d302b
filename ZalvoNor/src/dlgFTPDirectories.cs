/*
 * Lets the user browse directories on an FTP or SFTP server through WinSCP and pick one remote
 * path, which is left in SelectedURL with DialogResult.OK. Each navigation handler sets ParentURL
 * and calls LoadData, which adds the path to the history combo and starts the background worker.
 * The worker opens a session, lists ParentURL and fills the shared ftpFiles list with
 * subdirectories. The completion handler then rebuilds the list view from ftpFiles on the UI
 * thread. While a load runs, toggleStatus disables the list, top panel and Submit button, and
 * RefreshFiles starts no second run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WinSCP;
using SessionOptions = WinSCP.SessionOptions;
using MeldaZa.Controls;
using ZalvoNor.Properties;

namespace ZalvoNor
{
    public partial class dlgFTPDirectories : Form
    {
        /// <summary>
        /// Directory currently listed. An empty value means root, because DoWork replaces it with
        /// "/" before listing.
        /// </summary>
        public string ParentURL = "";
        public string ServerProtocol = "";
        /// <summary>
        /// Value returned to the caller. It starts as the initial directory, is replaced by a child
        /// path on selection, and is replaced by the label text on Save.
        /// </summary>
        public string SelectedURL = "";
        public string FTP_HOST = "";
        public string FTP_USER = "";
        public string FTP_PWD = "";
        /// <summary>
        /// For SFTP, an empty value makes DoWork scan the host key and ask the user. The accepted
        /// key is stored here, so later loads in this dialog skip the prompt.
        /// </summary>
        public string FTP_FINGERPRINT = "";
        public int FTP_PORT = 21;
        SessionOptions sessionOptions;

        /// <summary>
        /// Written by the worker and read by the completion handler. It is cleared only after the
        /// directory listing succeeds, so a failed connection leaves the previous contents.
        /// </summary>
        readonly List<RemoteFileInfo> ftpFiles = new List<RemoteFileInfo>();

        public dlgFTPDirectories(string parent_, string ftp_protocol, string ftp_host, int ftp_port, string ftp_user, string ftp_pwd, string ftp_fingerprint)
        {
            FTP_FINGERPRINT = ftp_fingerprint;
            ServerProtocol = ftp_protocol;
            SelectedURL = ParentURL = parent_;
            FTP_HOST = ftp_host;
            FTP_USER = ftp_user;
            FTP_PWD = ftp_pwd;
            FTP_PORT = ftp_port;
            InitializeComponent();
        }

        /// <summary>
        /// Return is turned into Tab and still passed on. Escape closes without setting
        /// DialogResult. F5 acts like Submit. Returning true marks the key as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                SendKeys.Send("{TAB}");
            }
            else if (keyData == Keys.Escape)
            {
                CloseApp();
                return true;
            }
            else if (keyData == Keys.F5)
            {
                Save();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void CloseApp()
        {
            this.Close();
        }

        /// <summary>
        /// Passing true shows the status panel and disables navigation and Submit while the worker
        /// runs. Passing false reverses both.
        /// </summary>
        private void toggleStatus(bool status, string msg)
        {
            lblStatus.Text = msg;
            pnlStatus.Visible = status;
            btnSubmit.Enabled = listFiles.Enabled = pnlTop.Enabled = !status;
        }

        private void LoadData()
        {
            txtParent.Text = ParentURL;

            // Only non-empty paths not already in the history are added, so Home (empty ParentURL)
            // adds nothing.
            if ((!string.IsNullOrEmpty(ParentURL)) && (!txtHistory.Items.Contains(ParentURL))) txtHistory.Items.Add(ParentURL);

            RefreshFiles();
        }

        private void ChangeParent()
        {
            if (listFiles.SelectedItems.Count > 0)
            {
                // Appends the selected name with exactly one slash, e.g. "/pub" + "docs" gives
                // "/pub/docs" and "/" + "docs" gives "/docs".
                ParentURL = $@"{ParentURL}{(ParentURL.EndsWith("/")?"":"/")}{listFiles.SelectedItems[0].Text}";
                LoadData();
            }
        }

        private void DeleteSelected()
        {
            try
            {
                if (listFiles.SelectedItems.Count > 0)
                {
                    SelectedURL = $@"{ParentURL}{(ParentURL.EndsWith("/") ? "" : "/")}{listFiles.SelectedItems[0].Text}";
                    RefreshFiles();
                    SelectedURL = "";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CreateDirectory()
        {
        }

        void RefreshFiles()
        {
            // A request made while a load is running is dropped, not queued.
            if (!background_load.IsBusy)
            {
                toggleStatus(true, $@"Loading [{ParentURL}]");
                try
                {
                    background_load.RunWorkerAsync();
                }
                catch
                {
                }
            }
        }

        void RefreshSelected()
        {
            txtSelected.Text = SelectedURL;
        }

        void Save()
        {
            // Takes the label text rather than SelectedURL, so whatever the label shows is what
            // the caller receives.
            SelectedURL = txtSelected.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void dlgFTPDirectories_Load(object sender, EventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// Runs on the worker thread. Outcome is passed in a dictionary: key 0 holds "0" on success
        /// or "EX" on failure, and key 1 holds a message.
        /// </summary>
        private void background_load_DoWork(object sender, DoWorkEventArgs e)
        {
            Dictionary<int, string> myResults = new Dictionary<int, string>();
            try
            {
                // Scans the SHA-256 host key and asks the user through Invoke, because the message
                // box must run on the UI thread; the worker waits for the answer. Declining
                // throws, which turns into an "EX" result carrying that message.
                if (ServerProtocol.Equals("SFTP") && string.IsNullOrEmpty(FTP_FINGERPRINT))
                {
                    sessionOptions = new SessionOptions
                    {
                        Protocol = Protocol.Sftp,
                        HostName = FTP_HOST,
                        UserName = FTP_USER,
                        Password = FTP_PWD,
                        PortNumber = FTP_PORT
                    };
                    string scannedFingerprint;
                    using (Session scanSession = new Session())
                    {
                        scannedFingerprint = scanSession.ScanFingerprint(sessionOptions, "SHA-256");
                    }
                    var answer = (DialogResult)Invoke(new Func<DialogResult>(() => MessageBox.Show(this,
                        $"The host key fingerprint of {FTP_HOST} is:{Environment.NewLine}{scannedFingerprint}{Environment.NewLine}{Environment.NewLine}Do you want to trust this host key and connect?",
                        Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question)));
                    if (answer != DialogResult.Yes)
                    {
                        throw new InvalidOperationException("The server host key was not accepted.");
                    }
                    FTP_FINGERPRINT = scannedFingerprint;
                }
                // Setup session options
                if (ServerProtocol == "SFTP")
                {
                    // The SFTP session pins the stored fingerprint. Any protocol string other than
                    // "SFTP" falls through to plain FTP.
                    sessionOptions = new SessionOptions
                    {
                        Protocol = Protocol.Sftp,
                        HostName = FTP_HOST,
                        UserName = FTP_USER,
                        Password = FTP_PWD,
                        PortNumber = FTP_PORT,
                        SshHostKeyFingerprint = FTP_FINGERPRINT
                    };
                }
                else
                {
                    sessionOptions = new SessionOptions
                    {
                        Protocol = Protocol.Ftp,
                        HostName = FTP_HOST,
                        UserName = FTP_USER,
                        Password = FTP_PWD,
                        PortNumber = FTP_PORT
                    };
                }
                // The "/" is written back to ParentURL, so later child paths build from root.
                if (string.IsNullOrEmpty(ParentURL)) ParentURL = "/";
                using (Session session = new Session())
                {
                    // Connect
                    session.Open(sessionOptions);

                    RemoteDirectoryInfo directory = session.ListDirectory(ParentURL);

                    ftpFiles.Clear();

                    foreach (RemoteFileInfo fileInfo in directory.Files)
                    {
                        // Keeps only directories and drops the "." and ".." entries that listings
                        // include.
                        if (fileInfo.IsDirectory && !fileInfo.Name.Equals(".") && !fileInfo.Name.Equals(".."))
                        {
                            ftpFiles.Add(fileInfo);
                        }
                    }
                }
                Utils.Dictionary_Add(myResults, 0, "0");
                Utils.Dictionary_Add(myResults, 1, "Loaded");
            }
            catch (Exception E)
            {
                // Only the stack trace goes to standard error. The message itself is shown to the
                // user by the completion handler.
                Console.Error.WriteLine(E.StackTrace);
                Utils.Dictionary_Add(myResults, 0, "EX");
                Utils.Dictionary_Add(myResults, 1, E.Message);
            }
            e.Result = myResults;
        }

        private void background_load_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread. On success the list is rebuilt from ftpFiles. On failure the
            // old list stays and the message is shown, with fallback text if the message is empty.
            Dictionary<int, string> myResults = (Dictionary<int, string>)e.Result;
            if (Utils.Dictionary_Value(myResults, 0).Equals("0"))
            {
                listFiles.Items.Clear();
                try
                {
                    foreach (var fileInfo in ftpFiles)
                    {
                        // Add the directory to the list
                        var myItem = new ListViewItem(fileInfo.Name)
                        {
                            ToolTipText = fileInfo.Name,
                        };
                        // Indentify the key for the file
                        if (fileInfo.IsDirectory)
                        {
                            // This key names an image in both file_larger_icons and
                            // file_small_icons, so the list's view mode picks the size.
                            myItem.ImageKey = @"icons8_folder_96px.png";
                            listFiles.Items.Add(myItem);
                        }
                    }
                }
                catch
                {
                    // ignored
                }
                // A load does not change SelectedURL, so the label shows the last selection or the
                // initial path.
                RefreshSelected();
                toggleStatus(false, "");
            }
            else
            {
                toggleStatus(false, "");
                MessageBox.Show(this, string.IsNullOrEmpty(Utils.Dictionary_Value(myResults,1))?"Oops, Syntax Error!!" : Utils.Dictionary_Value(myResults, 1), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void listFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listFiles.SelectedItems.Count > 0)
            {
                // Deselecting leaves SelectedURL at its last value.
                SelectedURL = $@"{ParentURL}{(ParentURL.EndsWith("/") ? "" : "/")}{listFiles.SelectedItems[0].Text}";
            }
            RefreshSelected();
        }

        private void listFiles_DoubleClick(object sender, EventArgs e)
        {
            ChangeParent();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeParent();
        }

        private void txtHistory_SelectedIndexChanged(object sender, EventArgs e)
        {
            var myValue = txtHistory.Text;
            if (!string.IsNullOrEmpty(myValue))
            {
                // Reloads the chosen history entry. LoadData will not add it a second time.
                ParentURL = myValue;
                LoadData();
            }
        }

        private void btnHome_Click(object sender, EventArgs e)
        {
            // Clearing ParentURL makes DoWork list root. The label shows "/" at once, but when the
            // load completes RefreshSelected writes SelectedURL over it.
            ParentURL = "";
            txtSelected.Text = @"/";
            LoadData();
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelected();
        }

        private void selectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listFiles.SelectedItems.Count > 0)
            {
                SelectedURL = $@"{ParentURL}{(ParentURL.EndsWith("/") ? "" : "/")}{listFiles.SelectedItems[0].Text}";
            }
            RefreshSelected();
        }

        private void txtParent_Leave(object sender, EventArgs e)
        {
            // Reloads every time focus leaves the box, even if the text is unchanged.
            ParentURL = txtParent.Text;
            LoadData();
        }

        private void newDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateDirectory();
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            Save();
        }
    }
}
