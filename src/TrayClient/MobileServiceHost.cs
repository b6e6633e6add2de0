/*
 * A named ServiceHost for a mobile device; it adds nothing to the base and must be given a name.
 */
using PortablePersonality.Protocol;

namespace PortablePersonality.Client.TrayClient
{
    public class MobileServiceHost : ServiceHost
    {
        #region Constructors

        private MobileServiceHost() { }

        public MobileServiceHost(string name)
            : base(name)
        { }
        #endregion
    }
}
