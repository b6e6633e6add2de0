/*
 * Base class for session elements, holding only a name; the Item, Info and List subclasses add
 * their own data and text formats.
 */
using PortablePersonality.Protocol;

namespace PortablePersonality.Client.TrayClient
{
    public class SessionElement
    {
        #region Member Variables

        private string m_name = "";

        #endregion

        #region Constructors

        public SessionElement(string name)
        {
            m_name = name;
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        #endregion
    }
}
