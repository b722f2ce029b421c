using System;
using System.Xml;

namespace Seagull.Security
{
    /// <summary>
    /// This class represents application element objects
    /// </summary>
    internal class ApplicationElement
    {
        // The name of the application
        private string _name = String.Empty;

        // The integer ID of the application for use in the security prefix
        private string _id = String.Empty;

        /// <summary>
        /// This version of the constructor is used for creating new Application elements
        /// </summary>
        public ApplicationElement(SecurityApplication application)
        {
            // ID is the numeric enum value as text, e.g. a member with value 3 gives "3". Name is
            // the member name.
            _name = application.ToString();
            _id = ((int)application).ToString();
        }

        /// <summary>
        /// This version of the constructor is used for creating Application elements from an
        /// actual XmlNode
        /// </summary>
        /// <param name="elementNode">The Xml node trough which to
        /// reference</param>
        public ApplicationElement(XmlNode elementNode)
        {
            // Both attributes are required. The values are stored as-is, without checking that
            // they match a SecurityApplication.
            _name = elementNode.Attributes["Name"].Value;
            _id = elementNode.Attributes["ID"].Value;
        }

        /// <summary>
        /// The name of the application
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The integer ID of the application for using in the security prefix
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement xml = doc.CreateElement("Application");

            xml.SetAttribute("ID", _id);
            xml.SetAttribute("Name", _name);

            return xml;
        }
    }
}
