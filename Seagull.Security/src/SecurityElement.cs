/*
 * Holds the enabled flag and version of the Security XML element, reading them from an existing
 * node or writing them to a new one.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security;
using System.Security.Principal;

namespace Seagull.Security
{
    internal class SecurityElement
    {
        public SecurityElement()
        {
        }

        public SecurityElement(XmlNode elementNode)
        {
            // Both attributes must exist, or the null attribute causes a NullReferenceException.
            // Only the exact string True enables security, matching what bool.ToString writes in
            // ToXml.
            _securityEnabled = elementNode.Attributes["Enabled"].Value.Equals("True");
            _version = elementNode.Attributes["Version"].Value;
        }

        public bool SecurityEnabled
        {
            get
            {
                return _securityEnabled;
            }
            set
            {
                _securityEnabled = value;
            }
        }

        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement ret = doc.CreateElement("Security");
            ret.SetAttribute("Enabled", _securityEnabled.ToString());
            ret.SetAttribute("Version", _version);
            return ret;
        }

        bool _securityEnabled;
        /// <summary>
        /// Used only by the parameterless constructor; the XML constructor overwrites it.
        /// </summary>
        string _version = "9.1";
    }
}
