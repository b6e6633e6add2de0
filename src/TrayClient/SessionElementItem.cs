/*
 * A session element defined by its name alone, shown as ITEM followed by that name.
 */
using PortablePersonality.Protocol;

namespace PortablePersonality.Client.TrayClient
{
    public class SessionElementItem : SessionElement
    {
        #region Constructors

        public SessionElementItem(string name)
            : base(name) {}

        #endregion

        public override string ToString()
        {
            return "ITEM | " + Name;
        }
    }
}
