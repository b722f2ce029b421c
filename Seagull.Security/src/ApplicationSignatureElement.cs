using System;
using System.Xml;

namespace Seagull.Security
{
    /// <summary>
    /// One application's digital signature settings, stored as an ApplicationSignature XML
    /// element. Actions holds the bits of the actions that need a signature.
    /// </summary>
    internal class ApplicationSignatureElement
    {
        public ApplicationSignatureElement(SecurityApplication application)
        {
            _application = application;
        }

        public ApplicationSignatureElement(XmlNode elementNode)
        {
            _application = (SecurityApplication)Enum.Parse(
                typeof(SecurityApplication),
                elementNode.Attributes["Application"].Value);
            _actions = UInt32.Parse(elementNode.Attributes["Actions"].Value,
                System.Globalization.NumberStyles.AllowHexSpecifier);
        }

        public SecurityApplication Application
        {
            get { return _application; }
        }

        public UInt32 Actions
        {
            get { return _actions; }
            set { _actions = value; }
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("ApplicationSignature");
            element.SetAttribute("Application", _application.ToString());
            element.SetAttribute("Actions", _actions.ToString("X8"));
            return element;
        }

        private SecurityApplication _application;
        private UInt32 _actions;
    }
}
