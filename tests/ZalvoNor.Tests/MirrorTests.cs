/*
 * Runs end-to-end mirrors against a local SFTP and FTP server and checks which files land in a
 * fresh local folder. Each test writes the settings, shows the root form with an action level and
 * lets Driver pump until the log shows a finished run. It then compares the mirrored file list,
 * the log rows and the message boxes. Further tests cover a wrong password, a local file blocking
 * a folder, stopping a run, and the settings dialog browsing the server, trusting its key and
 * starting a full mirror.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalvoNor.Tests
{
    public class MirrorTests
    {
        /// <summary>
        /// Files expected from the server's App folder.
        /// </summary>
        private static readonly string[] App = { "App/Http/Controllers/Home.php", "App/index.php" };
        /// <summary>
        /// Files expected from the asset folders.
        /// </summary>
        private static readonly string[] Style = { "css/site.css", "font/a.woff", "img/logo.svg", "js/app.js", "public/index.html" };

        /// <summary>
        /// Joins the given lists and sorts them ordinally, the same order Mirrored returns.
        /// </summary>
        private static string[] Expected(params string[][] parts)
        {
            return parts.SelectMany(p => p).OrderBy(f => f, System.StringComparer.Ordinal).ToArray();
        }

        [Theory]
        [InlineData("APP")]
        [InlineData("STYLE")]
        [InlineData("SERVER_PLUGIN")]
        [InlineData("FULL")]
        [InlineData("")]
        public void Each_level_mirrors_exactly_its_folders_over_SFTP(string action)
        {
            // A new local folder for each run, so files left by other runs cannot count.
            string local = Driver.LocalDir();
            Driver.WriteSettings("SFTP", local, Driver.Site, Driver.Fingerprint());
            using (frmRoot form = new frmRoot(action))
            {
                Driver driver = new Driver();
                form.Show();
                // Run with no steps: it only answers message boxes until the log shows a finished
                // run.
                Assert.True(driver.Run(() => Driver.Finished(form)));
                // Expected files per level: APP gets the App files, STYLE the asset folders,
                // SERVER_PLUGIN only the vendor file, FULL both lists plus docs, and no action App
                // and assets without docs.
                string[] expected = action == "APP" ? Expected(App)
                    : action == "STYLE" ? Expected(Style)
                    : action == "SERVER_PLUGIN" ? new[] { "vendor/lib/autoload.php" }
                    : action == "FULL" ? Expected(App, Style, new[] { "docs/readme.txt" })
                    : Expected(App, Style);
                Assert.Equal(expected, Driver.Mirrored(local));
                // The first expected file must hold "content of", its own path and a newline, so
                // content was downloaded and not just created.
                Assert.Equal("content of " + expected[0] + "\n", File.ReadAllText(Path.Combine(local, expected[0])));
                // A clean run shows no message box.
                Assert.Empty(driver.Messages);
                if (action == "")
                {
                    // A run without an action closes the window once it is clean.
                    Assert.True(form.IsDisposed || !form.Visible);
                }
                else
                {
                    // One DONE row for each file, named by its full server path, plus a DONE
                    // summary row.
                    Assert.Equal(expected.Length, Driver.Rows(form).Count(r => r[1] == "DONE" && r[0].StartsWith(Driver.Site + "/")));
                    Assert.Contains(Driver.Rows(form), r => r[0] == "[FTP Process]" && r[1] == "DONE");
                }
            }
        }

        [Fact]
        public void FULL_mirrors_over_FTP_from_the_server_root()
        {
            string local = Driver.LocalDir();
            // FTP from the server root, with no fingerprint; logged paths then start with a slash.
            Driver.WriteSettings("FTP", local, "/", "");
            using (frmRoot form = new frmRoot("FULL"))
            {
                Driver driver = new Driver();
                form.Show();
                Assert.True(driver.Run(() => Driver.Finished(form)));
                string[] expected = Expected(App, Style, new[] { "docs/readme.txt" });
                Assert.Equal(expected, Driver.Mirrored(local));
                Assert.Equal(expected.Length, Driver.Rows(form).Count(r => r[1] == "DONE" && r[0].StartsWith("/")));
            }
        }

        [Fact]
        public void A_failed_connection_or_file_ends_in_error_rows_and_Oops()
        {
            string local = Driver.LocalDir();
            // The wrong password makes the connection fail.
            Driver.WriteSettings("SFTP", local, Driver.Site, Driver.Fingerprint(), "nope");
            using (frmRoot form = new frmRoot("APP"))
            {
                Driver driver = new Driver();
                form.Show();
                Assert.True(driver.Run(() => Driver.Finished(form)));
                // The failure shows as an error row and as a single message box starting with
                // Oops.
                Assert.Contains(Driver.Rows(form), r => r[0].StartsWith("[FTP Process]..") && r[1] == "ERROR");
                Assert.Single(driver.Messages);
                Assert.StartsWith("Oops, ", driver.Messages[0]);
                Assert.Empty(Driver.Mirrored(local));
            }

            // A file where the local App folder belongs: each file under it fails, and so does the run.
            Directory.CreateDirectory(local);
            // A plain file named App sits where the App folder would have to be created.
            File.WriteAllText(Path.Combine(local, "App"), "");
            Driver.WriteSettings("SFTP", local, Driver.Site, Driver.Fingerprint());
            using (frmRoot form = new frmRoot("APP"))
            {
                Driver driver = new Driver();
                form.Show();
                Assert.True(driver.Run(() => Driver.Finished(form)));
                Assert.Contains(Driver.Rows(form), r => r[0] == "[FTP Process]" && r[1] == "ERROR");
                // Four files under App are logged as ERR, and the single box reports that count.
                Assert.Equal(4, Driver.Rows(form).Count(r => r[0].StartsWith(Driver.Site + "/App/") && r[1] == "ERR"));
                Assert.Equal(new[] { "Oops, 4 file(s) not downloaded" }, driver.Messages.ToArray());
            }
        }

        [Fact]
        public void Stop_cancels_a_running_mirror()
        {
            string local = Driver.LocalDir();
            Driver.WriteSettings("SFTP", local, Driver.Site, Driver.Fingerprint());
            using (frmRoot form = new frmRoot("FULL"))
            {
                Driver driver = new Driver();
                form.Show();
                // Stop is clicked right after the form is shown, before Run starts pumping
                // messages.
                Driver.Field<ToolStripMenuItem>(form, "stopToolStripMenuItem").PerformClick();
                Assert.True(driver.Run(() => Driver.Finished(form)));
                Assert.Contains(Driver.Rows(form), r => r[1] == "CANCELLED");
                // Cancelling ends in a CANCELLED row and one box with the cancel text.
                Assert.Equal(new[] { "Oops, Task  Cancelled" }, driver.Messages.ToArray());
            }
        }

        [Fact]
        public void Settings_browse_the_server_trust_its_key_and_then_mirror()
        {
            string local = Driver.LocalDir();
            // No local folder and no fingerprint, with the server folder one level above the site,
            // so the settings dialog has to browse down and fill them in.
            Driver.WriteSettings("SFTP", "", "/home/zalvo", "");
            using (frmRoot form = new frmRoot("DEBUG"))
            {
                Driver driver = new Driver();
                string[] listed = null;
                form.Show();
                // Ready at once: checks the DEBUG report, then opens the settings.
                driver.Then(() => true, () =>
                    {
                        // DEBUG shows what it would do and mirrors nothing.
                        Assert.Equal("LEVEL: FULL\nHOST: 127.0.0.1\nLOCAL DIR: \n", Driver.Field<Label>(form, "lblMSG").Text.Replace("\r", ""));
                        Assert.DoesNotContain(Driver.Rows(form), r => r[0].StartsWith("[FTP Process]"));
                        Driver.Field<ToolStripMenuItem>(form, "settingsToolStripMenuItem").PerformClick();
                    })
                    .Then(() => Driver.Open<frmSettings>() != null, () =>
                    {
                        frmSettings settings = Driver.Open<frmSettings>();
                        Driver.Field<TextBox>(settings, "txtLOCALDIR").Text = local;
                        Driver.Field<Button>(settings, "btnBrowse").PerformClick();
                    })
                    .Then(() => Driver.Open<dlgFTPDirectories>() != null && Driver.Field<ListView>(Driver.Open<dlgFTPDirectories>(), "listFiles").Items.Count > 0, () =>
                    {
                        ListView list = Driver.Field<ListView>(Driver.Open<dlgFTPDirectories>(), "listFiles");
                        Assert.Contains("site", list.Items.Cast<ListViewItem>().Select(i => i.Text));
                        list.Items.Cast<ListViewItem>().First(i => i.Text == "site").Selected = true;
                        Driver.Field<ToolStripMenuItem>(Driver.Open<dlgFTPDirectories>(), "openToolStripMenuItem").PerformClick();
                    })
                    .Then(() => Driver.Field<ListView>(Driver.Open<dlgFTPDirectories>(), "listFiles").Items.Cast<ListViewItem>().Any(i => i.Text == "App"), () =>
                    {
                        dlgFTPDirectories dialog = Driver.Open<dlgFTPDirectories>();
                        listed = Driver.Field<ListView>(dialog, "listFiles").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t, System.StringComparer.Ordinal).ToArray();
                        Driver.Field<Button>(dialog, "btnSubmit").PerformClick();
                    })
                    .Then(() => Driver.Open<dlgFTPDirectories>() == null, () =>
                    {
                        frmSettings settings = Driver.Open<frmSettings>();
                        Assert.Equal(Driver.Site, Driver.Field<TextBox>(settings, "txtSERVERDIR").Text);
                        Assert.Equal(Driver.Fingerprint(), Driver.Field<TextBox>(settings, "txtFINGERPRINT").Text);
                        Driver.Field<Button>(settings, "btnSave").PerformClick();
                    });
                // Yes answers the question about trusting the key.
                Assert.True(driver.Run(() => Driver.Finished(form), DialogResult.Yes));

                // Only the trust question was asked; the subfolders were listed, files were not.
                Assert.Single(driver.Messages);
                Assert.Contains(Driver.Fingerprint(), driver.Messages[0]);
                // Sorted ordinally, so upper-case names come before lower-case ones.
                Assert.Equal(new[] { "App", "EXE", "OTHERFILES", "RAR", "css", "docs", "font", "img", "js", "public", "qrcodes", "vendor" }, listed);
                MeldaZa.Controls.IniParser ini = new MeldaZa.Controls.IniParser("torbetec_service.ini");
                // The saved ini holds the chosen folder and the scanned key.
                Assert.Equal(Driver.Site, ini.GetSetting("GENESIS_FTP", "SERVERDIR"));
                Assert.Equal(Driver.Fingerprint(), ini.GetSetting("GENESIS_FTP", "FINGERPRINT"));
                // Closing the settings read them again and ran a FULL mirror.
                Assert.Equal(Expected(App, Style, new[] { "docs/readme.txt" }), Driver.Mirrored(local));
            }
        }
    }
}
