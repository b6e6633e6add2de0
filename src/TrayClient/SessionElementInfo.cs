/*
 * A named session element that carries a string value and the PpMergeMode to apply to it, with a
 * one-line text form for display.
 */
using PortablePersonality.Protocol;

namespace PortablePersonality.Client.TrayClient
{
    public class SessionElementInfo : SessionElement
    {
        #region Member Variables

        private string      m_value     = "";
        private PpMergeMode m_mergeMode = PpMergeMode.Replace;
        
        #endregion

        #region Constructors

        public SessionElementInfo(string name, string value, PpMergeMode mergeMode)
            : base(name)
        { 
            m_value     = value;
            m_mergeMode = mergeMode;
        }

        #endregion

        #region Properties

        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public PpMergeMode MergeMode
        {
            get { return m_mergeMode; }
            set { m_mergeMode = value; }
        }
        #endregion
        
        public override string ToString()
        {
            // For example, name n, value v and merge mode Replace give "INFO | n value(v)
            // mergeMode(Replace)". A null value prints as empty.
            return "INFO | " + Name + " value(" + Value + ") mergeMode("
                 + MergeMode + ")";
        }
    }
}
