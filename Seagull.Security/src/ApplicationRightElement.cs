using System;
using System.Xml;

namespace Seagull.Security
{
    /// <summary>
    /// This class encapsulates all the data from a ApplicationRight element node
    /// </summary>
    internal class ApplicationRightElement
    {
        // The application this element corresponds to
        private SecurityApplication _application;

        // The allowed permissions
        private uint _allow;

        // The denied permissions
        private uint _deny;

        /// <summary>
        /// This version of the constructor is used for creating new ApplicationRight elements
        /// </summary>
        public ApplicationRightElement()
        {
        }

        /// <summary>
        /// This version of the constructor is used for creating ApplicationRight elements from an actual XmlNode
        /// </summary>
        /// <param name="elementNode">The Xml node trough which to reference</param>
        public ApplicationRightElement(XmlNode elementNode)
        {
            // The Application, Allow and Deny attributes are all required. The application name
            // must match an enum member exactly. Allow and Deny are hex without a 0x prefix, e.g.
            // "0000000A" is 10.
            _application =
                (SecurityApplication)Enum.Parse(typeof(SecurityApplication), elementNode.Attributes["Application"].Value);
            _allow = UInt32.Parse(elementNode.Attributes["Allow"].Value, 
                System.Globalization.NumberStyles.AllowHexSpecifier);
            _deny = UInt32.Parse(elementNode.Attributes["Deny"].Value, 
                System.Globalization.NumberStyles.AllowHexSpecifier);
        }

        /// <summary>
        /// The application this element corresponds to
        /// </summary>
        public SecurityApplication Application
        {
            get { return _application; }
            set { _application = value; }
        }

        /// <summary>
        /// The allowed permissions
        /// </summary>
        public UInt32 Allow
        {
            get { return _allow; }
            set { _allow = value; }
        }

        /// <summary>
        /// The denied permissions
        /// </summary>
        public UInt32 Deny
        {
            get { return _deny; }
            set { _deny = value; }
        }

        /// <summary>
        /// Writes masks as 8 uppercase hex digits, e.g. 10 becomes "0000000A". This is the form the
        /// XmlNode constructor parses.
        /// </summary>
        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement xml = doc.CreateElement("ApplicationRights");

            xml.SetAttribute("Application", _application.ToString());
            xml.SetAttribute("Allow", _allow.ToString("X8"));
            xml.SetAttribute("Deny", _deny.ToString("X8"));

            return xml;
        }
    }
}
