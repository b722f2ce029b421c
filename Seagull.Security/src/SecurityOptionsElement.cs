using System.Xml;

namespace Seagull.Security
{
    internal class SecurityOptionsElement
    {
        private bool _allowLoginOverride = false;

        public SecurityOptionsElement() : base()
        {
        }

        /// <summary>
        /// The AllowLoginOverride attribute must be present. The comparison is case-sensitive and
        /// matches only "True", which is what ToXml writes.
        /// </summary>
        public SecurityOptionsElement(XmlNode elementNode) : base()
        {
            // retrieve values from current settings 
            _allowLoginOverride = ( elementNode.Attributes["AllowLoginOverride"].Value == @"True" );
        }

        // Properties
        public bool AllowLoginOverride
        {
            get { return this._allowLoginOverride; }
            set { this._allowLoginOverride = value; }
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement elem = doc.CreateElement("SecurityOptions");
            // bool.ToString writes "True" or "False", which the XmlNode constructor reads back.
            elem.SetAttribute("AllowLoginOverride", _allowLoginOverride.ToString());
            return elem;
        }

    }
}
