using System;
using System.Collections.Generic;
using System.Xml;

namespace Seagull.Security
{
    /// <summary>
    /// The access control settings document. The root Security element carries the enabled flag
    /// and version; each section below it is read with its element class's XmlNode constructor
    /// and written with its ToXml. A section missing from the XML keeps its defaults.
    /// </summary>
    internal class SecurityXmlDoc
    {
        private SecurityElement _security = new SecurityElement();
        private SecurityStorageElement _securityStorage = new SecurityStorageElement();
        private SecurityOptionsElement _securityOptions = new SecurityOptionsElement();
        private Dictionary<string, UserRightElement> _userRights = new Dictionary<string, UserRightElement>();
        private Dictionary<SecurityApplication, ApplicationSignatureElement> _digitalSignatures =
            new Dictionary<SecurityApplication, ApplicationSignatureElement>();
        private Dictionary<SecurityApplication, ApplicationLoggingElement> _logging =
            new Dictionary<SecurityApplication, ApplicationLoggingElement>();
        private List<ApplicationElement> _applications = new List<ApplicationElement>();
        private EncryptionKeysElement _encryptionKeys = new EncryptionKeysElement();

        /// <summary>
        /// Starts with the defaults: security off, local storage, no users, an empty signature,
        /// logging and Applications entry for every application, and no encryption keys.
        /// </summary>
        public SecurityXmlDoc()
        {
            foreach (SecurityApplication app in Enum.GetValues(typeof(SecurityApplication)))
            {
                _digitalSignatures[app] = new ApplicationSignatureElement(app);
                _logging[app] = new ApplicationLoggingElement(app);
                _applications.Add(new ApplicationElement(app));
            }
        }

        #region Sections

        public SecurityElement Security
        {
            get { return _security; }
        }

        public SecurityStorageElement SecurityStorage
        {
            get { return _securityStorage; }
        }

        public SecurityOptionsElement SecurityOptions
        {
            get { return _securityOptions; }
        }

        /// <summary>
        /// Keyed by account Name.
        /// </summary>
        public Dictionary<string, UserRightElement> UserRights
        {
            get { return _userRights; }
        }

        public Dictionary<SecurityApplication, ApplicationSignatureElement> DigitalSignatures
        {
            get { return _digitalSignatures; }
        }

        public Dictionary<SecurityApplication, ApplicationLoggingElement> Logging
        {
            get { return _logging; }
        }

        public List<ApplicationElement> Applications
        {
            get { return _applications; }
        }

        /// <summary>
        /// The Encryption section. Settable, because the keys of the local file are carried over
        /// to a document read from a shared file or the database.
        /// </summary>
        public EncryptionKeysElement EncryptionKeys
        {
            get { return _encryptionKeys; }
            set { _encryptionKeys = value; }
        }

        #endregion

        #region Load / Save

        /// <summary>
        /// Reads the document from the reader. False unless the root element is Security.
        /// </summary>
        public bool Load(XmlReader reader)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(reader);
            return Load(doc);
        }

        /// <summary>
        /// Reads the document from XML text. False unless the root element is Security.
        /// </summary>
        public bool Load(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return Load(doc);
        }

        private bool Load(XmlDocument doc)
        {
            XmlElement root = doc.DocumentElement;
            if (root == null || root.Name != "Security")
            {
                return false;
            }
            _security = new SecurityElement(root);

            XmlNode node = root.SelectSingleNode("SecurityStorage");
            if (node != null)
            {
                _securityStorage = new SecurityStorageElement(node);
            }
            node = root.SelectSingleNode("SecurityOptions");
            if (node != null)
            {
                _securityOptions = new SecurityOptionsElement(node);
            }
            foreach (XmlNode userNode in root.SelectNodes("UserRights/UserRight"))
            {
                UserRightElement user = new UserRightElement(userNode);
                _userRights[user.Name] = user;
            }
            foreach (XmlNode signatureNode in root.SelectNodes("DigitalSignatures/ApplicationSignature"))
            {
                ApplicationSignatureElement signature = new ApplicationSignatureElement(signatureNode);
                _digitalSignatures[signature.Application] = signature;
            }
            foreach (XmlNode loggingNode in root.SelectNodes("Logging/ApplicationLogging"))
            {
                ApplicationLoggingElement logging = new ApplicationLoggingElement(loggingNode);
                _logging[logging.Application] = logging;
            }
            XmlNodeList applicationNodes = root.SelectNodes("Applications/Application");
            if (applicationNodes.Count > 0)
            {
                _applications.Clear();
                foreach (XmlNode applicationNode in applicationNodes)
                {
                    _applications.Add(new ApplicationElement(applicationNode));
                }
            }
            node = root.SelectSingleNode("Encryption");
            if (node != null)
            {
                _encryptionKeys = new EncryptionKeysElement(node);
            }
            return true;
        }

        /// <summary>
        /// The whole document as XML, Encryption included.
        /// </summary>
        public override string ToString()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = _security.ToXml(doc);
            doc.AppendChild(root);
            root.AppendChild(_securityStorage.ToXml(doc));
            root.AppendChild(_securityOptions.ToXml(doc));

            XmlElement section = (XmlElement)root.AppendChild(doc.CreateElement("UserRights"));
            foreach (UserRightElement user in _userRights.Values)
            {
                section.AppendChild(user.ToXml(doc));
            }
            section = (XmlElement)root.AppendChild(doc.CreateElement("DigitalSignatures"));
            foreach (ApplicationSignatureElement signature in _digitalSignatures.Values)
            {
                section.AppendChild(signature.ToXml(doc));
            }
            section = (XmlElement)root.AppendChild(doc.CreateElement("Logging"));
            foreach (ApplicationLoggingElement logging in _logging.Values)
            {
                section.AppendChild(logging.ToXml(doc));
            }
            section = (XmlElement)root.AppendChild(doc.CreateElement("Applications"));
            foreach (ApplicationElement application in _applications)
            {
                section.AppendChild(application.ToXml(doc));
            }
            root.AppendChild(_encryptionKeys.ToXml(doc));
            return doc.OuterXml;
        }

        #endregion
    }
}
