using System.Xml;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security;
using System.IO;
using System.Security.Principal;

namespace Seagull.Security
{
    /// <summary>
    /// Storage settings of the security document. Method and ErrorHandling hold the literal strings
    /// that are written to and read from XML, with no validation against the option lists.
    /// </summary>
    internal class SecurityStorageElement
    {
        public static class MethodOption
        {
            public const string Local = "Local";
            public const string File = "File";
            public const string Database = "Database";
        }

        public static class ErrorHandlingOption
        {
            public const string Deny = "Deny_All";
            public const string Cache = "Use_Cache";
        }

        /// <summary>
        /// These defaults are used by the parameterless constructor and for optional attributes
        /// missing from XML: local storage, no file, deny all.
        /// </summary>
        string _method = MethodOption.Local;
        string _file = string.Empty;
        string _errorHandling = ErrorHandlingOption.Deny;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SecurityStorageElement()
        {
        }

        /// <summary>
        /// Construct from xml.
        /// </summary>
        /// <param name="elementNode">The root security node of the xml document.</param>
        public SecurityStorageElement(XmlNode elementNode)
        {
            // Method is required, so a node without it throws NullReferenceException. File and
            // ErrorHandling are optional.
            _method = elementNode.Attributes["Method"].Value;
            XmlAttribute errHandling = elementNode.Attributes["ErrorHandling"];
            if (errHandling != null)
            {
                _errorHandling = errHandling.Value;
            }
            XmlAttribute file = elementNode.Attributes["File"];
            if (file != null)
            {
                _file = file.Value;
            }
        }

        /// <summary>
        /// Where does the security center get this xml document from.
        /// </summary>
        public string Method
        {
            get
            {
                return _method;
            }
            set
            {
                _method = value;
            }
        }

        /// <summary>
        /// File path if Method is "File".
        /// </summary>
        public string FileName
        {
            get
            {
                return _file;
            }
            set
            {
                _file = value;
            }
        }

        /// <summary>
        /// How are security errors handled if the shared xml file or database can not be
        /// accessed.
        /// </summary>
        public string ErrorHandling
        {
            get
            {
                return _errorHandling;
            }
            set
            {
                _errorHandling = value;
            }
        }

        /// <summary>
        /// Create a copy of this node in the given document.
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement ret = doc.CreateElement("SecurityStorage");
            ret.SetAttribute("Method", _method);
            // File is written only for the File method, so a path held while another method is
            // chosen is lost on save and reload.
            if (_method == MethodOption.File)
            {
                ret.SetAttribute("File", _file);
            }
            ret.SetAttribute("ErrorHandling", _errorHandling);
            return ret;
        }
    }
}
