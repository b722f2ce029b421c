/*
 * Holds one application's logging settings, an application value plus a 32-bit mask of actions. It
 * is built either directly from an application or by reading the Application and Actions
 * attributes of an XML node, and ToXml writes the same two attributes back onto a new
 * ApplicationLogging element.
 */
using System;
using System.Xml;

namespace Seagull.Security
{
    internal class ApplicationLoggingElement
    {
        #region Public members

        public ApplicationLoggingElement(SecurityApplication application)
        {
            _application = application;
        }

        public ApplicationLoggingElement(XmlNode elementNode)
        {
            // Enum.Parse accepts a numeric string as well as a member name, so the integer that
            // ToXml writes reads back to the same value.
            _application = (SecurityApplication)Enum.Parse(
                typeof(SecurityApplication),
                elementNode.Attributes["Application"].Value);
            // AllowHexSpecifier takes bare hex digits without a 0x prefix, which matches the X8
            // format that ToXml writes.
            _actions = UInt32.Parse(elementNode.Attributes["Actions"].Value,
                System.Globalization.NumberStyles.AllowHexSpecifier);
        }

        public SecurityApplication Application
        {
            get { return _application; }
            set { _application = value; }
        }
        
        public UInt32 Actions
        {
            get { return _actions; }
            set { _actions = value; }
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("ApplicationLogging");
            element.SetAttribute("Application", ((Int32)_application).ToString());
            // Writes the mask as eight uppercase hex digits, so a mask of 26 becomes 0000001A.
            element.SetAttribute("Actions", _actions.ToString("X8"));

            return element;
        }

        #endregion

        #region Private fields / properties

        private SecurityApplication _application;
        private UInt32 _actions;

        #endregion

    }
}
