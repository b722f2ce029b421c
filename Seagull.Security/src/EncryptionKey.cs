using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Seagull.Security
{
    /// <summary>
    /// A label-format encryption key. Key is derived from the password, which itself is not kept;
    /// Comments tell the keys apart.
    /// </summary>
    public class EncryptionKey
    {
        private string _key;
        private string _comments;

        public EncryptionKey(string password, string comments)
        {
            using (SHA256 sha = SHA256.Create())
            {
                _key = Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password)));
            }
            _comments = comments;
        }

        internal EncryptionKey(XmlNode elementNode)
        {
            _key = elementNode.Attributes["Key"].Value;
            _comments = elementNode.Attributes["Comments"].Value;
        }

        /// <summary>
        /// The key, Base64 text of the SHA-256 hash of the password.
        /// </summary>
        public string Key
        {
            get { return _key; }
        }

        public string Comments
        {
            get { return _comments; }
        }

        public override string ToString()
        {
            return _comments;
        }

        internal XmlElement ToXml(XmlDocument doc)
        {
            XmlElement xml = doc.CreateElement("EncryptionKey");
            xml.SetAttribute("Key", _key);
            xml.SetAttribute("Comments", _comments);
            return xml;
        }
    }
}
