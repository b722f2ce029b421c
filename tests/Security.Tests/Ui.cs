using System;
using System.Reflection;
using System.Windows.Forms;
using Seagull.Security;

namespace Security.Tests
{
    /// <summary>
    /// Drives the dialogs as a user would: reads their controls, clicks their buttons, and
    /// answers the modal dialogs they open.
    /// </summary>
    internal static class Ui
    {
        public static T Get<T>(object owner, string field)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (info != null)
                {
                    return (T)info.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, field);
        }

        /// <summary>
        /// Shows the control on screen, in a form of its own unless it is one.
        /// </summary>
        public static T Show<T>(T control) where T : Control
        {
            Form form = control as Form;
            if (form == null)
            {
                form = new Form();
                form.Size = new System.Drawing.Size(600, 500);
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
            }
            form.Show();
            Application.DoEvents();
            return control;
        }

        public static void Click(object owner, string button)
        {
            Get<Button>(owner, button).PerformClick();
        }

        /// <summary>
        /// Once the next dialog of type T shows, hands it to answer, which closes it.
        /// </summary>
        public static void When<T>(Action<T> answer) where T : Form
        {
            When(answer, typeof(T).Name);
        }

        /// <summary>
        /// The same for a dialog known by its type's name, such as Mono's MessageBoxForm.
        /// </summary>
        public static void When<T>(Action<T> answer, string typeName) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.GetType().Name == typeName && form.Visible)
                    {
                        timer.Dispose();
                        answer((T)form);
                        return;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next numbered message with the button of the given result, and gives back
        /// its text.
        /// </summary>
        public static Func<string> Answer(DialogResult result)
        {
            string text = null;
            When<MessageForm>(form =>
            {
                text = Get<Label>(form, "labelText").Text;
                foreach (Button button in Get<FlowLayoutPanel>(form, "flowLayoutPanelButtons").Controls)
                {
                    if (button.DialogResult == result)
                    {
                        button.PerformClick();
                    }
                }
            });
            return () => text;
        }

        /// <summary>
        /// The user clicks the checkbox of the permission's row in the given column.
        /// </summary>
        public static void Check(PermissonReportControl grid, SecurityPermission permission, int column)
        {
            AxXtremeReportControl.AxReportControl report = Get<AxXtremeReportControl.AxReportControl>(grid, "reportControl");
            foreach (XtremeReportControl.ReportRecord record in report.Records)
            {
                if ((SecurityPermission)record.Tag == permission)
                {
                    record[column].Checked = !record[column].Checked;
                    typeof(PermissonReportControl).GetMethod("reportControl_ItemCheck", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(grid, new object[] { report, new AxXtremeReportControl._DReportControlEvents_ItemCheckEvent(record[column]) });
                }
            }
        }
    }
}
