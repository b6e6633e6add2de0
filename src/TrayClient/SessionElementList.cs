/*
 * A named session element that lists merge keys and an optional sort key, with a text form that
 * joins the keys with commas.
 */
using System;
using System.Collections.Generic;

using PortablePersonality.Protocol;

namespace PortablePersonality.Client.TrayClient
{
    public class SessionElementList : SessionElement
    {
        #region Member Variables

        private string            m_sortKey      = "";
        private List<string>      m_listMergeKeys = null;

        #endregion

        #region Constructors

        public SessionElementList(string name, string[] mergeKeys)
            : this(name, mergeKeys, "") {}

        public SessionElementList(string name, string[] mergeKeys, string sortKey)
            : base(name)
        {
            m_sortKey = sortKey;

            m_listMergeKeys = new List<string>();
            // The keys are copied into a private list, so later changes to the caller's array
            // don't reach it; a null array throws ArgumentNullException.
            m_listMergeKeys.InsertRange(0, mergeKeys);
        }

        #endregion

        #region Properties

        public string SortKey
        {
            get { return m_sortKey; }
            set { m_sortKey = value; }
        }

        public string[] MergeKeys
        {
            get { return m_listMergeKeys.ToArray(); }
            // Setting appends to the existing keys instead of replacing them, while the getter
            // returns a fresh array. For example, keys a,b followed by setting {c} gives a,b,c.
            set { m_listMergeKeys.InsertRange(m_listMergeKeys.Count, value); }
        }
        #endregion

        public override string ToString()
        {
            return "LIST | " + Name + " sort(" + SortKey + ") merge("
                 + String.Join(",", MergeKeys) + ")";
        }
    }
}
