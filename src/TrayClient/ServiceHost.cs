/*
 * Base class for the tray client's hosts, holding only a friendly name. The protected
 * parameterless constructor lets subclasses keep the empty default name, and the public one sets
 * it through Name.
 */
using PortablePersonality.Protocol;

namespace PortablePersonality.Client.TrayClient
{
    public class ServiceHost
    {
        #region Member Variables

        private string       m_strFriendlyName = "";

        #endregion

        #region Constructors

        protected ServiceHost() {}

        public ServiceHost(string name)
        {
            Name = name;
        }
        #endregion

        #region Accessors

        public string Name
        {
            get { return m_strFriendlyName; }
            set { m_strFriendlyName = value; }
        }

        #endregion
    }
}
