/*
 * A read-only dialog that lists the groups an item belongs to, with only a cancel button. The
 * caption is assigned before InitializeComponent and survives it, because the designer sets no
 * Text for this form. On Load the item name is formatted into that caption. Position and size are
 * kept per module key.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using RentaRo.GUI.LanlerelFormular;
using RentaRo.HelpClasses;

namespace DalveRen
{
    public partial class GroupPropertyDlg : LanlerelForm
    {
        private string m_sModule = string.Empty;
        private string m_sHeader = string.Empty;
        private string m_sItem = string.Empty;

        public GroupPropertyDlg(string sModule,
            string sHeader, string sItem,
            StringArray Groups)
        {
            m_sHeader = sHeader;
            m_sModule = sModule;
            m_sItem = sItem;
            this.Text = sHeader;

            InitializeComponent();
            InitializeBaseComponent(Assembly.GetCallingAssembly());

            this.RestoreWindowPos(m_sModule, RESTORETYPE.POSANDSIZE);

            // Fill the groups
            lbGroups.Items.AddRange(Groups.ToStringArray());
        }

        private void StationProperty_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.StoreWindowPos(m_sModule);
        }

        private void GroupPropertyDlg_Load(object sender, EventArgs e)
        {
            // The header acts as a format string with the item as {0}. For example, "Groups of
            // {0}" with item "PC1" becomes "Groups of PC1". A header containing other unmatched
            // braces throws FormatException.
            this.Text = string.Format(this.Text, m_sItem);
        }
    }
}
