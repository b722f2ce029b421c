using System.Collections.Generic;
using System.Xml;

namespace Seagull.Security
{
    /// <summary>
    /// The Encryption section: the label-format keys, the active one, and whether label formats
    /// are encrypted. It is kept only in the local file.
    /// </summary>
    internal class EncryptionKeysElement
    {
        private bool _encryptLabelFormats;
        private List<EncryptionKey> _keys = new List<EncryptionKey>();
        private EncryptionKey _activeKey;

        public EncryptionKeysElement()
        {
        }

        /// <summary>
        /// The Active attribute holds the Key of the active key; it is absent when none is.
        /// </summary>
        public EncryptionKeysElement(XmlNode elementNode)
        {
            _encryptLabelFormats = elementNode.Attributes["EncryptLabelFormats"].Value == "True";
            XmlAttribute active = elementNode.Attributes["Active"];
            foreach (XmlNode node in elementNode.SelectNodes("EncryptionKey"))
            {
                EncryptionKey key = new EncryptionKey(node);
                _keys.Add(key);
                if (active != null && active.Value == key.Key)
                {
                    _activeKey = key;
                }
            }
        }

        public bool EncryptLabelFormats
        {
            get { return _encryptLabelFormats; }
            set { _encryptLabelFormats = value; }
        }

        public List<EncryptionKey> Keys
        {
            get { return _keys; }
        }

        public EncryptionKey ActiveKey
        {
            get { return _activeKey; }
            set { _activeKey = value; }
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement xml = doc.CreateElement("Encryption");
            xml.SetAttribute("EncryptLabelFormats", _encryptLabelFormats.ToString());
            if (_activeKey != null)
            {
                xml.SetAttribute("Active", _activeKey.Key);
            }
            foreach (EncryptionKey key in _keys)
            {
                xml.AppendChild(key.ToXml(doc));
            }
            return xml;
        }
    }
}
