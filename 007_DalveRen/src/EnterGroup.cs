/*
 * A modal dialog for entering a group name in edResult, with optional LDAP settings, each exposed
 * as a read/write property that goes straight to its control. UpdateButtons is the one place that
 * decides which controls are enabled. It runs on Load, on every edit of the name, whenever the
 * LDAP checkbox changes, and from the Result setter. OK and the LDAP checkbox only work once the
 * name is non-empty. Window position and size are restored in the constructor and saved again when
 * the form closes.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace DalveRen
{
    public partial class EnterGroup : RentaRo.GUI.LanlerelFormular.LanlerelForm
    {
        /// <summary>
        /// A null header keeps the caption the designer set. Any other value, including an empty
        /// string, replaces it.
        /// </summary>
        public EnterGroup(string sHeader)
        {
            InitializeComponent();

            if (sHeader != null) 
            {
                Text = sHeader; 
            }

            InitializeBaseComponent(Assembly.GetCallingAssembly());

            // The position is stored and restored under the fixed key "DalveRen", so every
            // EnterGroup instance shares one saved position and size.
            this.RestoreWindowPos("DalveRen", RESTORETYPE.POSANDSIZE);
        }

        /// <summary>
        /// The setter calls UpdateButtons itself, so the enabled state is recomputed even when the
        /// assigned text equals the current text and TextChanged does not fire.
        /// </summary>
        public string Result
        {
            get
            {
                return this.edResult.Text;
            }
            set
            {
                this.edResult.Text = value;
                UpdateButtons();
            }
        }

        /// <summary>
        /// Returns and stores the raw text box contents, with no trimming or checking.
        /// </summary>
        public string LDAPServer
        {
            get
            {
                return this.edLDAPServer.Text;
            }
            set
            {
                this.edLDAPServer.Text = value;
            } 
        }

        public string LDAPGroup
        {
            get
            {
                return this.edLDAPGroup.Text;
            }
            set
            {
                this.edLDAPGroup.Text = value;
            }
        }

        /// <summary>
        /// Assigning a different value raises CheckedChanged, which reruns UpdateButtons.
        /// </summary>
        public bool IsLDAP
        {
            get
            {
                return this.chkLDAP.Checked;
            }
            set
            {
                this.chkLDAP.Checked = value;
            }
        }

        public bool IsLPassAuth
        {
            get
            {
                return this.chkLDAPPassAuth.Checked;
            }
            set
            {
                this.chkLDAPPassAuth.Checked = value;
            }
        }

        public bool IsSSLTLS
        {
            get
            {
                return this.chkLDAPSSLTLS.Checked;
            }
            set
            {
                this.chkLDAPSSLTLS.Checked = value;
            }
        }

        /// <summary>
        /// Turns the two radio buttons into a number: 0 for the first, 1 for the second, and -1
        /// when neither is checked.
        /// </summary>
        public int AuthMode
        {
            get
            {
                if(radioAuth1.Checked)
                {
                    return 0;
                }

                if(radioAuth2.Checked)
                {
                    return 1;
                }

                return -1;
            }
            set
            {
                // Checking one radio button unchecks the other, because both sit in the same
                // container. Any other value, for example 2 or -1, clears both, so the getter then
                // returns -1.
                if(value == 0)
                {
                    radioAuth1.Checked = true;
                }
                else if(value == 1)
                {
                    radioAuth2.Checked = true;
                }
                else
                {
                    radioAuth1.Checked = false;
                    radioAuth2.Checked = false;
                }
            }
        }

        public string LDAPUser
        {
            get
            {
                return this.edLDAPUser.Text;
            }
            set
            {
                this.edLDAPUser.Text = value;
            }
        }

        /// <summary>
        /// UseSystemPasswordChar only masks what is shown, so this returns the password as plain
        /// text.
        /// </summary>
        public string LDAPPass
        {
            get
            {
                return this.edLDAPPass.Text;
            }
            set
            {
                this.edLDAPPass.Text = value;
            }
        }

        private void EnterGroup_Load(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            // Whitespace counts as content: a name of "  " has length 2 and enables OK.
            bool fDo = this.edResult.Text.Length > 0;

            this.btOk.Enabled = fDo;

            this.chkLDAP.Enabled = fDo;
            // With a name entered, the server and group fields follow the LDAP checkbox. For
            // example, name "admins" with LDAP checked enables both fields, and with LDAP
            // unchecked disables them.
            if(fDo)
            {
                this.edLDAPServer.Enabled = this.chkLDAP.Checked;
                this.edLDAPGroup.Enabled = this.chkLDAP.Checked;
                this.lblLDAPServer.Enabled = this.chkLDAP.Checked;
                this.lblLDAPGroup.Enabled = this.chkLDAP.Checked;
                // The user, password, auth mode, option checkboxes and test button are disabled in
                // both branches. Their values can still be set and read through the properties.
                this.radioAuth1.Enabled = false;
                this.radioAuth2.Enabled = false;
                this.lblLDAPUser.Enabled = false;
                this.edLDAPUser.Enabled = false;
                this.lblLDAPPass.Enabled = false;
                this.edLDAPPass.Enabled = false;
                this.chkLDAPPassAuth.Enabled = false;
                this.chkLDAPSSLTLS.Enabled = false;
                this.btnTest.Enabled = false;
            }
            else
            {
                // An empty name disables all LDAP controls but leaves chkLDAP.Checked as it was,
                // so IsLDAP can still return true.
                this.edLDAPServer.Enabled = false;
                this.edLDAPGroup.Enabled = false;
                this.lblLDAPServer.Enabled = false;
                this.lblLDAPGroup.Enabled = false;
                this.radioAuth1.Enabled = false;
                this.radioAuth2.Enabled = false;
                this.lblLDAPUser.Enabled = false;
                this.edLDAPUser.Enabled = false;
                this.lblLDAPPass.Enabled = false;
                this.edLDAPPass.Enabled = false;
                this.chkLDAPPassAuth.Enabled = false;
                this.chkLDAPSSLTLS.Enabled = false;
                this.btnTest.Enabled = false;
            }
        }

        private void edResult_TextChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void EnterGroup_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Saves under the same key the constructor restores from.
            this.StoreWindowPos("DalveRen");
        }

        private void chkLDAP_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }
    }
}
