using System.IO;
using System.Windows.Forms;

namespace Seagull.Security.Interop
{
    /// <summary>
    /// Opens pages of the library's help, which ships as HTML pages in a help folder beside the
    /// library assembly.
    /// </summary>
    internal static class HelpUtility
    {
        /// <summary>
        /// Opens the page named topic, for example "ModifyStorageSecurityForm.html". The page's
        /// full path is passed as the help URL: Windows opens it in the browser, Mono starts
        /// MONO_HELP_VIEWER with it.
        /// </summary>
        public static void ShowTopic(Control control, string topic)
        {
            string folder = Path.Combine(Path.GetDirectoryName(typeof(HelpUtility).Assembly.Location), "help");
            Help.ShowHelp(control, Path.Combine(folder, topic));
        }
    }
}
