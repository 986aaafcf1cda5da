/*
 * Loads five login and session settings at startup, either from a solution storage item on the
 * Inbox or, when the store throws on GetStorage, from an XML file under the user's application
 * data folder. Any setting that neither place holds stays null. The Settings dictionary pairs each
 * property with the name that startup reads, so SaveSettings (storage item) and SaveSettings2XML
 * (file) write under the same names. SaveSettings needs m_storageSettings, which startup sets only
 * when solution storage works.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace dalrato
{
    /// <summary>
    /// Holds the login (Username, Password, ServiceCode) and the session (SessionID, Server). They
    /// are kept in the Inbox's solution storage when the store supports it, else in an XML file.
    /// </summary>
    public partial class ThisAddIn
    {
        /// <summary>
        /// Subject that GetStorage looks the settings item up by, since it is called with
        /// olIdentifyBySubject.
        /// </summary>
        private const string STORAGE_ID = "dalrato.Settings";

        /// <summary>
        /// Stays null when GetStorage threw at startup.
        /// </summary>
        private Outlook.StorageItem m_storageSettings;

        public string Username { get; set; }
        public string Password { get; set; }
        public string ServiceCode { get; set; }
        public string SessionID { get; set; }
        public string Server { get; set; }
        public bool SolutionStorageSupported { get; private set; }

        private static string SettingsFile
        {
            // The file sits in a "dalrato" folder under ApplicationData; SaveSettings2XML creates
            // that folder before writing.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "dalrato", "settings.xml"); }
        }

        private Dictionary<string, string> Settings
        {
            get
            {
                // Built anew on every get, so it holds the property values at the moment of
                // saving.
                return new Dictionary<string, string>
                {
                    { "Username", Username },
                    { "Password", Password },
                    { "ServiceCode", ServiceCode },
                    { "SessionID", SessionID },
                    { "Server", Server }
                };
            }
        }

        private void InternalStartup()
        {
            // Runs from the constructor, so the handler is attached before the host raises
            // Startup.
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
        }

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            try
            {
                // Only a COMException counts as a store without solution storage; any other
                // exception leaves the handler.
                m_storageSettings = this.Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).GetStorage(STORAGE_ID, Outlook.OlStorageIdentifierType.olIdentifyBySubject);
                SolutionStorageSupported = true;
            }
            catch (COMException)
            {
                // The store (e.g. some IMAP or shared stores) has no solution storage.
                SolutionStorageSupported = false;
            }

            // The default reader gives null for every name; it is used when there is neither
            // solution storage nor a settings file.
            Func<string, string> fnRead = name => null;
            if (SolutionStorageSupported)
            {
                fnRead = name =>
                {
                    Outlook.UserProperty prop = m_storageSettings.UserProperties.Find(name);
                    // A missing property or a value that is not a string reads as null.
                    return (prop == null) ? null : prop.Value as string;
                };
            }
            else if (File.Exists(SettingsFile))
            {
                // The file is parsed once, and the lambda reads from the loaded element; a missing
                // element casts to null.
                XElement xSettings = XElement.Load(SettingsFile);
                fnRead = name => (string)xSettings.Element(name);
            }

            Username = fnRead("Username");
            Password = fnRead("Password");
            ServiceCode = fnRead("ServiceCode");
            SessionID = fnRead("SessionID");
            Server = fnRead("Server");
        }

        public void SaveSettings()
        {
            foreach (KeyValuePair<string, string> setting in Settings)
            {
                // Finds the property before adding it, so repeated saves update the same property
                // instead of adding another one of that name.
                Outlook.UserProperty prop = m_storageSettings.UserProperties.Find(setting.Key) ?? m_storageSettings.UserProperties.Add(setting.Key, Outlook.OlUserPropertyType.olText);
                prop.Value = setting.Value;
            }
            // Property changes reach the store only through this Save.
            m_storageSettings.Save();
        }

        public void SaveSettings2XML()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            // A null setting becomes an empty element, so after a restart it reads back as ""
            // rather than null.
            new XElement("settings", from s in Settings select new XElement(s.Key, s.Value)).Save(SettingsFile);
        }
    }
}
