namespace dalrato
{
    /// <summary>
    /// One entry of a storage folder listing. Type is "folder" or "file".
    /// </summary>
    public class DirListItem
    {
        private string m_strName;
        private string m_strType;

        public string Name { get { return m_strName; } }
        public string Type { get { return m_strType; } }

        public DirListItem(string name, string type)
        {
            m_strName = name;
            m_strType = type;
        }
    }
}
