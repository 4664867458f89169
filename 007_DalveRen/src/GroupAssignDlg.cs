using System;
using System.Drawing;
using System.Windows.Forms;

using RentaRo;
using RentaRo.GUI.Shell;
using RentaRo.GUI.FolderBrowser;
using RentaRo.GUI.Selection;
using RentaRo.HelpClasses;
using System.Reflection;

namespace DalveRen
{
    public partial class GroupAssignDlg : RentaRo.GUI.LanlerelFormular.LanlerelForm
    {
        /// <summary>
        /// Chooses how items are converted in the constructor and converted back in SelectList.
        /// </summary>
        private bool m_fSingleValue;
        /// <param name="fSingleValue">
        /// true:   It are single values with no special structure
        /// false:  It are two values in a record => Delimiter is the character code 182. It is assumed, that the value is not part of the string
        /// </param>
        public GroupAssignDlg(string sGroupName, string sModuleID, string sDialogID, string[] Headers,
                    string[] AvailArray, string[] SelectedArray, string sHeader,
                    bool fNewButton, bool fDeleteButton, bool fSelectionMoveUpDown, bool fSingleValue)
        {

            InitializeComponent();

            this.Text = sHeader;

            this.InitializeBaseComponent(Assembly.GetCallingAssembly());

            m_fSingleValue = fSingleValue;

            groupSelection.SelectioMoveUpDownAvail(fSelectionMoveUpDown);
            groupSelection.ObjectName = sGroupName;
            groupSelection.ControlButtons(fNewButton, fDeleteButton);

            UniqueStringArray usAvail = new UniqueStringArray();
            UniqueStringArray usSelected = new UniqueStringArray();

            // In record mode the delimiter is turned into a space so the list shows one readable
            // value.
            if (m_fSingleValue)
            {
                usAvail.Add(AvailArray);
                usSelected.Add(SelectedArray);
            }
            else
            {
                // Two values in a string with delimiter Character code 182
                // Visible value is the first one - the second one is a hidden section
                //                  -> Replace the 182 with a space
                // A space in the visible value is changed to code 182
                // parse the string
                foreach (string item in AvailArray)
                    usAvail.Add(item.Replace('¶', ' '));
                foreach (string item in SelectedArray)
                    usSelected.Add(item.Replace('¶', ' '));
            }

            // now calculate the difference between the arrays
            UniqueStringArray usDiff = new UniqueStringArray();
            // Entries already selected are removed from the available list. For example, {A,B,C} -
            // {B} = {A,C}.
            usDiff = usAvail - usSelected;

            // and fill the lists with this values
            if (usSelected.Count == 0)
            {
                groupSelection.AvailList = usDiff;
                groupSelection.SelectList = usSelected;
            }
            else
            {
                groupSelection.SelectList = usSelected;
                groupSelection.AvailList = usDiff;
            }

            this.RestoreWindowPos("DalveRen");
        }

        public UniqueStringArray SelectList
        {
            get
            {
                UniqueStringArray usa = new UniqueStringArray();

                // A "*" entry replaces the whole result with just "*".
                if (groupSelection.SelectList.Contains("*"))
                    usa.Add("*");
                else
                    foreach (string s in groupSelection.SelectList)
                    {
                        string newValue = s;

                        // An entry without a space (e.g. one made with the "new" button) has no
                        // hidden part and is kept as it is.
                        if (!m_fSingleValue && s.IndexOf(' ') >= 0)
                        {
                            // The split is at the last space, so the visible part may itself
                            // contain spaces. For example, "Room 1 X7" becomes "Room 1¶X7".
                            int spaceindex = s.LastIndexOf(' ');
                            // Have to remove all spaces and store it as one string with two groups
                            // So it is recognized as one entry
                            newValue = string.Format ("{0}¶{1}", s.Substring(0, spaceindex), s.Substring(spaceindex + 1));
                        }

                        usa.Add(newValue);
                    }

                return usa;
            }
        }

        private void GroupAssignDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.StoreWindowPos("DalveRen");
            groupSelection.DeInit();
        }

        private void GroupAssignDlg_ResizeEnd(object sender, EventArgs e)
        {
            Size size = ClientSize;
 
            size.Width -= groupSelection.Left * 2;
            // The height stops above the OK button, leaving the same margin as at the top.
            size.Height = btOk.Top - 2 * groupSelection.Top;
            groupSelection.CalcResize(size);
            
        }

        private void GroupAssignDlg_Load(object sender, EventArgs e)
        {
            // Applies the layout once on load, because ResizeEnd only fires after a user resize.
            GroupAssignDlg_ResizeEnd(null, null);
        }
    }
}
