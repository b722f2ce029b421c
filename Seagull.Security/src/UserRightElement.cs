using System;
using System.Collections.Generic;
using System.Xml;

namespace Seagull.Security
{
    /// <summary>
    /// The rights of one account, stored as a UserRight element with one ApplicationRights child
    /// for every application.
    /// </summary>
    internal class UserRightElement
    {
        private string _name = string.Empty;
        private string _sid = string.Empty;
        private string _domain = string.Empty;
        private string _caption = string.Empty;
        private SecurityAccountType _accountType = SecurityAccountType.Group;
        private Dictionary<SecurityApplication, ApplicationRightElement> _application =
            new Dictionary<SecurityApplication, ApplicationRightElement>();

        /// <summary>
        /// Starts with an empty ApplicationRightElement for every application.
        /// </summary>
        public UserRightElement()
        {
            foreach (SecurityApplication app in Enum.GetValues(typeof(SecurityApplication)))
            {
                ApplicationRightElement rights = new ApplicationRightElement();
                rights.Application = app;
                _application[app] = rights;
            }
        }

        /// <summary>
        /// Name is required; the other attributes are optional. Each ApplicationRights child
        /// replaces the empty entry of its application.
        /// </summary>
        public UserRightElement(XmlNode elementNode) : this()
        {
            _name = elementNode.Attributes["Name"].Value;
            _sid = Attribute(elementNode, "SID");
            _domain = Attribute(elementNode, "Domain");
            _caption = Attribute(elementNode, "Caption");
            string type = Attribute(elementNode, "AccountType");
            if (type.Length > 0)
            {
                _accountType = (SecurityAccountType)Enum.Parse(typeof(SecurityAccountType), type);
            }
            foreach (XmlNode node in elementNode.SelectNodes("ApplicationRights"))
            {
                ApplicationRightElement rights = new ApplicationRightElement(node);
                _application[rights.Application] = rights;
            }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string SID
        {
            get { return _sid; }
            set { _sid = value; }
        }

        public SecurityAccountType AccountType
        {
            get { return _accountType; }
            set { _accountType = value; }
        }

        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        /// <summary>
        /// The rights of each application, one entry for every SecurityApplication.
        /// </summary>
        public Dictionary<SecurityApplication, ApplicationRightElement> Application
        {
            get { return _application; }
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement xml = doc.CreateElement("UserRight");
            xml.SetAttribute("Name", _name);
            xml.SetAttribute("SID", _sid);
            xml.SetAttribute("AccountType", _accountType.ToString());
            xml.SetAttribute("Domain", _domain);
            xml.SetAttribute("Caption", _caption);
            foreach (ApplicationRightElement rights in _application.Values)
            {
                xml.AppendChild(rights.ToXml(doc));
            }
            return xml;
        }

        private static string Attribute(XmlNode node, string name)
        {
            XmlAttribute attribute = node.Attributes[name];
            return attribute == null ? string.Empty : attribute.Value;
        }
    }
}
