/*
 * Tests the settings chain from file to session. IniParser and JsonConfig are round-tripped
 * through files. GlobalSession.reload is fed System sections written by Settings.WriteSystem, and
 * the settings and sign-in dialogs are driven through Settings.WithDialog, with each callback
 * handling one showing of the dialog in order. GlobalSession is static, so each test writes the
 * settings it needs before it asserts anything.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MeldaZa.Controls;
using MeldaZa.Models;
using MeldaZa.Views;
using Xunit;

namespace MeldaZa.Tests
{
    public class SettingsTests
    {
        private static Dictionary<string, string> Complete()
        {
            // The database port is one nothing listens on: reload builds the connector, and the
            // parameter look-ups it makes fail quietly.
            return new Dictionary<string, string>
            {
                { "CO", "C1" }, { "BRANCH", "B1" }, { "CLIENTID", "CL9" }, { "SERVICEHOST", "http://127.0.0.1:9" },
                { "GSMSYSTEM", "Y" }, { "DBHOST", "127.0.0.1" }, { "DBPORT", "9" }, { "DBUSER", "sa" }, { "DBPWD", "pw" }, { "DBNAME", "GEN" },
            };
        }

        [Fact]
        public void IniParser_reads_what_it_saved_and_gives_empty_for_what_is_absent()
        {
            // GetTempFileName creates the file, so it is deleted to give the parser a path with
            // nothing behind it. A read then gives "".
            string path = Path.GetTempFileName();
            File.Delete(path);
            IniParser ini = new IniParser(path);
            Assert.Equal("", ini.GetSetting("GENESIS_FTP", "HOST"));
            ini.AddSetting("GENESIS_FTP", "HOST", "127.0.0.1");
            ini.AddSetting("GENESIS_FTP", "PASSWORD", "a=b");
            ini.AddSetting("System", "CO", "C1");
            ini.AddSetting("GENESIS_FTP", "HOST", "localhost");
            ini.SaveSettings();

            IniParser again = new IniParser(path);
            Assert.Equal("localhost", again.GetSetting("GENESIS_FTP", "HOST"));
            // Section and key are matched regardless of case, and a value that contains "=" comes
            // back whole.
            Assert.Equal("a=b", again.GetSetting("genesis_ftp", "password"));
            Assert.Equal("C1", again.GetSetting("System", "CO"));
            // A key set in one section is not found under another.
            Assert.Equal("", again.GetSetting("System", "HOST"));
            Assert.Contains("[GENESIS_FTP]", File.ReadAllText(path));
        }

        [Fact]
        public void reload_builds_the_connector_only_from_complete_settings()
        {
            Settings.WriteSystem(Complete());
            // reload succeeds with every setting present even though the database is unreachable;
            // SYSPARAM then stays empty.
            Assert.True(GlobalSession.reload());
            Assert.NotNull(GlobalSession.DBSQL);
            Assert.True(GlobalSession.GSMSYSTEM);
            Assert.Equal("CL9", GlobalSession.ClientID);
            Assert.Empty(GlobalSession.SYSPARAM);
            GlobalSession.USER = new genSYSUSER { USERCODE = "U7" };
            // Fields come in the order host, port, name, user, password, each with a leading "&".
            Assert.Equal("&db_host=127.0.0.1&db_port=9&db_name=GEN&db_user=sa&db_pwd=pw", GlobalSession.GetDBURL());
            Assert.Equal("&user=U7", GlobalSession.GetCommonURL());
            // Open fails because nothing listens on port 9.
            Assert.False(GlobalSession.Open());
            Dictionary<string, string> special = Complete();
            special["DBPWD"] = "p&w+1";
            Settings.WriteSystem(special);
            Assert.True(GlobalSession.reload());
            // The password is URL-encoded: & becomes %26 and + becomes %2B.
            Assert.EndsWith("&db_user=sa&db_pwd=p%26w%2B1", GlobalSession.GetDBURL());

            Dictionary<string, string> partial = Complete();
            partial.Remove("DBNAME");
            Settings.WriteSystem(partial);
            // One missing setting is enough for reload to fail and leave DBSQL null. GetDBURL then
            // gives the same keys with empty values.
            Assert.False(GlobalSession.reload());
            Assert.Null(GlobalSession.DBSQL);
            Assert.Equal("&db_host=&db_port=&db_name=&db_user=&db_pwd=", GlobalSession.GetDBURL());
            GlobalSession.USER = null;
            // A null USER gives an empty value rather than an exception.
            Assert.Equal("&user=", GlobalSession.GetCommonURL());
        }

        [Fact]
        public void The_settings_dialog_writes_the_System_section_that_reload_reads()
        {
            // Only CO is written, so the dialog must show it in txtCO when it opens.
            Settings.WriteSystem(new Dictionary<string, string> { { "CO", "OLD" } });
            bool opened = false;
            Settings.WithDialog<frmGenesisSettings>(() => opened = GlobalSession.OpenGenesisSettings(null, false), dialog =>
            {
                Assert.Equal("OLD", Settings.Find(dialog, "txtCO").Text);
                foreach (KeyValuePair<string, string> value in Complete())
                {
                    // GSMSYSTEM has no text box to fill in, and the asserts below expect it to be
                    // saved as "N" and read back as false.
                    if (value.Key == "GSMSYSTEM")
                        continue;
                    Settings.Find(dialog, "txt" + value.Key).Text = value.Value;
                }
                ((Button)Settings.Find(dialog, "btnSave")).PerformClick();
            });
            Assert.True(opened);
            Assert.False(GlobalSession.GSMSYSTEM);
            Assert.Equal("C1", GlobalSession.CO);
            Assert.Equal("N", new IniParser(Settings.File).GetSetting("System", "GSMSYSTEM"));
            Assert.NotNull(GlobalSession.DBSQL);

            // Cancel leaves the file alone; without closeafter the program goes on.
            Settings.WithDialog<frmGenesisSettings>(() => opened = GlobalSession.OpenGenesisSettings(null, false), dialog =>
            {
                Settings.Find(dialog, "txtCO").Text = "NEW";
                ((Button)Settings.Find(dialog, "btnCancel")).PerformClick();
            });
            // Cancel makes OpenGenesisSettings return false, and CO on disk stays "C1" rather than
            // "NEW".
            Assert.False(opened);
            Assert.Equal("C1", new IniParser(Settings.File).GetSetting("System", "CO"));

            // An incomplete Save opens the dialog again; the complete second Save counts.
            Settings.WriteSystem(new Dictionary<string, string>());
            // Starting from an empty System section, the first Save leaves out only DBNAME.
            Settings.WithDialog<frmGenesisSettings>(() => opened = GlobalSession.OpenGenesisSettings(null, false), dialog =>
            {
                foreach (KeyValuePair<string, string> value in Complete())
                {
                    if (value.Key != "GSMSYSTEM" && value.Key != "DBNAME")
                        Settings.Find(dialog, "txt" + value.Key).Text = value.Value;
                }
                ((Button)Settings.Find(dialog, "btnSave")).PerformClick();
            }, dialog =>
            {
                // The dialog that opens again still has DBNAME empty; filling it in makes the
                // second Save complete.
                Assert.Equal("", Settings.Find(dialog, "txtDBNAME").Text);
                Settings.Find(dialog, "txtDBNAME").Text = "GEN";
                ((Button)Settings.Find(dialog, "btnSave")).PerformClick();
            });
            Assert.True(opened);
            Assert.NotNull(GlobalSession.DBSQL);
        }

        [Fact]
        public void The_sign_in_dialog_without_a_database_stays_open_and_cancel_leaves_no_user()
        {
            // With an empty System section, reload leaves DBSQL null, so sign-in has no database
            // to check against.
            Settings.WriteSystem(new Dictionary<string, string>());
            GlobalSession.reload();
            GlobalSession.USER = null;
            string message = null;
            Settings.WithDialog<frmSignIn>(() => Assert.Equal(MeldaZa.Enums.LoginStatus.Cancel, GlobalSession.Login(null, "MOD", 1)), dialog =>
            {
                Settings.Find(dialog, "txtUser").Text = "ADMIN";
                ((Button)Settings.Find(dialog, "btnSignIn")).PerformClick();
                // The message is read while the dialog is still open. Visible confirms that a
                // failed sign-in does not close it.
                message = Settings.Find(dialog, "lblMessage").Text;
                Assert.True(dialog.Visible);
                ((Button)Settings.Find(dialog, "btnCancel")).PerformClick();
            });
            Assert.Equal("No database connection.", message);
            Assert.Null(GlobalSession.USER);
        }

        [Fact]
        public void JsonConfig_keeps_its_settings_encrypted_between_loads()
        {
            // A random name in the temp folder means the file does not exist yet when JsonConfig
            // starts.
            string path = Path.Combine(Path.GetTempPath(), "meldaza-" + Path.GetRandomFileName() + ".json");
            JsonConfig config = new JsonConfig(path);
            Assert.True(config.AddSetting("Printer", "NAME", "Front desk"));
            config.AddSetting("Printer", "COPIES", "2");
            // A setting added without a value is stored as "".
            config.AddSetting("Drawer", "PORT");
            // SaveSettings reports success as "0" in its first element, and the plain value must
            // not appear in the file.
            Assert.Equal("0", config.SaveSettings()[0]);
            Assert.DoesNotContain("Front desk", File.ReadAllText(path));

            JsonConfig again = new JsonConfig(path);
            Assert.Equal("Front desk", (string)again.Config["Printer"]["NAME"]);
            Assert.Equal("", (string)again.Config["Drawer"]["PORT"]);
            Assert.True(again.DeleteSetting("Printer", "COPIES"));
            again.SaveSettings();
            // After DeleteSetting and a save, the key is gone, so the reloaded section gives null
            // for it.
            Assert.Null(new JsonConfig(path).Config["Printer"]["COPIES"]);
        }
    }
}
