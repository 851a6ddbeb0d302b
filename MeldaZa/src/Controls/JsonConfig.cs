/*
 * Keeps settings as a JSON object of sections, each an object of name-value pairs, stored
 * encrypted on disk. The constructor decrypts the file to a temporary plain-text copy, parses it
 * and deletes the copy. SaveSettings does the reverse: it writes the JSON under the same temporary
 * name and encrypts it into the target path. AddSetting and DeleteSetting change only the
 * in-memory object, so nothing reaches disk until SaveSettings runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MeldaZa.Controls
{
    public class JsonConfig
    {
        private JObject configurations = null;

        public JObject Config { get { return configurations; } }

        private string Filename;
        private string FilePath;

        #region << CONSTRUCTORS >>
        /// <summary>
        /// A missing file is first created by saving the still-null configuration, which encrypts
        /// empty text; decrypting that yields empty content and so an empty object. Any failure
        /// while decrypting or parsing, a wrong key included, also gives an empty object rather
        /// than an error. The exception is thrown only when the file still does not exist after
        /// that save.
        /// </summary>
        public JsonConfig(string path)
        {
            TextReader reader = null;
            FilePath = path;
            // The temporary copy is named from the file name alone, with no folder, so it lands in
            // the working directory: C:\cfg\app.json gives app.ntjana there.
            Filename = Path.GetFileNameWithoutExtension(path);
            if (!File.Exists(path))
                SaveSettings();

            if (File.Exists(path))
            {
                try
                {
                    SecurityUtil.DecryptFile("CHANGEME", path, Filename + ".ntjana");
                    reader = new StreamReader(Filename + ".ntjana");
                    String content = reader.ReadToEnd();
                    if (!String.IsNullOrEmpty(content))
                    {
                        configurations = JObject.Parse(content);
                    }
                    else
                    {
                        configurations = new JObject();
                    }
                }
                catch (Exception)
                {
                    configurations = new JObject();
                }
                finally
                {
                    // The plain-text copy is deleted whatever happened before, and a failed delete
                    // is ignored.
                    if (reader != null) reader.Close();

                    try
                    {
                        File.Delete(Filename + ".ntjana");
                    }
                    catch
                    {

                    }
                }
            }
            else
            {
                configurations = new JObject();
                throw new FileNotFoundException("Unable to locate " + path);
            }
        }
        #endregion

        /// <summary>
        /// Only this overload trims the names; it adds the setting with an empty value.
        /// </summary>
        public void AddSetting(string sectionName, string settingName)
        {
            AddSetting(sectionName.Trim(), settingName.Trim(), "");
        }

        /// <summary>
        /// Creates the section when it is missing and overwrites an existing value. Returns false
        /// when the assignment throws, for example when the section holds a plain value instead of
        /// an object.
        /// </summary>
        public bool AddSetting(string sectionName, string settingName, string settingValue)
        {
            try
            {
                JToken section = configurations[sectionName];
                if (section != null)
                {
                    section[settingName] = settingValue;
                }
                else
                {
                    section = new JObject();
                    section[settingName] = settingValue;
                }

                configurations[sectionName] = section;

                return true;
            }
            catch
            {

            }

            return false;
        }


        /// <summary>
        /// Returns two entries: key 0 holds 0 on success or ER on failure, and key 1 holds the
        /// message. EncryptFile shows its own message box instead of throwing, so the catch here
        /// sees only errors from writing the temporary file.
        /// </summary>
        public Dictionary<int, String> SaveSettings(string newFilePath)
        {
            var result = new Dictionary<int, String>();
            String content = "";
            if(configurations != null) content = configurations.ToString();
            try
            {
                StreamWriter tmpsw = new StreamWriter(Filename + ".ntjana");
                tmpsw.Write(content);
                tmpsw.Close();
                SecurityUtil.EncryptFile("CHANGEME", Filename + ".ntjana", newFilePath);
                try { File.Delete(Filename + ".ntjana"); } catch { }
                Utils.Dictionary_Add(result, 0, "0");
                Utils.Dictionary_Add(result, 1, "File Saved");
            }
            catch (Exception ex)
            {
                Utils.Dictionary_Add(result, 0, "ER");
                Utils.Dictionary_Add(result, 1, ex.Message);
                Utils.WriteLog(" [SaveSettings] " + ex.Message + ex.InnerException?.ToString()  + " FILE : " + newFilePath, "JsonConfig.cs");
            }

            return result;
            
        }

        /// <summary>
        /// Returns true when the section or setting is absent, since there is nothing to remove.
        /// Returns false when a step throws, for example when the section is not an object and the
        /// cast fails.
        /// </summary>
        public bool DeleteSetting(string sectionName, string settingName)
        {
            try
            {
                if (configurations.ContainsKey(sectionName))
                {
                    JObject section = (JObject)configurations[sectionName];
                    if (section != null)
                    {
                        if (section.ContainsKey(settingName))
                        {
                            section.Remove(settingName);
                        }
                    }

                    configurations[sectionName] = section;
                }                
            }
            catch
            {
                return false;
            }
            return true;
        }

        public Dictionary<int, String> SaveSettings()
        {
            return SaveSettings(FilePath);
        }


    }
}
