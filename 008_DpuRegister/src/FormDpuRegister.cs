/*
 * Shows the registration data in a read-only text box for copying. The constructor pairs each
 * value with a resource key for its label, and the keys for rows 5 and 6 depend on nMode. Rows
 * with empty values are left out, each remaining row becomes one "label: value" line, and the
 * dialog's own texts are resource keys translated as the last step.
 */
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DpuRegister.Utils;

namespace DpuRegister
{
    // The data the supplier needs to issue an activation key, to copy from the box. Mode 0: this computer's
    // product key (RegisterLicense). Mode 1: a server's emulation; 007 passes its user and system ID in place of random and key.
    public class FormDpuRegister : Form
    {
        private Translator m_Translator = new Translator();

        public FormDpuRegister(string sRemainingDays, string sWindowsProductID, string sMacAddress, string sRandom,
            string sProductKey, string sUser, string sStation, int nMode)
        {
            // Column 0 is the resource key of the label, column 1 the value; with nMode 1 the same
            // two values get server-user and system-ID labels.
            string[,] rows =
            {
                { "TXT_REGISTER_DATA_STATION", sStation }, { "TXT_REGISTER_DATA_USER", sUser },
                { "TXT_REGISTER_DATA_WINDOWSID", sWindowsProductID }, { "TXT_REGISTER_DATA_MAC", sMacAddress },
                { nMode == 1 ? "TXT_REGISTER_DATA_SERVER_USER" : "TXT_REGISTER_DATA_RANDOM", sRandom },
                { nMode == 1 ? "TXT_REGISTER_DATA_SYSTEMID" : "TXT_REGISTER_DATA_PRODUCTKEY", sProductKey },
                { "TXT_REGISTER_DATA_REMAINING_DAYS", sRemainingDays }
            };
            // The translator must be initialised before GetResourceString is used in the loop.
            m_Translator.Init(Assembly.GetExecutingAssembly());
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < rows.GetLength(0); i++)
            {
                // A null or empty value drops the whole line, so with only station and user set
                // the box shows two lines.
                if (!string.IsNullOrEmpty(rows[i, 1]))
                    sb.AppendFormat("{0}: {1}\r\n", m_Translator.GetResourceString(rows[i, 0]), rows[i, 1]);
            }

            TextBox edData = new TextBox();
            edData.Multiline = true;
            edData.ReadOnly = true;
            edData.ScrollBars = ScrollBars.Vertical;
            edData.Dock = DockStyle.Fill;
            edData.Text = sb.ToString();
            Label lblHelp = new Label();
            lblHelp.Dock = DockStyle.Top;
            lblHelp.Height = 48;
            lblHelp.Text = "TXT_REGISTER_DATA_HELP";
            Button btClose = new Button();
            btClose.Text = "TXT_CLOSE";
            btClose.DialogResult = DialogResult.Cancel;
            btClose.Dock = DockStyle.Bottom;
            // The Fill text box is added first so it docks after the Top label and Bottom button
            // and takes the remaining space.
            Controls.Add(edData);
            Controls.Add(lblHelp);
            Controls.Add(btClose);
            CancelButton = btClose;
            ClientSize = new Size(480, 260);
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "TXT_REGISTER_DATA";
            // Runs last so the form's title and every child control with a key as text are in
            // place.
            m_Translator.TranslateSingleControl(this);
        }
    }
}
