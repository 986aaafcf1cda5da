using System;

namespace dalrato
{
    /// <summary>
    /// One shared item returned by CallDropTo, with the link that hands it out.
    /// </summary>
    public class DroppedItem
    {
        private string m_strName;
        private Uri m_urlSharedLink;

        public string Name { get { return m_strName; } }
        public Uri SharedLink { get { return m_urlSharedLink; } }

        public DroppedItem(string name, string path, string sharedLink, bool isFolder)
        {
            m_strName = name;
            m_urlSharedLink = new Uri(sharedLink);
        }
    }
}
