// Stand-in for Microsoft.Office.Interop.Outlook: plain classes, no COM. Solution storage lives in
// memory, per Application; a store without support throws COMException from GetStorage.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders { olFolderInbox = 6 }
    public enum OlStorageIdentifierType { olIdentifyBySubject = 0, olIdentifyByEntryId = 1, olIdentifyByMessageClass = 2 }
    public enum OlUserPropertyType { olText = 1 }
    public enum OlBodyFormat { olFormatUnspecified = 0, olFormatPlain = 1, olFormatHTML = 2, olFormatRichText = 3 }

    public class Application
    {
        /// <summary>
        /// Outlook's Application takes no such flag; here it decides whether GetStorage throws the
        /// COMException that a store without solution storage gives in Outlook.
        /// </summary>
        public Application(bool storeSupportsSolutionStorage = true)
        {
            Session = new NameSpace(storeSupportsSolutionStorage);
        }

        public NameSpace Session { get; private set; }
    }

    public class NameSpace
    {
        private readonly MAPIFolder m_inbox;

        internal NameSpace(bool storeSupportsSolutionStorage)
        {
            m_inbox = new MAPIFolder(storeSupportsSolutionStorage);
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            // Ignores folderType and always returns the inbox, unlike Outlook, which returns the
            // requested default folder.
            return m_inbox;
        }
    }

    public class MAPIFolder
    {
        private readonly bool m_bSupportsStorage;
        private readonly Dictionary<string, Dictionary<string, object>> m_dctSaved = new Dictionary<string, Dictionary<string, object>>();

        internal MAPIFolder(bool supportsStorage)
        {
            m_bSupportsStorage = supportsStorage;
        }

        /// <summary>
        /// Returns the saved item of that id, or a new one that exists only once it is saved.
        /// </summary>
        public StorageItem GetStorage(string StorageIdentifier, OlStorageIdentifierType StorageIdentifierType)
        {
            if (!m_bSupportsStorage)
            {
                throw new COMException("The operation is not supported for this type of store.");
            }
            Dictionary<string, object> dctSaved;
            // Only the identifier string is used as the key, and the identifier type is ignored,
            // unlike Outlook, which matches by subject, entry ID or message class as asked.
            m_dctSaved.TryGetValue(StorageIdentifier, out dctSaved);
            return new StorageItem(dctSaved ?? new Dictionary<string, object>(), dct => m_dctSaved[StorageIdentifier] = dct);
        }
    }

    public class StorageItem
    {
        private readonly System.Action<Dictionary<string, object>> m_fnSave;

        internal StorageItem(Dictionary<string, object> dctSaved, System.Action<Dictionary<string, object>> fnSave)
        {
            UserProperties = new UserProperties();
            foreach (KeyValuePair<string, object> prop in dctSaved)
            {
                UserProperties.Add(prop.Key, OlUserPropertyType.olText).Value = prop.Value;
            }
            m_fnSave = fnSave;
        }

        public UserProperties UserProperties { get; private set; }

        public void Save()
        {
            var dct = new Dictionary<string, object>();
            foreach (UserProperty prop in UserProperties.m_lstProperties)
            {
                dct[prop.Name] = prop.Value;
            }
            m_fnSave(dct);
        }
    }

    public class UserProperties
    {
        internal readonly List<UserProperty> m_lstProperties = new List<UserProperty>();

        public UserProperty Find(string Name)
        {
            return m_lstProperties.Find(p => p.Name == Name);
        }

        public UserProperty Add(string Name, OlUserPropertyType Type)
        {
            var prop = new UserProperty(Name);
            m_lstProperties.Add(prop);
            return prop;
        }
    }

    public class UserProperty
    {
        internal UserProperty(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public object Value { get; set; }
    }

    /// <summary>
    /// A compose window: the item being written and its Word editor.
    /// </summary>
    public class Inspector
    {
        public Inspector(object currentItem, object wordEditor)
        {
            CurrentItem = currentItem;
            WordEditor = wordEditor;
        }

        public object CurrentItem { get; private set; }
        public object WordEditor { get; private set; }
    }

    public class Explorer
    {
    }

    public class MailItem
    {
        public OlBodyFormat BodyFormat { get; set; }
    }
}
