namespace dalrato
{
    /// <summary>
    /// One entry of the service list: the name shown to the user and the code sent at login.
    /// </summary>
    public class ServiceSubscription
    {
        private string m_strName;
        private string m_strValue;

        public string Name { get { return m_strName; } }
        public string Value { get { return m_strValue; } }

        public ServiceSubscription(string name, string value)
        {
            m_strName = name;
            m_strValue = value;
        }
    }
}
