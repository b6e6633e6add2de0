/*
 * Describes a local service endpoint: a name from ServiceHost, an IP and port that the setters
 * filter, a tray-notification flag, and a map from each user account to the mobile device hosts
 * linked to it. AddUser and AddMobileDevice both fill that one map, and User2MobileDeviceMap
 * exposes it directly.
 */
using System.Collections.Generic;
using System.Net;

using PortablePersonality.Protocol;

namespace PortablePersonality.Client.TrayClient
{
    public class LocalServiceHost : ServiceHost
    {
        #region Member Variables

        /// <summary>
        /// Stays 0 until the Port setter receives a value in its accepted range.
        /// </summary>
        private int                                        m_iPort              = 0;
        private IPAddress                                  m_ipAddress          = IPAddress.None;
        private bool                                       m_bShowNotifications = true;

        private Dictionary<P2UserAccount, List<MobileServiceHost>> m_mapUserToMobileDevice;

        #endregion

        #region Constructors
        
        private LocalServiceHost() { }

        public LocalServiceHost(string name, IPAddress ip, int port)
            : base(name)
        {
            Port = port;
            IP = ip;

            m_mapUserToMobileDevice = new Dictionary<P2UserAccount, List<MobileServiceHost>>();
        }
        #endregion

        #region Member Classes and Methods

        public int AddUser(P2UserAccount user, 
                           MobileServiceHost[] devices)
        {
            // Each user key holds the list of its devices. A user already mapped makes Add throw
            // ArgumentException. Returns the total map size.
            m_mapUserToMobileDevice.Add(user, new List<MobileServiceHost>(devices));

            return m_mapUserToMobileDevice.Count;
        }

        public int AddMobileDevice(MobileServiceHost device,
                                   P2UserAccount[] users)
        {
            // Each user gets a new one-device list. A user already in the map makes Add throw
            // ArgumentException, and the users before it in the array stay added.
            foreach (P2UserAccount user in users)
                m_mapUserToMobileDevice.Add(user, new List<MobileServiceHost> { device });

            return m_mapUserToMobileDevice.Count;
        }
        #endregion

        #region Accessors

        public IPAddress IP
        {
            get { return m_ipAddress; }
            set
            { 
                // Passing IPAddress.None leaves the current address in place.
                if (value != IPAddress.None)
                    m_ipAddress = value; 
            }
        }

        public int Port
        {
            get { return m_iPort; }
            set 
            {
                // Values outside 1024 to 49151 are ignored without error. For example, 80 or 50000
                // keeps the previous port, which is 0 if the constructor's value was also
                // rejected.
                if (value >= 1024 && value <= 49151)
                    m_iPort = value; 
            }
        }

        public bool ShowTrayNotification
        {
            get { return m_bShowNotifications; }
            set { m_bShowNotifications = value; }
        }

        public IDictionary<P2UserAccount, List<MobileServiceHost>> User2MobileDeviceMap 
        { 
            // Returns the map itself, so changes made through it alter this host's state.
            get { return m_mapUserToMobileDevice; } 
        }
        #endregion
    }
}
