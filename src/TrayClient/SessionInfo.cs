/*
 * Holds a profile session's GUID, account name and profiling mode, and formats them as one PROFILE
 * line with the GUID shortened.
 */
using System;

using PortablePersonality.Protocol;

namespace PortablePersonality.Client.TrayClient
{
    public class SessionInfo
    {
        #region Member Variables

        private Guid   m_guid            = Guid.Empty;
        private string m_strGuidShort    = "";
        private string m_accountName     = "";
        /// <summary>
        /// -1 marks a mode that was never set; ToString then prints empty parentheses.
        /// </summary>
        private int    m_profilingMode   = -1;
        #endregion

        #region Constructors

        public SessionInfo()
        {
        }

        #endregion

        #region Properties

        public Guid Guid
        {
            get { return m_guid; }
            set
            {
                m_guid = value;
                // The short form is cached on each set: the GUID's first four hex digits followed
                // by two dots. If Guid is never set, it stays empty.
                m_strGuidShort = m_guid.ToString().Substring(0, 4) + "..";
            }
        }

        public string AccountName
        {
            get { return m_accountName; }
            set { m_accountName = value; }
        }

        public PpProfilingMode PpProfilingMode
        {
            get { return (PpProfilingMode) m_profilingMode; }
            set 
            { 
                // A mode that PpConverter.IsValidProfilingMode rejects leaves the stored value
                // unchanged, with no error.
                if (PpConverter.IsValidProfilingMode((int) value))
                    m_profilingMode = (int) value; 
            }
        }
        #endregion

        public override string ToString()
        {
            return "PROFILE | account(" + AccountName + ") guid("
                 + m_strGuidShort + ") PpProfilingMode("
                 + (m_profilingMode == -1 ? "" : PpProfilingMode.ToString())
                 + ")";
        }
    }
}
