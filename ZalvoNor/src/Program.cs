using System;
using System.Windows.Forms;

namespace ZalvoNor {
    static class Program {
        /// <summary>
        /// The first argument is the action frmRoot runs (DEBUG, MANUAL, APP, FULL, SERVER_PLUGIN,
        /// STYLE); none runs the default App Code And Style mirror.
        /// </summary>
        [STAThread]
        static void Main(string[] args) {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmRoot(args.Length > 0 ? args[0] : ""));
        }
    }
}
