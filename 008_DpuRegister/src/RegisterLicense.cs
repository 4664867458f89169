/*
 * A dialog for entering a product key and an activation key, each typed as eight four-character
 * segments. It reads the license state from a service over a named pipe and uses that state to
 * pick the help text and to decide which key groups are enabled. The constructor sets the UI
 * culture and translates the form. Load builds the segment and control arrays and then calls
 * UpdateLicenseData, which runs GetRegisterData, copies the keys into the boxes and calls
 * UpdateControls. Apply runs SetKey, then SetLicense, then UpdateLicenseData again, so every state
 * change comes from a fresh pipe reply held in the m_ fields.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Globalization;

using DpuRegister.Pipe;
using DpuRegister.Utils;
using ErrorCode = RentaRo.ErrorCodes.ErrorCode;

namespace DpuRegister
{
    public partial class RegisterLicense : Form
    {
        /// <summary>
        /// Looks up localized text by resource key, such as
        /// TXT_REGISTER_LICENSE_HELPTEXT_ACTIVATION. It is initialized in the constructor before
        /// any lookup runs.
        /// </summary>
        Translator m_Translator = new Translator();
        /// <summary>
        /// Kept as the raw reply string. HandleHelpTest converts it to a number only when the
        /// current license type is "P".
        /// </summary>
        private string m_sRemainingDays = string.Empty;
        private string m_sRegisterFile = string.Empty;
        private string m_sWindowsProductID = string.Empty;
        private string m_sMacAddress = string.Empty;
        private string m_sRandom = string.Empty;
        private string m_sUsername = string.Empty;
        private string m_sStationName = string.Empty;
        private string m_sProductKey = string.Empty;
        private string m_sActivationKey = string.Empty;               
        private string m_sModule = string.Empty;
        private IntPtr m_hWndParent = IntPtr.Zero;
        /// <summary>
        /// UpdateControls compares the hard and soft lock IDs. GetRegisterData can blank the hard
        /// lock ID when it rewrites the license type.
        /// </summary>
        private string m_sHardLockID = string.Empty;
        private string m_sSoftLockID = string.Empty;
        /// <summary>
        /// A record split on '¶'. Its first token is a type letter that HandleHelpTest switches on
        /// (D, S, P or A), and the remaining tokens fill in the help text.
        /// </summary>
        private string m_sCurrentLic = string.Empty;

        private int m_nLCID;
        /// <summary>
        /// Filled from g.versionmax by the second pipe request. A value above zero enables the
        /// version and dongle checks in UpdateControls.
        /// </summary>
        private int m_iVersionMax;
        /// <summary>
        /// Comes from the second space-separated word of the module name. It stays 0 when the name
        /// has no second word.
        /// </summary>
        private int m_iDpuScanVersion;

        /// <summary>
        /// The array order is the key's segment order: index i holds segment i+1. These arrays stay
        /// null until Load, so InsertKey and UpdateLicenseData must not run before it.
        /// </summary>
        private TextBox[] m_ProSegments;
        private TextBox[] m_ActSegments;
        private Control[] m_ProControls;
        private Control[] m_ActControls;
        private Control[] m_ActPerfControls;

        /// <summary>
        /// Set only while Clipboard_Click fills the boxes. It makes KeySegmentTextChanged skip its
        /// focus jumping and Apply updates, because Clipboard_Click enables Apply itself.
        /// </summary>
        private bool m_fCurrentClipboard;


        public RegisterLicense(IntPtr hWnd, String sModule, int nLCID, string sStationName, string sUserName)
        {            
            m_hWndParent = hWnd;
            m_sModule = sModule;
            m_nLCID = nLCID;
            m_sStationName = sStationName;
            m_sUsername = sUserName;
            // The culture must be set before InitializeComponent and the translator run. An LCID
            // of 0 keeps the thread's current UI culture.
            if (nLCID != 0)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(nLCID);
            }
            InitializeComponent();
            // first basic initializing

            Assembly asm = Assembly.GetExecutingAssembly();
            // The designer texts are resource keys such as TXT_LICENSE. The form is handed to the
            // translator only after InitializeComponent has created its controls.
            m_Translator.Init(asm);
            m_Translator.TranslateSingleControl(this);       
        }

        private void RegisterLicense_Load(object sender, EventArgs e)
        {
            m_ProSegments = new TextBox[] { c_ProKey1, c_ProKey2, c_ProKey3, c_ProKey4, c_ProKey5, c_ProKey6, c_ProKey7, c_ProKey8 };
            m_ActSegments = new TextBox[] { c_ActKey1, c_ActKey2, c_ActKey3, c_ActKey4, c_ActKey5, c_ActKey6, c_ActKey7, c_ActKey8 };

            // A module name of "Scan 5", for example, gives a scan version of 5. A second word
            // that is not a number makes Convert.ToInt32 throw FormatException here.
            String[] toks = m_sModule.Split(' ');
            if (toks.Length > 1)
            {
                m_iDpuScanVersion = Convert.ToInt32(toks[1]);
            }

            // The designer sets MaxLength to 40. Lowering it to 4 matches the segment length that
            // CheckFields and CheckKey require.
            foreach (TextBox tb in m_ProSegments)
            {
                tb.MaxLength = 4;
            }
            foreach (TextBox tb in m_ActSegments)
            {
                tb.MaxLength = 4;
            }

            // The group box is included so that disabling it also greys out its child controls.
            // The children are listed too, so each one's own Enabled value changes as well.
            m_ProControls = new Control[]
            {
                c_ProKey1, c_ProKey2, c_ProKey3, c_ProKey4, c_ProKey5, c_ProKey6, c_ProKey7, c_ProKey8,
                lblPro1, lblPro2, lblPro3, lblPro4, lblPro5, lblPro6, lblPro7, c_ProdKeyInsertClipboard,
                c_ProdKeyClear, c_ProdKeyApply, grpPro
            };

            m_ActControls = new Control[]
            {
                c_ActKey1, c_ActKey2, c_ActKey3, c_ActKey4, c_ActKey5, c_ActKey6, c_ActKey7, c_ActKey8,
                lblAct1, lblAct2, lblAct3, lblAct4, lblAct5, lblAct6, lblAct7, c_ActKeyInsertClipboard,
                c_ActKeyClear, c_ActKeyApply, grpAct
            };

            m_ActPerfControls = new Control[] { grpProfAct, btActGetActivation };

            // Runs after translation, so the module name is put in front of the already translated
            // title.
            this.Text = string.Format("{0} {1}", m_sModule, this.Text);

            // Loads the license state and sets the first enabled/disabled layout of the dialog.
            UpdateLicenseData(0);
        }

        /// <summary>
        /// Writes the help box and returns a code for the license type. The codes are 0 for no
        /// record or an unknown letter, 1 for D, 2 for S, 3 for P with days not 0, 4 for P with 0
        /// days, and 5 for A. The sHelpText argument is shown only when the code is 0. For P with a
        /// negative day count it is also shown, with code 3.
        /// </summary>
        int HandleHelpTest(string sHelpText)
        {
            int rc = 0;
            string sNewHelpText = sHelpText;

            if (!String.IsNullOrEmpty(m_sCurrentLic))
            {
                String[] tok = m_sCurrentLic.Split('¶');
                
                if (tok.Length > 0)
                {
                    string sCurLicType = tok[0];
                    switch (sCurLicType)
                    {
                        // For a record like "D¶x¶y", tok[1] and tok[2] are formatted into the
                        // dongle text.
                        case "D":
                            sNewHelpText = string.Format(m_Translator.GetResourceString("TXT_REGISTER_LICENSE_HELPTEXT_DONGLE"), tok[1], tok[2]);
                            rc = 1;
                            break;
                        case "S":
                            sNewHelpText = string.Format(m_Translator.GetResourceString("TXT_REGISTER_LICENSE_HELPTEXT_SERVER"), tok[1]);
                            rc = 2;
                            break;
                        case "P":
                            rc = 3;
                            // An empty string makes Convert.ToInt32 throw FormatException, and
                            // null gives 0. For example, "0" picks PRODKEY3 with code 4, "1" picks
                            // the singular PRODKEY2 text, and "30" picks PRODKEY1.
                            int iRemainingDays = Convert.ToInt32(m_sRemainingDays);
                            if (iRemainingDays == 0)
                            {
                                sNewHelpText = string.Format(m_Translator.GetResourceString("TXT_REGISTER_LICENSE_HELPTEXT_PRODKEY3"));
                                rc = 4;
                            }
                            if (iRemainingDays == 1)
                            {
                                sNewHelpText = string.Format(m_Translator.GetResourceString("TXT_REGISTER_LICENSE_HELPTEXT_PRODKEY2"), m_sRemainingDays);
                            }
                            if (iRemainingDays > 1)
                            {
                                sNewHelpText = string.Format(m_Translator.GetResourceString("TXT_REGISTER_LICENSE_HELPTEXT_PRODKEY1"), m_sRemainingDays);
                            }
                            break;
                        case "A":
                            sNewHelpText = string.Format(m_Translator.GetResourceString("TXT_REGISTER_LICENSE_HELPTEXT_IS_ACTIVATED"), m_sSoftLockID);
                            rc = 5; 
                            break;
                    }
                }
            }

            edHelp.Text = sNewHelpText;
            return rc;
        }

        /// <summary>
        /// Chooses the layout in this order: an activation key locks everything, a product key
        /// opens the activation step, and no key opens the product step. Pipe license types can
        /// override this.
        /// </summary>
        void UpdateControls(int iKeyInsertSuccess)
        {
            bool fHasActivationKey = HasActivationKey();
            bool fHasProductKey = HasProductKey();
            if (fHasActivationKey)
            {
                // The return code is ignored here. Any D/S/P/A record replaces the activated text
                // that is passed in.
                HandleHelpTest(string.Format(m_Translator.GetResourceString("TXT_REGISTER_LICENSE_HELPTEXT_IS_ACTIVATED"), m_sSoftLockID));
                // The dongle text is appended when a hard lock ID is known and differs from the soft
                // lock ID.
                if (m_sSoftLockID != m_sHardLockID && m_sHardLockID != "")
                    edHelp.Text += string.Format(m_Translator.GetResourceString("TXT_REGISTER_LICENSE_HELPTEXT_DONGLE"), "", m_sHardLockID);

                EnableControls(m_ProControls, false);
                EnableControls(m_ActControls, false);
                EnableControls(m_ActPerfControls, false);
            }
            else
            {
                if (fHasProductKey)
                {
                    // For example, a version max of 4 with scan version 5 lands here. Clearing the
                    // license record forces HandleHelpTest to show PRODKEY4 and return 0, so all
                    // three groups are disabled.
                    if (m_iVersionMax > 0 && m_iVersionMax < m_iDpuScanVersion)
                    {
                        m_sCurrentLic = "";
                        int ret = HandleHelpTest(m_Translator.GetResourceString("TXT_REGISTER_LICENSE_HELPTEXT_PRODKEY4"));
                        if (ret == 0 || ret == 1)
                        {
                            EnableControls(m_ProControls, false);
                            EnableControls(m_ActControls, false);
                            EnableControls(m_ActPerfControls, false);
                            return;
                        }
                    }
                    else
                    {
                        // Code 1 (dongle) locks everything. Code 0 replaces the help text with
                        // PRODKEY3 and opens activation. Server, product and activated codes open
                        // activation and keep the help text from the license record.
                        int ret = HandleHelpTest(m_Translator.GetResourceString("TXT_REGISTER_LICENSE_HELPTEXT_ACTIVATION"));
                        if (ret == 1)
                        {
                            EnableControls(m_ProControls, false);
                            EnableControls(m_ActControls, false);
                            EnableControls(m_ActPerfControls, false);
                            return;
                        }
                        else if (ret == 0)
                        {
                            edHelp.Text = string.Format(m_Translator.GetResourceString("TXT_REGISTER_LICENSE_HELPTEXT_PRODKEY3"));
                            EnableControls(m_ProControls, false);
                            EnableControls(m_ActControls, true);
                            EnableControls(m_ActPerfControls, true);
                        }
                        else
                        {
                            EnableControls(m_ProControls, false);
                            EnableControls(m_ActControls, true);
                            EnableControls(m_ActPerfControls, true);
                        }
                        // Apply stays off until KeySegmentTextChanged sees all eight activation
                        // segments filled, or until a clipboard paste fills them.
                        c_ActKeyApply.Enabled = false;
                        c_ActKey1.Focus();
                        return;
                    }
                }
                else
                {
                    // Code 1 or 2 (dongle or server) disables everything. With no license record
                    // but a positive version max, DONGLE2 is shown and everything is disabled.
                    // Otherwise product key entry is opened.
                    int ret = HandleHelpTest(m_Translator.GetResourceString("TXT_REGISTER_LICENSE_HELPTEXT_PRODUCTKEY"));

                    if (ret == 1 || ret == 2)
                    {
                        EnableControls(m_ProControls, false);
                        EnableControls(m_ActControls, false);
                        EnableControls(m_ActPerfControls, false);
                        return;
                    }
                    else if (ret == 0 && m_iVersionMax > 0)
                    {
                         edHelp.Text = m_Translator.GetResourceString("TXT_REGISTER_LICENSE_HELPTEXT_DONGLE2");
                         EnableControls(m_ProControls, false);
                         EnableControls(m_ActControls, false);
                         EnableControls(m_ActPerfControls, false);
                         c_ProdKeyApply.Enabled = false;
                         c_ProKey1.Focus();
                         return;
                    }
                    else
                    {
                        EnableControls(m_ProControls, true);
                        EnableControls(m_ActControls, false);
                        EnableControls(m_ActPerfControls, false);
                        c_ProdKeyApply.Enabled = false;
                        c_ProKey1.Focus();
                    }
                    
                }
            }
        }

        /// <summary>
        /// Sets Enabled on each listed control in array order. An empty array changes nothing.
        /// </summary>
        void EnableControls(Control[] controls, bool fEnable)
        {
            foreach( Control control in controls)
            {
                control.Enabled = fEnable;
            }
        }


        private bool HasProductKey()
        {
            return CheckKey(m_sProductKey);            
        }
        private bool HasActivationKey()
        {
            return CheckKey(m_sActivationKey);
        }

        


        /// <summary>
        /// Returns true only when every box holds exactly four characters. An empty array returns
        /// true.
        /// </summary>
        private bool CheckFields(TextBox[] textboxes)
        {
            bool fComplete = true;
            foreach (TextBox textbox in textboxes)
            {
                if (textbox.Text.Length != 4)
                {
                    fComplete = false;
                    break;
                }
            }
            return fComplete;
        }

        /// <summary>
        /// Checks only the format: exactly eight '-'-separated parts of four characters each. For
        /// example, "ABCD-EFGH" fails with two parts, and a trailing '-' gives nine parts and
        /// fails. Null or empty fails.
        /// </summary>
        private bool CheckKey(string sKey)
        {
            bool fSuccess = true;
            if (String.IsNullOrEmpty(sKey))
            {
                fSuccess = false;
            }
            else
            {
                String[] segs = sKey.Split('-');
                if (segs.Length != 8)
                {
                    fSuccess = false;
                }
                else
                {
                    foreach (string seg in segs)
                    {
                        if (seg.Length != 4)
                        {
                            fSuccess = false;
                            break;
                        }
                    }
                }
            }
            return fSuccess;
        }

        /// <summary>
        /// Segments AAAA to HHHH give "AAAA-BBBB-...-HHHH", with a dash after each of the first
        /// seven. If any box is incomplete the result is empty, and SetLicense then sends an empty
        /// key.
        /// </summary>
        private string BuildKey(TextBox[] Segments)
        {
            string sKey = string.Empty;
            if (CheckFields(Segments))
            {
                Int16 i = 0;
                foreach (TextBox seg in Segments)
                {
                    i++;
                    sKey += seg.Text + (i != 8 ? "-" : "");
                }
            }

            return sKey;
        }

        /// <summary>
        /// A valid key is split into boxes 0 to 7, so textboxes needs at least eight entries. Any
        /// invalid key clears every box, which Clear_Click uses by passing "".
        /// </summary>
        private void InsertKey(string sKey, TextBox[] textboxes)
        {
            if (CheckKey(sKey))
            {
                String[] segs = sKey.Split('-');
                for (int i = 0; i < 8; i++)
                {                    
                    // When the flag is not set, each assignment raises KeySegmentTextChanged,
                    // which moves focus and updates Apply.
                    textboxes[i].Text = segs[i];
                }
            }
            else
            {
                foreach (TextBox seg in textboxes)
                {
                    seg.Text = string.Empty;
                }
            }
        }

        #region button handling

        /// <summary>
        /// Clipboard text that fails CheckKey is ignored, and the boxes and Apply stay as they
        /// were.
        /// </summary>
        private void Clipboard_Click(object sender, EventArgs e)
        {
            String sClipboard = Clipboard.GetText();
            if (CheckKey(sClipboard))
            {
                m_fCurrentClipboard = true;
                // Both paste buttons share this handler. The sender decides which segment array
                // and which Apply button are used.
                if ((Control)sender == c_ProdKeyInsertClipboard)
                {
                    InsertKey(sClipboard, m_ProSegments);
                    c_ProdKeyApply.Enabled = true;
                }
                else
                {
                    InsertKey(sClipboard, m_ActSegments);
                    c_ActKeyApply.Enabled = true;
                }
                m_fCurrentClipboard = false;
            }
        }

        /// <summary>
        /// Both clear buttons share this handler. Passing an empty key makes InsertKey blank all
        /// eight boxes before focus returns to the first box.
        /// </summary>
        private void Clear_Click(object sender, EventArgs e)
        {
            if ((Control)sender == c_ProdKeyClear)
            {
                InsertKey("", m_ProSegments);
                m_ProSegments[0].Focus();
            }
            else
            {
                InsertKey("", m_ActSegments);
                m_ActSegments[0].Focus();
            }
        }


        /// <summary>
        /// Shared by all sixteen segment boxes. The group is chosen by the "c_ProKey" name prefix,
        /// and the position by the name's last digit.
        /// </summary>
        private void KeySegmentTextChanged(object sender, EventArgs e)
        {
            if (!m_fCurrentClipboard)
            {
                Control tb = (Control)sender;
                string sSegmentText = tb.Text;
                string sSegmentName = tb.Name;

                bool fProdKey = sSegmentName.StartsWith("c_ProKey");
                int iTabIndex = 0;
                try
                {
                    // For example, "c_ActKey3" gives index 2. A name whose last character is not a
                    // digit leaves the index at 0.
                    iTabIndex = Convert.ToInt32(sSegmentName.Substring(sSegmentName.Length - 1)) - 1;
                }
                catch { }

                // A full segment moves focus to the next box. The eighth box has no next box and
                // keeps focus.
                if (sSegmentText.Length == 4)
                {
                    if (fProdKey)
                    {
                        if (iTabIndex < m_ProSegments.Length - 1)
                        {
                            m_ProSegments[iTabIndex + 1].Focus();
                        }
                    }
                    else
                    {
                        if (iTabIndex < m_ActSegments.Length - 1)
                        {
                            m_ActSegments[iTabIndex + 1].Focus();
                        }
                    }
                }
                // field filled start next one                
                // check if all fields are filled
                if (fProdKey)
                {
                    // Checked on every change, so deleting a character turns Apply off again.
                    c_ProdKeyApply.Enabled = CheckFields(m_ProSegments);
                }
                else
                {
                    c_ActKeyApply.Enabled = CheckFields(m_ActSegments);
                }
            }
        }

        /// <summary>
        /// Re-reads the state from the pipe and redraws the dialog. A failure is shown in a message
        /// box and leaves the boxes and control states as they were.
        /// </summary>
        private void UpdateLicenseData(Int32 iKeyInsertSuccess)
        {
            try
            {
                bool fCanRegister = false;
                GetRegisterData(ref fCanRegister, ref m_sRemainingDays, ref m_sWindowsProductID, ref m_sMacAddress, 
                                ref m_sRandom, ref m_sProductKey, ref m_sActivationKey, ref m_sHardLockID, ref m_sSoftLockID, ref m_sCurrentLic);

                // These inserts raise the TextChanged handler. UpdateControls runs after them, so
                // its Enabled and Focus settings are the ones that remain.
                InsertKey(m_sProductKey, m_ProSegments);
                InsertKey(m_sActivationKey, m_ActSegments);
                UpdateControls(iKeyInsertSuccess);
            }
            catch (Exception exx)
            {
                MessageBox.Show(exx.Message);
            }
        }

        private void c_ProdKeyApply_Click(object sender, EventArgs e) 
        {
            SetKey(m_ProSegments, m_ProControls);
        }
        private void c_ActKeyApply_Click(object sender, EventArgs e)
        {
            SetKey(m_ActSegments, m_ActControls);
        }

        /// <summary>
        /// Disables Cancel and the key group while the blocking pipe call runs. DoEvents lets the
        /// disabled state repaint first. UpdateLicenseData then re-enables controls according to
        /// the new license state.
        /// </summary>
        private void SetKey(TextBox[] textboxes, Control[] controls)
        {                        
            btCancel.Enabled = false;
            bool fSuccess = false;
            String sKey = BuildKey(textboxes);
            try
            {                
                EnableControls(controls, false);
                Application.DoEvents();
                fSuccess = SetLicense(sKey);
                // The result is passed on as 1 or -1, and the dialog is refreshed from the service
                // whether the key was accepted or not.
                UpdateLicenseData(fSuccess ? 1 : -1);
            }
            catch (DpuException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            btCancel.Enabled = true;
        }

        #endregion    
        #region pipe functions
        /// <summary>
        /// Sends two pipe requests in order. GetRegisterData fills the ref outputs.
        /// GetHardlockInformation then sets m_iVersionMax and may rewrite the license type letter.
        /// A fault reply in either one throws DpuException.
        /// </summary>
        private void GetRegisterData(ref bool  fCanRegister, ref string sRemainingDays, ref string sWindowsProductID, ref string sMacAddress,
                                     ref string sRandom, ref string sProductKey, ref string sActivationKey, ref string sHardLockID, 
                                     ref string sSoftLockID, ref string sCurrentLic)
        {
            string sChangedLic = string.Empty;
            try
            {
                DpuRPCXmlRequest request = new DpuRPCXmlRequest();
                request.AddParamValue("GetRegisterData", "g.user", Environment.UserName);
                request.AddParamValue("GetRegisterData", "g.station", Environment.MachineName);
                request.AddParamValue("GetRegisterData", "g.processid", Process.GetCurrentProcess().Id);
                DpuRPCXmlReply reply = DpuPipeConnection.Post(request);

                ErrorCode nError = ErrorCode.DPUIF_ERROR_NONE;
                string sReason = string.Empty;
                if (reply.GetFault("GetRegisterData", ref nError, ref sReason))
                {
                    throw new DpuException("DpuRegister", "GetRegisterData", sReason, nError);
                }
                // The license record is reset before the reply is read, so a failed read cannot
                // leave an older record in place.
                sCurrentLic = string.Empty;

                fCanRegister =          reply.GetParamValueBool("GetRegisterData", "r.CanRegister");
                sRemainingDays =        reply.GetParamValue("GetRegisterData", "r.RemainingDays");
                sWindowsProductID =     reply.GetParamValue("GetRegisterData", "r.WindowsID");
                sMacAddress =           reply.GetParamValue("GetRegisterData", "r.MacAddress");
                sRandom =               reply.GetParamValue("GetRegisterData", "r.Random");
                sProductKey =           reply.GetParamValue("GetRegisterData", "r.ProductKey");
                sActivationKey =        reply.GetParamValue("GetRegisterData", "r.ActivationKey");                
                sHardLockID =           reply.GetParamValue("GetRegisterData", "r.HardLockID");
                sSoftLockID =           reply.GetParamValue("GetRegisterData", "r.SoftLockID");
                sCurrentLic =           reply.GetParamValue("GetRegisterData", "r.currentlic");
                sChangedLic =           reply.GetParamValue("GetRegisterData", "r.changedlic");

                // Falls back to the changed license record only when the current one is empty.
                if (string.IsNullOrEmpty(sCurrentLic) && !string.IsNullOrEmpty(sChangedLic))
                {
                    sCurrentLic = sChangedLic;                
                }

                DpuRPCXmlRequest hlrequest = new DpuRPCXmlRequest();
                hlrequest.AddParamValue("GetHardlockInformation", "g.station", Environment.MachineName);
                hlrequest.AddParamValue("GetHardlockInformation", "g.user", Environment.UserName);
                hlrequest.AddParamValue("GetHardlockInformation", "g.processid", Process.GetCurrentProcess().Id);
                DpuRPCXmlReply hlreply = DpuPipeConnection.Post(hlrequest);

                nError = ErrorCode.DPUIF_ERROR_NONE;
                sReason = string.Empty;
                if (hlreply.GetFault("GetHardlockInformation", ref nError, ref sReason))
                {
                    throw new DpuException("DpuRegister", "GetHardlockInformation", sReason, nError);
                }

                int iLicType = hlreply.GetParamValueInt32("GetHardlockInformation", "g.lictype");
                int iPosition = hlreply.GetParamValueInt32("GetHardlockInformation", "g.hardlockposition");
                m_iVersionMax = hlreply.GetParamValueInt32("GetHardlockInformation", "g.versionmax");
                // For license type 55 or higher with a record present, the type letter is
                // replaced. It becomes A if an activation key exists, or P if only a product key
                // exists. For example, "D¶x¶y" with a product key becomes "P¶x¶y", and the hard
                // lock ID is blanked.
                if ( iLicType >= 55 && sCurrentLic != "")
                {
                    string sNewLic = "";
                    sHardLockID = "";
                    
                    if (sActivationKey != "")
                    {
                        sNewLic = "A" + sCurrentLic.Substring(1);                        
                    }
                    else if (sProductKey != "")
                    {
                        sNewLic = "P" + sCurrentLic.Substring(1);                        
                        sHardLockID = "";
                    }
                    if (sNewLic != "")
                    {
                        sCurrentLic = sNewLic;
                    }
                }
            }
            catch (NamedPipeIOException ex)
            {
                throw ex;
            }
            catch (DpuException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends the key and reads a list of results. Each result is "code¶type" or "code|type".
        /// Each known code overwrites fSuccess, so the last recognized result decides the return
        /// value. Unparsed or unlisted codes leave fSuccess unchanged.
        /// </summary>
        private bool SetLicense(string sKey) // returns true if a key was set
        {
            bool fSuccess = false;             
            try
            {
                try
                {
                    DpuRPCXmlRequest request = new DpuRPCXmlRequest();
                    request.AddParamValue("SetLicense", "g.user", Environment.UserName);
                    request.AddParamValue("SetLicense", "g.station", Environment.MachineName);
                    request.AddParamValue("SetLicense", "g.keys", sKey);                     
                        
                    DpuRPCXmlReply reply = DpuPipeConnection.Post(request);

                    ErrorCode nError = ErrorCode.DPUIF_ERROR_NONE;
                    string sReason = string.Empty;
                    if (reply.GetFault("SetLicense", ref nError, ref sReason))
                    {
                        throw new DpuException("DpuRegister", "SetLicense()", sReason, nError);
                    }
                    string[] results = reply.GetParamValues("SetLicense", "g.result");
                    
                    StringArray warnings = new StringArray();
                    foreach (string sResult in results)
                    {
                        // A result with no separator makes code_and_type[1] throw. The general
                        // catch below turns that into an error DpuException, and the outer catch
                        // shows it.
                        string[] code_and_type = sResult.Split('¶', '|');
                        string sCode = code_and_type[0];
                        ErrorCode nCode = ErrorCode.DPUIF_ERROR_UNKNOWN;
                        try
                        {
                            // A code that is not numeric stays DPUIF_ERROR_UNKNOWN, matches no
                            // case, and is shown as the raw text.
                            nCode = (ErrorCode)Convert.ToInt32(sCode);
                        }
                        catch { }
                        switch (nCode)
                        {
                            case ErrorCode.DPUIF_ERROR_NONE:
                                sCode = m_Translator.GetResourceString("TXT_ERR_SUCCESS");
                                fSuccess = true;
                                break;
                            case ErrorCode.DPUIF_ERROR_WRONG_HARDWARELOCK:
                            case ErrorCode.DPUIF_WARNING_WRONG_HARDWARELOCK:
                                sCode = m_Translator.GetResourceString("TXT_ERR_WRONG_HARDLOCK");
                                fSuccess = false;
                                break;
                            case ErrorCode.DPUIF_WARNING_TYPE_MISMATCH:
                                sCode = m_Translator.GetResourceString("TXT_WRN_TYPE_MISMATCH");
                                fSuccess = false;
                                break;
                            case ErrorCode.DPUIF_ERROR_BAD_KEY:
                                sCode = m_Translator.GetResourceString("TXT_ERROR_BAD_KEY");
                                fSuccess = false;
                                break;
                            case ErrorCode.DPUIF_WARNING_BAD_KEY:
                                sCode = m_Translator.GetResourceString("TXT_WRN_BAD_KEY");
                                fSuccess = false;
                                break;
                            case ErrorCode.DPUIF_ERROR_WRONG_KEY:
                                sCode = m_Translator.GetResourceString("TXT_ERR_WORNG_KEY");
                                fSuccess = false;
                                break;
                            case ErrorCode.DPUIF_ERROR_TYPE_MISMATCH:
                                sCode = m_Translator.GetResourceString("TXT_ERR_TYPE_MISMATCH");
                                fSuccess = false;
                                break;
                            case ErrorCode.DPUIF_ERROR_KEY_ALREADY_EXISTS:
                                sCode = m_Translator.GetResourceString("TXT_ERR_KEY_ALREADY_EXISTS");
                                fSuccess = false;
                                break;
                            case ErrorCode.DPUIF_ERROR_KEYTYPE_ALREADY_EXISTS:
                                sCode = m_Translator.GetResourceString("TXT_ERR_KEYTYPE_ALREADY_EXISTS");
                                fSuccess = false;
                                break;
                            case ErrorCode.DPUIF_ERROR_VERSION_MISMATCH:
                                sCode = m_Translator.GetResourceString("TXT_ERR_VERSION_MISMATCH");
                                fSuccess = false;
                                break;
                            case ErrorCode.DPUIF_ERROR_PRODKEY_ACTKEY_MISMATCH:
                                sCode = m_Translator.GetResourceString("TXT_ERR_PRODKEY_ACTKEY_MISMATCH");
                                fSuccess = false;
                                break;
                        }

                        // Each message is the type part followed by the translated text, or by the
                        // raw code when no case matched.
                        warnings.Add(string.Format("{0} {1}", code_and_type[1], sCode));
                    }
                        
                    if (warnings.Count > 0)
                    {
                        // Only the first result message is shown, even when the service returns
                        // several.
                        MessageBox.Show(warnings[0].ToString());  
                    }
                }
                catch (NamedPipeIOException)
                {
                    // Any named pipe I/O failure is reported as DPUIF_ERROR_NO_PIPE, so the user
                    // sees "no pipe" and not the raw I/O text.
                    throw new DpuException("DpuRegister", "SetLicense()", "no pipe", ErrorCode.DPUIF_ERROR_NO_PIPE);
                }
                catch (DpuException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw new DpuException("DpuRegister", "SetLicense()", ex.Message, ErrorCode.DPUIF_ERROR_ERROR);
                }

            }
            catch (DpuException ex)
            {
                // The outer catches show every failure here and return false, so SetKey still
                // refreshes the dialog.
                MessageBox.Show(ex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return fSuccess;
        }

        #endregion

        private void btActGetActivation_Click(object sender, EventArgs e)
        {
            // Passes the values stored by the last GetRegisterData call, so the second dialog
            // shows the identifiers the service reported.
            FormDpuRegister dlg = new FormDpuRegister(m_sRemainingDays, m_sWindowsProductID, m_sMacAddress, m_sRandom, m_sProductKey, 
                                                      m_sUsername, m_sStationName, 0);
            dlg.ShowDialog();
        }
    }
}
