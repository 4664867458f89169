/*
 * A WinForms user control that profile views build on, adding two helpers to LanlerelNodeControl:
 * one rebuilds an XML node's content from a Base64 and compressed payload, the other turns date
 * strings into cached display text. The two constructors that take a module context also set
 * WndHdl to this instance after designer layout. Cached dates are keyed by time mode, so local and
 * universal results never mix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using RentaRo.CodingBase64;
using RentaRo.LocalStorage;
using RentaRo.XmlBlob.ZetaCompressionLibrary;

namespace DalveRen 
{
    public class ProfilesBase : LanlerelNodeControl
    {
        protected const string STATUS_CHAINNED = "1";
        protected const string STATUS_UNCHAINNED = "0";
        protected const char CH_STATUS_ASSIGNED = '0';
        protected const char CH_STATUS_NOT_ASSIGNED = '1';

        protected bool m_fTableModified = false;
        /// <summary>
        /// Formatted date cache, keyed by the input string plus "UT" when UseLocalTime is off.
        /// </summary>
        protected Dictionary<string, string> m_DT = new Dictionary<string, string>();
        protected Dictionary<string, string> m_UIString = new Dictionary<string, string>();

        private IContainer components = null;

        public ProfilesBase(FormMain formMain)
            : base(formMain)
        {
            InitializeComponent();
        }

        public ProfilesBase(FormMain formMain, NodeDescriptor nd, ProgramStyle style, ClientState state, string sModule)
            : base(formMain, nd, style, state, sModule)
        {
            InitializeComponent();
            WndHdl = this;
        }

        public ProfilesBase(FormMain formMain, TreeNode tn, ProgramStyle style, ClientState state, string sModule)
            : base(formMain, tn, style, state, sModule)
        {
            InitializeComponent();
            WndHdl = this;
        }
            
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Requires at least one child and reads only the first child's text. It Base64-decodes
        /// that text and decompresses it, first as a string and then as Unicode bytes, and replaces
        /// the node's children with the resulting markup.
        /// </summary>
        protected void UnPackNode(XmlNode node)
        {
            XmlNode nd;
            int nLen;
            char[] pch;
            byte[] pby;

            nd = node.ChildNodes[0];
            nLen = nd.InnerText.Length;
            pch = new char[nLen];
            nd.InnerText.CopyTo(0, pch, 0, nLen);
            Base64Decoder b64d = new Base64Decoder(pch);
            pby = b64d.GetDecoded();

            // uncompress bytes
            try
            {
                string sXml = CompressionHelper.DecompressString(pby);

                // An XML declaration is cut off so the fragment can go into InnerXml; for "<?xml
                // version="1.0"?><a/>" the search for "?>" starts past "<?xml" and keeps "<a/>".
                int ich = sXml.IndexOf("<?xml");
                if (ich != -1)
                {
                    ich = sXml.IndexOf("?>", ich + 5);
                    if (ich != -1)
                    {
                        sXml = sXml.Substring(ich + 2);
                    }
                }
                node.InnerXml = sXml;
            }
            catch
            {
                // Second attempt: decompress to raw bytes and read them as UTF-16 text, then strip
                // the declaration the same way.
                try
                {
                    string sXml = Encoding.Unicode.GetString(CompressionHelper.DecompressBytes(pby));

                    int ich = sXml.IndexOf("<?xml");
                    if (ich != -1)
                    {
                        ich = sXml.IndexOf("?>", ich + 5);
                        if (ich != -1)
                        {
                            sXml = sXml.Substring(ich + 2);
                        }
                    }
                    node.InnerXml = sXml;
                }
                catch
                {
                    // If both attempts fail, the method returns without reporting the error.
                    return;
                }
            }
        }

        /// <summary>
        /// Tries the string as date text, then as a tick count for new DateTime. Successes are
        /// formatted by FormatDateTime and cached.
        /// </summary>
        protected string ConvertDateTimeCache(string sDT)
        {
            string sResult = sDT;
            string sKey = sDT + (UseLocalTime ? "" : "UT");

            if (m_DT.ContainsKey(sKey))
            {
                sResult = m_DT[sKey];
            }
            else
            {
                try
                {
                    DateTime dt = Convert.ToDateTime(sDT);

                    sResult = FormatDateTime(UseLocalTime, dt);

                    m_DT[sKey] = sResult;
                }
                catch
                {
                    try
                    {
                        DateTime dt = new DateTime(Convert.ToInt64(sDT));

                        sResult = FormatDateTime(UseLocalTime, dt);

                        m_DT[sKey] = sResult;
                    }
                    catch
                    {
                        // Unparseable input is returned with " (UT)" appended and is not cached,
                        // so it is parsed again on every call.
                        sResult = sResult + " (UT)";
                    }
                }
            }

            return sResult;
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ProfilesBase";
            this.Size = new System.Drawing.Size(804, 604);
            this.ResumeLayout(false);

        }

        #endregion
        
    }
}
