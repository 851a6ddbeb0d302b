/*
 * Reads FTP or SFTP settings from an INI file, registers a boot-time scheduled task for the
 * executable, and on a BackgroundWorker mirrors chosen remote directories into a local folder
 * through a WinSCP session. The constructor's action string picks the update level in StartApp,
 * and context-menu items or the settings dialog set it again before calling RunService. RunService
 * fixes the directory filter, clears the log and starts the worker. DoWork reports each stage by
 * editing ListView rows through BeginInvoke, so its row updates run in the order they were posted.
 * It hands a status dictionary to RunWorkerCompleted, which may close the application.
 */
using MeldaZa.Controls;
using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WinSCP;

namespace ZalvoNor {
    public partial class frmRoot : Form {
        /// <summary>
        /// Set only by the constructor. StartApp switches on it to choose the update level and
        /// whether to start at once, and RunWorkerCompleted exits after a successful run only when
        /// it is empty.
        /// </summary>
        readonly string INI_ACTION = "";
        IniParser ini;

        /// <summary>
        /// The settings INI sits in the 32-bit system folder, so it is shared by every user of the
        /// machine, and writing it may need elevated rights.
        /// </summary>
        internal static readonly string config_file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86), "torbetec_service.ini");
        string WebDir_LOCAL = "";
        string WebDir_SERVER = "";

        readonly string ParentURL = "";
        string ServerProtocol = "";
        readonly string SelectedURL = "";

        string FTP_HOST = "";
        string FTP_USER = "";
        string FTP_PWD = "";
        string FTP_FINGERPRINT = "";
        int FTP_PORT = 21;

        /// <summary>
        /// Lower-case top-level directory names that DoWork accepts when it finds directories on
        /// the server itself. RunService resets it to empty before each run, so a level with no
        /// case here accepts every name.
        /// </summary>
        private string[] valid_directories = new string[0];
        Microsoft.Win32.TaskScheduler.Task TASK = null;
        /// <summary>
        /// Holds the enum's default value until StartApp or a menu handler assigns a level;
        /// RunService and DoWork both read it.
        /// </summary>
        UPDATE_LEVEL UPDATELEVEL = new UPDATE_LEVEL();
        /// <summary>
        /// File row that the UI-thread lambda in DoWork creates and the worker thread then marks
        /// DONE or ERR. This works because the row is created through the blocking Invoke before
        /// the worker reads it.
        /// </summary>
        private ListViewItem row_trigger;
        /// <summary>
        /// The action string must be stored before InitializeComponent, because the Load event that
        /// reads it comes later. The INI parser opens here so StartApp can read settings on Load.
        /// </summary>
        public frmRoot(string act) {
            INI_ACTION = act;

            InitializeComponent();

            ini = new IniParser(config_file);
            lblTitle.Text = "Name: " + Application.ProductName;
            lblTitle.Text += "\nVersion: " + Application.ProductVersion;
            lblTitle.Text += "\nCompany: " + Application.CompanyName;
            lblTitle.Text += "\nCulture: " + Application.CurrentCulture?.ToString();
            lblTitle.Text += "\nLanguage: " + Application.CurrentInputLanguage.LayoutName;
            lblTitle.Text += "\nStartup Path: " + Application.StartupPath;
        }

        /// <summary>
        /// Returns the row at once but fills its status and time columns and adds it to the list
        /// later, on the UI thread. Callers that edit SubItems[1] must also post through
        /// BeginInvoke, as logView does, so their edit runs after this one. Before the window
        /// handle exists, nothing is added and the returned row stays detached.
        /// </summary>
        private ListViewItem addLog(string msg, string lType = "INFO") {
            ListViewItem lst = new ListViewItem(msg);
            try {
                if (this.IsHandleCreated) {
                    this.BeginInvoke((System.Action)(() => {
                        try {
                            lst.SubItems.Add(lType);
                            lst.SubItems.Add(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                            list_log.Items.Add(lst);
                            list_log.Items[list_log.Items.Count - 1].EnsureVisible();
                        } catch (Exception) {
                            // Do Nothing
                        }
                    }));
                }
            } catch (Exception) {
                // Reached only when BeginInvoke itself throws. The row is then filled and added
                // directly on the calling thread.
                try {
                    lst.SubItems.Add(lType);
                    lst.SubItems.Add(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                    list_log.Items.Add(lst);
                    list_log.Items[list_log.Items.Count - 1].EnsureVisible();
                } catch (Exception) {
                    // DO NOTHING
                }
            }
            return lst;
        }
        /// <summary>
        /// Fills and adds the row at once, so it must run on the UI thread. DoWork calls it only
        /// from inside its Invoke lambda.
        /// </summary>
        private ListViewItem addLog_no_thread(string msg, string lType = "INFO") {
            ListViewItem lst = new ListViewItem(msg);

            try {
                lst.SubItems.Add(lType);
                lst.SubItems.Add(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                list_log.Items.Add(lst);
                list_log.Items[list_log.Items.Count - 1].EnsureVisible();
            } catch (Exception) {
                // DO NOTHING
            }
            return lst;
        }

        /// <summary>
        /// Runs from Load. It settles settings into the fields, makes sure the scheduled task
        /// exists, writes a first log row, and then either waits or starts a run, depending on
        /// INI_ACTION.
        /// </summary>
        private void StartApp() {

            #region SETTINGS
            string ftp_host = ini.GetSetting("GENESIS_FTP", "HOST");
            string ftp_fingerprint = ini.GetSetting("GENESIS_FTP", "FINGERPRINT");

            string local_dir = ini.GetSetting("GENESIS_FTP", "LOCALDIR");
            string ftp_port = ini.GetSetting("GENESIS_FTP", "PORT");
            string ftp_user = ini.GetSetting("GENESIS_FTP", "USER");
            string ftp_pwd = ini.GetSetting("GENESIS_FTP", "PASSWORD");
            string server_dir = ini.GetSetting("GENESIS_FTP", "SERVERDIR");
            string server_protocol = ini.GetSetting("GENESIS_FTP", "PROTOCOL");

            // An empty HOST counts as a first run. Every key is filled with built-in values, and
            // the account comes from the application configuration, whose missing keys give null.
            if (string.IsNullOrEmpty(ftp_host)) {
                ftp_host = "api.update-server.example";
                ftp_fingerprint = "";
                local_dir = @"C:\genLocal\www";
                ftp_port = "2222";
                server_protocol = "SFTP";


                // The built-in account is read from the program's configuration file, not the code.
                ftp_user = ConfigurationManager.AppSettings["DEFAULT_FTP_USER"];
                ftp_pwd = ConfigurationManager.AppSettings["DEFAULT_FTP_PASSWORD"];
                server_dir = @"/var/www/html";

                ini.AddSetting("GENESIS_FTP", "FINGERPRINT", ftp_fingerprint);
                ini.AddSetting("GENESIS_FTP", "LOCALDIR", local_dir);
                ini.AddSetting("GENESIS_FTP", "HOST", ftp_host);
                ini.AddSetting("GENESIS_FTP", "PORT", ftp_port);
                ini.AddSetting("GENESIS_FTP", "USER", ftp_user);
                ini.AddSetting("GENESIS_FTP", "PASSWORD", ftp_pwd);
                ini.AddSetting("GENESIS_FTP", "SERVERDIR", server_dir);
                ini.AddSetting("GENESIS_FTP", "PROTOCOL", server_protocol);
                // Saving here means later runs, and the settings dialog, find the defaults in the
                // file instead of coming back to this branch.
                ini.SaveSettings();
            }

            WebDir_LOCAL = local_dir;
            WebDir_SERVER = server_dir;
            ServerProtocol = server_protocol;
            FTP_HOST = ftp_host;
            FTP_USER = ftp_user;
            FTP_PWD = ftp_pwd;
            FTP_FINGERPRINT = ftp_fingerprint;
            FTP_PORT = ftp_port.Object2Int();
            #endregion

            #region START SERVICE
            // Looks up a task named after the product and creates one only if none exists. The new
            // task runs this executable with highest privileges at every boot. Any error from the
            // task library is swallowed, so the updater still runs without the task.
            try {
                TASK = TaskService.Instance.GetTask(Application.ProductName);
                if (TASK == null) {
                    string path = Application.ExecutablePath;
                    TaskDefinition td = TaskService.Instance.NewTask();
                    td.RegistrationInfo.Description = Application.ProductName;
                    td.Principal.RunLevel = TaskRunLevel.Highest; //Run as Admin.
                    td.Triggers.Clear();
                    td.Actions.Clear();

                    // The action passes an empty argument string, so a boot start gets whatever
                    // INI_ACTION the startup code derives from no arguments.
                    td.Actions.Add(path, "");

                    Trigger bootTrigger = new BootTrigger();
                    bootTrigger.StartBoundary = DateTime.Now;
                    td.Triggers.Add(bootTrigger);
                    TASK = TaskService.Instance.RootFolder.RegisterTaskDefinition(Application.ProductName, td);
                }
            } catch { }
            #endregion

            #region CHECK CONNECTION
            // Posted through BeginInvoke, so the row appears only after Load returns. The Clear in
            // RunService does not remove it, because the Clear runs synchronously before this
            // queued add.
            ListViewItem rowItem = addLog("*\tChecking Connection...");

            // OpenSettings calls RunService itself after the dialog closes. The RunService call in
            // the switch below then returns at once, because IsBusy is already true.
            if (string.IsNullOrEmpty(FTP_HOST) || string.IsNullOrEmpty(FTP_USER)) {
                OpenSettings();
            }

            // The status column exists only after addLog's queued lambda has run, so this edit is
            // queued behind it as well.
            try {
                if (this.IsHandleCreated) {
                    this.BeginInvoke((System.Action)(() => {
                        try {
                            rowItem.Text = "Ready!";
                            rowItem.SubItems[1].Text = "Done";
                        } catch (Exception) {
                            // DO NOTHING
                        }
                    }));
                }
            } catch (Exception) {
                try {
                    rowItem.Text = "Ready!";
                    rowItem.SubItems[1].Text = "Done";
                } catch (Exception) {
                    // DO NOTHING
                }
            }
            #endregion

            // DEBUG and MANUAL only show the current settings and leave the start to the user,
            // MANUAL first picking the app code and style level. Every other value, including an
            // empty or unknown one, starts a run at once, for example "FULL" gives
            // UPDATE_LEVEL.FULL.
            switch (INI_ACTION) {
                case "DEBUG":
                    DisplayMSG();
                    break;
                case "MANUAL":
                    UPDATELEVEL = UPDATE_LEVEL.APP_CODE_STYLE;
                    DisplayMSG();
                    break;
                case "APP":
                    UPDATELEVEL = UPDATE_LEVEL.APP_CODE;
                    RunService();
                    break;
                case "FULL":
                    UPDATELEVEL = UPDATE_LEVEL.FULL;
                    RunService();
                    break;
                case "SERVER_PLUGIN":
                    UPDATELEVEL = UPDATE_LEVEL.SERVER_PLUGIN;
                    RunService();
                    break;
                case "STYLE":
                    UPDATELEVEL = UPDATE_LEVEL.STYLE;
                    RunService();
                    break;
                default:
                    UPDATELEVEL = UPDATE_LEVEL.APP_CODE_STYLE;
                    RunService();
                    break;
            }
        }
        /// <summary>
        /// Writes the level, host and local folder into the bottom label; lblMSG has no text until
        /// this is called.
        /// </summary>
        private void DisplayMSG() {
            StringBuilder message = new StringBuilder();
            message.AppendLine("LEVEL: " + UPDATELEVEL.ToString());
            message.AppendLine("HOST: " + FTP_HOST);
            message.AppendLine("LOCAL DIR: " + WebDir_LOCAL);
            lblMSG.Text = message.ToString();
        }

        /// <summary>
        /// Called with true when a run starts and false when it ends, so the settings button can't
        /// be used while the worker is busy. The F1 key and the Settings menu item are not
        /// disabled.
        /// </summary>
        private void Toggle(bool check) {
            btnSettings.Enabled = !check;
        }

        /// <summary>
        /// Sets a row's message and status through the UI thread. A null row is ignored, and the
        /// row must already have its status column, which addLog's earlier queued lambda adds.
        /// </summary>
        private void logView(ListViewItem trigger, string title, string subtitle) {
            try {
                if (this.IsHandleCreated) {
                    this.BeginInvoke((System.Action)(() => {
                        try {
                            if (trigger != null) {
                                trigger.Text = title;
                                trigger.SubItems[1].Text = subtitle;
                            }
                        } catch (Exception) {
                            // DO NOTHING
                        }
                    }));
                }
            } catch (Exception) {
                try {
                    if (trigger != null) {
                        trigger.Text = title;
                        trigger.SubItems[1].Text = subtitle;
                    }
                } catch (Exception) {
                    // DO NOTHING
                }
            }
        }
        /// <summary>
        /// Sets a row's colours the same way as logView does; red, green and dark red mark failure,
        /// success and cancellation.
        /// </summary>
        private void logViewStyle(ListViewItem trigger, Color back, Color fore) {
            try {
                if (this.IsHandleCreated) {
                    this.BeginInvoke((System.Action)(() => {
                        try {
                            if (trigger != null) {
                                trigger.BackColor = back;
                                trigger.ForeColor = fore;
                            }
                        } catch (Exception) {
                            // DO NOTHING
                        }
                    }));
                }
            } catch (Exception) {
                try {
                    if (trigger != null) {
                        trigger.BackColor = back;
                        trigger.ForeColor = fore;
                    }
                } catch (Exception) {
                    // DO NOTHING
                }
            }
        }

        /// <summary>
        /// Returns without doing anything while a run is in progress, so repeated menu clicks or
        /// settings changes never start a second worker.
        /// </summary>
        private void RunService() {
            if (!background_worker.IsBusy) {
                valid_directories = new string[] { };
                // FULL has no case, so it keeps the empty array and DoWork accepts every top-level
                // directory it finds.
                switch (UPDATELEVEL) {
                    case UPDATE_LEVEL.APP_CODE:
                        valid_directories = new string[] { "app" };
                        break;
                    case UPDATE_LEVEL.SERVER_PLUGIN:
                        valid_directories = new string[] { "vendor" };
                        break;
                    case UPDATE_LEVEL.STYLE:
                        valid_directories = new string[] { "css", "font", "img", "js", "public" };
                        break;
                    case UPDATE_LEVEL.APP_CODE_STYLE:
                        valid_directories = new string[] { "app", "css", "font", "img", "js", "public" };
                        break;
                    default:
                        break;
                }

                DisplayMSG();
                // The Clear runs synchronously, but rows already queued through BeginInvoke are
                // added after it.
                list_log.Items.Clear();
                Toggle(true);

                addLog("Checking Database Connection", "INFO");
                // DoWork runs on a thread-pool thread, and RunWorkerCompleted comes back on the UI
                // thread because the worker was started from it.
                background_worker.RunWorkerAsync();
            }
        }
        /// <summary>
        /// CancelAsync only sets CancellationPending. DoWork notices it at its next check, so a
        /// GetFiles already in progress still finishes first.
        /// </summary>
        private void StopService() {
            if (background_worker.IsBusy) {
                background_worker.CancelAsync();
            }
        }

        /// <summary>
        /// Shows the settings dialog modally, rereads every FTP setting from the file into the
        /// fields, and then starts a run. Any exception, including one from the dialog, is
        /// swallowed and no run starts.
        /// </summary>
        private void OpenSettings() {
            try {
                using (frmSettings frm = new frmSettings())
                    frm.ShowDialog(this);

                // A new parser is made so that values the dialog saved to the file are read, not
                // those held by the old instance.
                ini = new IniParser(config_file);

                WebDir_LOCAL = ini.GetSetting("GENESIS_FTP", "LOCALDIR");
                WebDir_SERVER = ini.GetSetting("GENESIS_FTP", "SERVERDIR");
                ServerProtocol = ini.GetSetting("GENESIS_FTP", "PROTOCOL");
                FTP_HOST = ini.GetSetting("GENESIS_FTP", "HOST");
                FTP_USER = ini.GetSetting("GENESIS_FTP", "USER");
                FTP_PWD = ini.GetSetting("GENESIS_FTP", "PASSWORD");
                FTP_FINGERPRINT = ini.GetSetting("GENESIS_FTP", "FINGERPRINT");


                FTP_PORT = ini.GetSetting("GENESIS_FTP", "PORT").Object2Int();

                // If a run is already going, this call does nothing, and the new settings apply
                // only from the next run.
                RunService();

            } catch (Exception) {
                // DO NOTHING
            }
        }

        /// <summary>
        /// F1 opens settings but still passes the key on to the base class. Escape closes the form
        /// and marks the key as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData) {
            if (keyData == Keys.F1) {
                OpenSettings();
            } else if (keyData == System.Windows.Forms.Keys.Escape) {
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void frmRoot_Load(object sender, EventArgs e) {
            StartApp();
        }

        /// <summary>
        /// Runs on the worker thread and touches the UI only through logView, logViewStyle, addLog
        /// and one Invoke. It builds the session options, connects, gathers remote directories,
        /// then downloads every entry under them into the local folder. Cancellation is checked
        /// before each step and before each file.
        /// </summary>
        private void background_worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
            // Key 0 holds a status code: "0" for success, "X" when files failed or no options
            // could be built, and "EX" for an exception. Key 1 holds the message
            // RunWorkerCompleted shows.
            Dictionary<int, string> dtResult = new Dictionary<int, string>();
            ListViewItem trigger = addLog("[FTP Process]...", "IN-PROGRESS");
            try {
                string _windate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                string _date = DateTime.Now.ToString("yyyy/MM/dd");
                string _time = DateTime.Now.ToString("HH:mm:ss");
                string _pc_name = Utils.GetSerialNo();

                #region DECLARATION
                // Either branch sets connCount to 2, so one successful pass ends the loop. Each
                // exception adds 1, so there are at most two tries. For example, if the first pass
                // throws (such as the fingerprint setter rejecting the stored value), connCount
                // becomes 1 and the next pass runs with an empty fingerprint.
                int connCount = 0;
                SessionOptions sessionOptions = null;
                do {
                    try {
                        if (ServerProtocol == "SFTP") {
                            sessionOptions = new SessionOptions {
                                Protocol = Protocol.Sftp,
                                HostName = FTP_HOST,
                                UserName = FTP_USER,
                                Password = FTP_PWD,
                                PortNumber = FTP_PORT,
                                SshHostKeyFingerprint = FTP_FINGERPRINT
                            };
                            connCount = 2;
                        } else {
                            sessionOptions = new SessionOptions {
                                Protocol = Protocol.Ftp,
                                HostName = FTP_HOST,
                                UserName = FTP_USER,
                                Password = FTP_PWD,
                                PortNumber = FTP_PORT
                            };
                            connCount = 2;
                        }
                    } catch (Exception ex) {
                        // The empty fingerprint is also written back to the INI, so later runs
                        // start without the value that failed.
                        connCount++;
                        FTP_FINGERPRINT = "";
                        ini.AddSetting("GENESIS_FTP", "FINGERPRINT", "");
                        ini.SaveSettings();
                        logView(trigger, "[FTP Process].." + ex.Message, "ERROR");
                    }
                } while (connCount < 2);


                // Null only when both tries threw, which ends in the ERROR result below.
                if (sessionOptions != null) {
                    // Local path to download the files to
                    string localPath = WebDir_LOCAL;

                    // Remote path to download the files from (on SFTP server, it can be relative
                    // to the "current" directory
                    // On FTP server, the home directory is usually "/" (what you get if you login)
                    // It may differ for chrooted/single root directory FTP servers.
                    string remotePath = WebDir_SERVER;

                    logView(trigger, "[FTP Process]..", "CONNECTING");
                    // Every cancellation exit marks the summary row dark red and sets e.Cancel, so
                    // RunWorkerCompleted sees Cancelled and does not read the result.
                    if (background_worker.CancellationPending) {//CANCEL IF NEEDED
                        logView(trigger, "[FTP Process]..", "CANCELLED");
                        logViewStyle(trigger, Color.DarkRed, Color.White);
                        e.Cancel = true;
                        return;
                    }

                    using (Session session = new Session()) {
                        // The connection is really opened here
                        session.ReconnectTime = TimeSpan.MaxValue;
                        session.Open(sessionOptions);

                        //It is possible to ask for recursive enumeration by setting EnumerationOptions.AllDirectories or EnumerationOptions.EnumerateDirectories.
                        EnumerationOptions enumerationOptions = EnumerationOptions.AllDirectories | EnumerationOptions.EnumerateDirectories;

                        #region LOOP SELECTIONS
                        logView(trigger, "[FTP Process]..", "READING");
                        if (background_worker.CancellationPending) {//CANCEL IF NEEDED
                            logView(trigger, "[FTP Process]..", "CANCELLED");
                            logViewStyle(trigger, Color.DarkRed, Color.White);
                            e.Cancel = true;
                            return;
                        }

                        // Path.Combine on Windows joins with a backslash, so Replace turns
                        // "/var/www/html" plus "App" from "/var/www/html\App" into
                        // "/var/www/html/App". Levels without a case here, FULL among them, leave
                        // the list empty.
                        List<string> valid_dirs = new List<string>();
                        switch (UPDATELEVEL) {
                            case UPDATE_LEVEL.APP_CODE:
                                valid_dirs.Add(Path.Combine(remotePath, "App").Replace("\\", "/"));
                                break;
                            case UPDATE_LEVEL.SERVER_PLUGIN:
                                valid_dirs.Add(Path.Combine(remotePath, "vendor").Replace("\\", "/"));
                                break;
                            case UPDATE_LEVEL.STYLE:
                                valid_dirs.Add(Path.Combine(remotePath, "css").Replace("\\", "/"));
                                valid_dirs.Add(Path.Combine(remotePath, "font").Replace("\\", "/"));
                                valid_dirs.Add(Path.Combine(remotePath, "img").Replace("\\", "/"));
                                valid_dirs.Add(Path.Combine(remotePath, "js").Replace("\\", "/"));
                                valid_dirs.Add(Path.Combine(remotePath, "public").Replace("\\", "/"));
                                break;
                            case UPDATE_LEVEL.APP_CODE_STYLE:
                                valid_dirs.Add(Path.Combine(remotePath, "App").Replace("\\", "/"));
                                valid_dirs.Add(Path.Combine(remotePath, "css").Replace("\\", "/"));
                                valid_dirs.Add(Path.Combine(remotePath, "font").Replace("\\", "/"));
                                valid_dirs.Add(Path.Combine(remotePath, "img").Replace("\\", "/"));
                                valid_dirs.Add(Path.Combine(remotePath, "js").Replace("\\", "/"));
                                valid_dirs.Add(Path.Combine(remotePath, "public").Replace("\\", "/"));
                                break;
                        }
                        // Only an empty list leads to discovering the directories on the server;
                        // any named level skips this listing entirely.
                        if (valid_dirs.Count == 0) {
                            #region LOOP
                            IEnumerable<RemoteFileInfo> fileInfos = session.EnumerateRemoteFiles(remotePath, null, enumerationOptions);

                            if (background_worker.CancellationPending) {//CANCEL IF NEEDED
                                logView(trigger, "[FTP Process]..", "CANCELLED");
                                logViewStyle(trigger, Color.DarkRed, Color.White);
                                e.Cancel = true;
                                return;
                            }

                            //GET MAIN DIRS
                            var selectedFileInfos = fileInfos.Where(fileInfo => {
                                bool isDirectory = fileInfo.IsDirectory;
                                // Keeps only direct children. With remotePath "/var/www/html",
                                // "/var/www/html/css" leaves "css" and is kept, while
                                // "/var/www/html/css/a" leaves "css/a" and is dropped. Any path
                                // containing "vendor", in any case, is also dropped.
                                bool isTopLevel = !fileInfo.FullName.Substring(remotePath.TrimEnd('/').Length + 1).Contains("/");
                                bool outsideVendor = !fileInfo.FullName.ToLower().Contains("vendor");
                                return isDirectory && isTopLevel && outsideVendor;
                            });

                            logView(trigger, "[FTP Process]..", "PREPARING");
                            foreach (var item in selectedFileInfos) {
                                if (background_worker.CancellationPending) {//CANCEL IF NEEDED
                                    logView(trigger, "[FTP Process]..", "CANCELLED");
                                    logViewStyle(trigger, Color.DarkRed, Color.White);
                                    e.Cancel = true;
                                    return;
                                }

                                // The name must be on the level's list, unless that list is empty.
                                // The folder names are then excluded by exact, case-sensitive path
                                // segments, checked with a trailing slash so a folder at the end
                                // of the path is matched too.
                                if (valid_directories.Length == 0 || valid_directories.Contains(item.Name.ToLower().Trim())) {
                                    if (!(item.FullName + "/").Contains("/EXE/") &&
                                        !(item.FullName + "/").Contains("/OTHERFILES/") &&
                                        !(item.FullName + "/").Contains("/qrcodes/") &&
                                        !(item.FullName + "/").Contains("/vendor/") &&
                                        !(item.FullName + "/").Contains("/RAR/")) {

                                        valid_dirs.Add(item.FullName);
                                        logView(trigger, "[FTP Process].." + item.FullName, "PREPARING");

                                        // Stops once as many directories are gathered as the level
                                        // lists names, so the rest of the listing is not read; an
                                        // empty list never stops early.
                                        if (valid_dirs.Count == valid_directories.Length && valid_directories.Length > 0) { //Exit On minimum UPDATE_LEVEL.APP_CODE_STYLE
                                            break;
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                        logView(trigger, "[FTP Process]..", "DOWNLOADING");
                        int count = 0;
                        int failed = 0;
                        // Used only for the "STAGE n/total" text; count rises by one for each
                        // directory before its files are listed.
                        int total_count = valid_dirs.Count;
                        foreach (var dir in valid_dirs) {
                            if (background_worker.CancellationPending) {//CANCEL IF NEEDED
                                logView(trigger, "[FTP Process]..", "CANCELLED");
                                logViewStyle(trigger, Color.DarkRed, Color.White);
                                e.Cancel = true;
                                return;
                            }
                            count++;
                            // Recursive listing of one chosen directory. Count() walks this
                            // sequence to size the percentage, and the foreach walks it again.
                            var dirFileInfos = session.EnumerateRemoteFiles(dir, null, enumerationOptions);

                            logView(trigger, "[FTP Process]..[STAGE " + count + "/" + total_count + "]", "GETTING FILES");
                            var file_count = dirFileInfos.Count();
                            float total = file_count;
                            float completed = 0;

                            foreach (var fileInfo in dirFileInfos) {
                                try {
                                    if (background_worker.CancellationPending) {//CANCEL IF NEEDED
                                        logView(trigger, "[FTP Process]..", "CANCELLED");
                                        logViewStyle(trigger, Color.DarkRed, Color.White);
                                        e.Cancel = true;
                                        return;
                                    }

                                    // Maps the remote path under remotePath onto localPath. For
                                    // example, "/var/www/html/css/a.css" with local
                                    // "C:\genLocal\www" becomes "C:\genLocal\www\css\a.css".
                                    string destPath = RemotePath.TranslateRemotePathToLocal(fileInfo.FullName, remotePath, localPath);

                                    completed += 1;
                                    // Directories count toward both completed and total. For
                                    // example, the 3rd entry of 8 gives 37.5, shown as "37.5%",
                                    // and the last entry gives 100.
                                    float perc = (completed / total) * 100;

                                    // Directories are created locally instead of downloaded. With
                                    // EnumerateDirectories they are listed along with the files
                                    // and can be created ahead of the files inside them.
                                    if (fileInfo.IsDirectory) {
                                        if (!Directory.Exists(destPath)) {
                                            Directory.CreateDirectory(destPath);
                                        }
                                    } else {
                                        logView(trigger, "[FTP Process]..[STAGE " + count + "/" + total_count + "][" + total + "]", perc.ToString("0.##") + "%");

                                        try {
                                            if (this.IsHandleCreated) {
                                                // Invoke blocks until the UI thread has removed the
                                                // summary row, added a new row for this file, and
                                                // put the summary row back at the end, so the
                                                // summary stays last. row_trigger is set by the time
                                                // the download below runs.
                                                this.Invoke((System.Action)(() => {
                                                    try {
                                                        if (trigger != null) {
                                                            int idx = list_log.Items.IndexOf(trigger);
                                                            list_log.Items.RemoveAt(idx);

                                                            row_trigger = addLog_no_thread(fileInfo.FullName, "IN-PROGRESS");
                                                            if (row_trigger != null) {
                                                                list_log.Items.Add(trigger);
                                                            }
                                                        }
                                                    } catch (Exception ex) {
                                                        Console.WriteLine(ex.Message);
                                                    }
                                                }));
                                            }
                                        } catch (Exception ex) {
                                            Console.WriteLine(ex.Message);
                                        }

                                        // Download the file
                                        string sLoadDir = RemotePath.EscapeFileMask(fileInfo.FullName);
                                        // The escaped mask makes WinSCP take the name literally,
                                        // so characters such as '*' in a file name are not treated
                                        // as wildcards. Passing false for remove leaves the remote
                                        // file in place, and a failed transfer is reported in the
                                        // result, not thrown.
                                        TransferOperationResult result = session.GetFiles(sLoadDir, destPath, false, null);
                                        try {
                                            // Only the first failure message is logged and shown
                                            // on the file's row; every failed file still adds one
                                            // to failed.
                                            if (row_trigger != null) {
                                                if (result.IsSuccess == false) {
                                                    failed++;
                                                    Utils.WriteLog(fileInfo.FullName + "..." + result.Failures[0].Message, "frmRoot.cs");
                                                    logView(row_trigger, fileInfo.FullName + "..." + result.Failures[0].Message, "ERR");
                                                    logViewStyle(row_trigger, Color.Red, Color.White);
                                                } else {
                                                    logView(row_trigger, fileInfo.FullName, "DONE");
                                                    logViewStyle(row_trigger, Color.Green, Color.White);
                                                }
                                            }
                                        } catch {
                                            // DO NOTHING
                                        }
                                    }
                                } catch (Exception ex) {
                                    // A folder or file that could not be made gets its own ERR row
                                    // and fails the run.
                                    failed++;
                                    Utils.WriteLog(fileInfo.FullName + "..." + ex.Message, "frmRoot.cs");
                                    logViewStyle(addLog(fileInfo.FullName + "..." + ex.Message, "ERR"), Color.Red, Color.White);
                                }

                            }
                        }
                        #endregion

                        // A single failed file or directory makes the whole run an "X" result with
                        // the count, and skips the DONE marking. Returning inside the using block
                        // still disposes the session.
                        if (failed > 0) {
                            logView(trigger, "[FTP Process]", "ERROR");
                            logViewStyle(trigger, Color.Red, Color.White);
                            Utils.Dictionary_Add(dtResult, 0, "X");
                            Utils.Dictionary_Add(dtResult, 1, failed + " file(s) not downloaded");
                            e.Result = dtResult;
                            return;
                        }
                    }

                    // Reached only when every entry downloaded without error and the run was not
                    // cancelled.
                    logView(trigger, "[FTP Process]", "DONE");
                    logViewStyle(trigger, Color.Green, Color.White);
                    Utils.Dictionary_Add(dtResult, 0, "0");
                    Utils.Dictionary_Add(dtResult, 1, "Done");
                } else {
                    logView(trigger, "[FTP Process]", "ERROR");
                    logViewStyle(trigger, Color.Red, Color.White);
                    Utils.Dictionary_Add(dtResult, 0, "X");
                    Utils.Dictionary_Add(dtResult, 1, "ERROR");
                }
                #endregion
            } catch (TimeoutException em) {
                // A timeout gets its own message but the same "EX" code as any other exception;
                // the stack trace goes only to the log file.
                logView(trigger, "[FTP Process].." + em.Message, "ERROR");
                logViewStyle(trigger, Color.Red, Color.White);
                Utils.WriteLog(em.Message + em.StackTrace, "frmRoot.cs");
                Utils.Dictionary_Add(dtResult, 0, "EX");
                Utils.Dictionary_Add(dtResult, 1, "Connection Timeout");
            } catch (Exception ex) {
                logView(trigger, "[FTP Process].." + ex.Message, "ERROR");
                logViewStyle(trigger, Color.Red, Color.White);
                Utils.WriteLog(ex.Message + ex.StackTrace, "frmRoot.cs");
                Utils.Dictionary_Add(dtResult, 0, "EX");
                Utils.Dictionary_Add(dtResult, 1, ex.Message);
            }
            // Only the failure path inside the session block sets the result on its own and
            // returns; every other path falls through to here.
            e.Result = dtResult;
        }
        /// <summary>
        /// Runs on the UI thread. It re-enables the settings button, then reports the outcome only
        /// while the form is visible.
        /// </summary>
        private void background_worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
            try {
                Toggle(false);
                // Cancelled is checked first, because reading e.Result after a cancellation
                // throws.
                if (e.Cancelled) {
                    MessageBox.Show("Oops, Task  Cancelled", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                } else {
                    Dictionary<int, string> dtResult = (Dictionary<int, string>)e.Result;
                    if (this.Visible) {
                        if (Utils.Dictionary_Value(dtResult, 0).Equals("0")) {
                            // A clean run closes the application only when no action string was
                            // given. With an action string the window stays open, and a failure
                            // shows key 1's message.
                            if (string.IsNullOrEmpty(INI_ACTION)) {
                                Application.Exit();
                            }
                        } else {
                            MessageBox.Show("Oops, " + Utils.Dictionary_Value(dtResult, 1), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            } catch (Exception) {
                // DO NOTHING
            }
        }

        private void btnSettings_Click(object sender, EventArgs e) {
            OpenSettings();
        }
        private void lblTitle_Click(object sender, EventArgs e) {

        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e) {
            OpenSettings();
        }
        private void runToolStripMenuItem_Click(object sender, EventArgs e) {

        }
        private void stopToolStripMenuItem_Click(object sender, EventArgs e) {
            StopService();
        }
        /// <summary>
        /// FULL leaves the directory filter empty, so DoWork downloads every top-level server
        /// directory except those excluded by name.
        /// </summary>
        private void fullToolStripMenuItem_Click(object sender, EventArgs e) {
            UPDATELEVEL = UPDATE_LEVEL.FULL;
            RunService();
        }
        private void appCodeToolStripMenuItem_Click(object sender, EventArgs e) {
            UPDATELEVEL = UPDATE_LEVEL.APP_CODE;
            RunService();
        }
        private void appStyleToolStripMenuItem_Click(object sender, EventArgs e) {
            UPDATELEVEL = UPDATE_LEVEL.STYLE;
            RunService();
        }
        private void appCodeAndStyleToolStripMenuItem_Click(object sender, EventArgs e) {
            UPDATELEVEL = UPDATE_LEVEL.APP_CODE_STYLE;
            RunService();
        }

        /// <summary>
        /// Computed each time the menu opens, so Start is enabled only while idle and Stop only
        /// while a run is active.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
            runToolStripMenuItem.Enabled = !background_worker.IsBusy;
            stopToolStripMenuItem.Enabled = background_worker.IsBusy;
        }
        private void appServerPluginToolStripMenuItem_Click(object sender, EventArgs e) {
            UPDATELEVEL = UPDATE_LEVEL.SERVER_PLUGIN;
            RunService();
        }
    }
}
