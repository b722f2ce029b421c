using System.Windows.Forms;
using System.Collections.Generic;
using Seagull.Security.Properties;

namespace Seagull.Security
{
    /// <summary>
    /// Numbered message dialogs. Each MsgNum maps to a button set, an icon and a resource key for
    /// the text.
    /// </summary>
    internal static class SeagullMessage
    {
        private static Dictionary<uint, SeagullMessageDefinition> m_messages = null;

        public enum MsgNum
        {
            MSG1000 = 1000,
            MSG1001 = 1001,
            MSG1002 = 1002,
            MSG1003 = 1003,
            MSG1004 = 1004,
            MSG1005 = 1005,
            MSG1006 = 1006,
            MSG1007 = 1007,
            MSG1008 = 1008,
            MSG1009 = 1009,
            MSG1010 = 1010,
            MSG1011 = 1011,
            MSG1012 = 1012,
            MSG1013 = 1013
        }

        // build index by message id 
        private static void BuildIndex(SeagullMessageDefinition[] messages)
        {
            m_messages = new Dictionary<uint, SeagullMessageDefinition>();
            foreach (SeagullMessageDefinition definition in messages)
            {
                // Dictionary.Add throws on a duplicate key, so Messages must list each id only
                // once.
                m_messages.Add((uint)definition.m_id, definition);
            }
        }

        // find the given message definition 
        private static SeagullMessageDefinition FindDefinition(MsgNum id)
        {
            // index message definitions 
            if (m_messages == null)
            {
                // The index is built on the first lookup. Static initializers run first, so
                // Messages is already filled.
                BuildIndex(Messages);
            }

            SeagullMessageDefinition definition = null;
            m_messages.TryGetValue((uint)id, out definition);

            return definition;
        }

        // find description 
        public static string GetDescription(MsgNum id, params string[] args)
        {
            try
            {
                // find message definition 
                SeagullMessageDefinition definition = FindDefinition(id);
                if (definition == null)
                {
                    throw new System.Exception("Error: could not find desired seagull message id");
                }

                // m_description is a resource key, not the text. If args has fewer items than the
                // placeholders, string.Format throws and the method returns null.
                return string.Format(Resources.ResourceManager.GetString(definition.m_description, Resources.Culture), args);
            }
            catch
            {
            }

            // Null means an unknown id, a formatting failure or a missing resource.
            return null;
        }


        // simple show without parent 
        public static DialogResult Show(MsgNum id)
        {
            return Show(id, new string[0]);
        }

        // simple show without parent 
        public static DialogResult Show(MsgNum id, params string[] args)
        {
            // The first open form becomes the owner. With no open form the message gets no parent.
            if (Application.OpenForms.Count == 0)
            {
                return Show(null, id, args);
            }
            else
            {
                Form parent = Application.OpenForms[0];
                return Show(parent, id, args);
            }
        }

        // show with parent 
        public static DialogResult Show(Form parent, MsgNum id, params string[] args)
        {
            SeagullMessageDefinition definition = null;
            MessageForm show = null;

            try
            {
                // find message definition 
                definition = FindDefinition(id);
                if (definition == null)
                {
                    throw new System.Exception("Error: could not find desired seagull message id");
                }

                show = new MessageForm(definition.m_icon, definition.m_buttons, DialogTitle(definition), string.Format(Resources.ResourceManager.GetString(definition.m_description, Resources.Culture), args), definition.m_buttonTexts);
                // With no form open there is no message loop, so Application.Run supplies one and
                // the dialog shows in the taskbar.
                if (Application.OpenForms.Count == 0)
                {
                    show.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    show.ShowInTaskbar = true;
                    Application.Run(show);
                    return show.DialogResult;
                }
                else
                {
                    show.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                    if (parent != null)
                        return show.ShowDialog(parent);
                    return show.ShowDialog();
                }
            }
            catch (System.Exception)
            {
            }

            // None means lookup, formatting or display failed, not that the user chose nothing.
            return DialogResult.None;
        }

        private static string DialogTitle(SeagullMessageDefinition definition)
        {
            // For example, MSG1004 gets the title "User Access Control: Message #1004".
            return Resources.SecurityCenterName + ": " + Resources.Message + " #" + ((int)definition.m_id).ToString();
        }

        private class SeagullMessageDefinition
        {
            public MsgNum m_id;
            public MessageForm.CustomMessageBoxButtons m_buttons;
            public System.Windows.Forms.MessageBoxIcon m_icon;
            public string m_description;
            public string[] m_buttonTexts;

            public SeagullMessageDefinition(MsgNum id, MessageForm.CustomMessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon, string description, params string[] buttonTexts)
            {
                m_id = id;
                m_buttons = buttons;
                m_icon = icon;
                m_description = description;
                m_buttonTexts = buttonTexts;
            }
        }

        // Builder for strings           
        private static SeagullMessageDefinition[] Messages =
        {
            new SeagullMessageDefinition(MsgNum.MSG1000,        MessageForm.CustomMessageBoxButtons.OK,     System.Windows.Forms.MessageBoxIcon.Information,   "SharedFileCreate"),
            new SeagullMessageDefinition(MsgNum.MSG1001,        MessageForm.CustomMessageBoxButtons.YesNo,  System.Windows.Forms.MessageBoxIcon.Question,      "SharedFilePrompt"),
            new SeagullMessageDefinition(MsgNum.MSG1002,        MessageForm.CustomMessageBoxButtons.OK,     System.Windows.Forms.MessageBoxIcon.Error,         "SharedFileLoadFailed"),
            new SeagullMessageDefinition(MsgNum.MSG1003,        MessageForm.CustomMessageBoxButtons.OK,     System.Windows.Forms.MessageBoxIcon.Error,         "SharedFileInvalidName"),
            new SeagullMessageDefinition(MsgNum.MSG1004,        MessageForm.CustomMessageBoxButtons.OK,     System.Windows.Forms.MessageBoxIcon.Error,         "ErrorSaveFailed"),
            new SeagullMessageDefinition(MsgNum.MSG1005,        MessageForm.CustomMessageBoxButtons.OK,     System.Windows.Forms.MessageBoxIcon.Warning,       "WarningLoadFailedLocal"),
            new SeagullMessageDefinition(MsgNum.MSG1006,        MessageForm.CustomMessageBoxButtons.OK,     System.Windows.Forms.MessageBoxIcon.Warning,       "WarningLoadFailed"),
            new SeagullMessageDefinition(MsgNum.MSG1007,        MessageForm.CustomMessageBoxButtons.OK,     System.Windows.Forms.MessageBoxIcon.Error,         "SharedFileCreateFail"),
            new SeagullMessageDefinition(MsgNum.MSG1008,        MessageForm.CustomMessageBoxButtons.OK,     System.Windows.Forms.MessageBoxIcon.Error,         "DatabaseCantConnect"),
            new SeagullMessageDefinition(MsgNum.MSG1009,        MessageForm.CustomMessageBoxButtons.OK,     System.Windows.Forms.MessageBoxIcon.Information,   "DatabaseSettingsCreate"),
            new SeagullMessageDefinition(MsgNum.MSG1010,        MessageForm.CustomMessageBoxButtons.OK,     System.Windows.Forms.MessageBoxIcon.Error,         "DatabaseSettingsLoadFailed"),
            new SeagullMessageDefinition(MsgNum.MSG1011,        MessageForm.CustomMessageBoxButtons.YesNo,  System.Windows.Forms.MessageBoxIcon.Question,      "DatabaseSettingsPrompt"),
            new SeagullMessageDefinition(MsgNum.MSG1012,        MessageForm.CustomMessageBoxButtons.OK,     System.Windows.Forms.MessageBoxIcon.Error,         "SharedFileLoadFailed"),
            new SeagullMessageDefinition(MsgNum.MSG1013,        MessageForm.CustomMessageBoxButtons.OK,     System.Windows.Forms.MessageBoxIcon.Error,         "DatabaseSettingsNotConfigured")
        };
    }
}
