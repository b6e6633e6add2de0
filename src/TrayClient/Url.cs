/*
 * Pairs a Uri with a link name. Two links are equal only when both the URI text and the name
 * match, and ToString gives the URI alone.
 */
using System;

namespace PortablePersonality.Client.TrayClient
{
    public class Url
    {
        private Uri m_uri;
        private string m_linkName;

        private Url()
        {
        }

        public Url(Uri uri, string linkName)
        {
            m_uri = uri;
            m_linkName = linkName;
        }

        public override int GetHashCode()
        {
            // Built from the URI string that Equals compares, so equal links hash alike.
            return Uri.ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Only an object of exactly the same runtime type can match, so an instance of a
            // subclass never equals a plain Url.
            if (obj != null && obj.GetType() == GetType())
            {
                Url other = (Url)obj;

                return (LinkName == other.LinkName &&
                        Uri.ToString() == other.Uri.ToString());
            }

            return false;
        }

        public override string ToString()
        {
            return m_uri.ToString();
        }

        public Uri Uri
        {
            get { return m_uri; }
        }

        public string LinkName
        {
            get { return m_linkName; }
            set { m_linkName = value; }
        }
    }
}
