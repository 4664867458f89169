/*
 * A read-only two-column table listing the properties of one LicenseSlot, one name/value row per
 * property. The table is filled in the Load handler. Each row goes through AddRow, whose flag is
 * either true, so the row always appears, or m_fVerbose, so the row only appears in verbose mode.
 * After filling, the form and table are translated and the saved column layout is restored. On
 * closing, the table layout and the window position are stored under the module key.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RentaRo;
using RentaRo.GUI;
using RentaRo.GUI.LanlerelFormular;
using RentaRo.GUI.XPTable.Models;
using RentaRo.License;

namespace DalveRen
{
    public partial class LicensePropertyDlg : LanlerelForm
    {
        /// <summary>
        /// The slot whose values are shown. It is only read, never changed here.
        /// </summary>
        private LicenseSlot m_Slot;
        /// <summary>
        /// When false, every row added with m_fVerbose as its flag is left out.
        /// </summary>
        private bool m_fVerbose;
        string m_sModule = string.Empty;

        public LicensePropertyDlg(
            bool fVerbose,
            string sModule, LicenseSlot slot)
        {
            m_sModule = sModule;
            m_Slot = slot;
            m_fVerbose = fVerbose;

            this.InitializeComponent();
            this.InitializeBaseComponent(Assembly.GetCallingAssembly());

            this.RestoreWindowPos(m_sModule, RESTORETYPE.POSANDSIZE);
        }

        private void LicenseProperty_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The table layout is stored before the window position, under the same module key.
            this.StoreXPTable(m_sModule, this.table);

            this.StoreWindowPos(m_sModule);
        }

        /// <summary>
        /// Builds a row of two text cells only when fAdd is true. Otherwise nothing is added, so
        /// hidden properties leave no empty row.
        /// </summary>
        private void AddRow(bool fAdd, string sName, string sValue)
        {
            if(fAdd)
            {
                Row row = new Row();
                row.Cells.Add(new Cell(sName));
                row.Cells.Add(new Cell(sValue));
                table.TableModel.Rows.Add(row);
            }
        }

        private void LicensePropertyDlg_Load(object sender, EventArgs e)
        {
            // The update bracket groups all the following changes so the table redraws once, at
            // EndUpdate.
            table.BeginUpdate();
            table.BackColor = SystemColors.Control;
            table.SortedColumnBackColor = SystemColors.Control;
            table.NoItemsText = "";
            table.GridLines = GridLines.None;
            table.GridColor = SystemColors.ControlText;
            table.FullRowSelect = true;
            table.HeaderStyle = ColumnHeaderStyle.Nonclickable;

            // Replaces the designer's column model with two 110-pixel text columns, whose headers
            // are translated later.
            table.ColumnModel =
                new ColumnModel(new Column[] {
                    new TextColumn("TXT_PROPERTY_NAME", 110),
                    new TextColumn("TXT_PROPERTY", 110)
                });

            CellStyle cs = new CellStyle();
            cs.BackColor = table.BackColor;
            cs.ForeColor = table.ForeColor;

            this.AddRow(true, "Lizenztyp", m_Slot.LicTypeString);
            this.AddRow(true, "Lizenznummer", m_Slot.LicTypeID);
            this.AddRow(true, "Donglenummer", m_Slot.DongleNumber);
            this.AddRow(true, "Schlüssel", m_Slot.Key);
            this.AddRow(m_fVerbose, "Guid", m_Slot.KeyGuidString);
            this.AddRow(true, "Hersteller", m_Slot.Manufacturer);
            // A slot in use but with no module gets a verbose-only row under a different label.
            // Every other slot gets a plain "Modul" row that is always shown.
            if (m_Slot.ModuleEmpty && m_Slot.IsInUse)
            {
                this.AddRow(m_fVerbose, "zur Zeit verwendet als Modul", m_Slot.Module);
            }
            else
            {
                this.AddRow(true, "Modul", m_Slot.Module);
            }

            this.AddRow(true, "Anzahl Lizenzen", m_Slot.LicCount.ToString());
            this.AddRow(true, "Ablaufdatum", m_Slot.ExpiringDate.ToString());
            this.AddRow(m_fVerbose, "Quelle", m_Slot.Source.ToString());
            this.AddRow(m_fVerbose, "Typ", m_Slot.Type.ToString());
            this.AddRow(m_fVerbose, "PluginDongletTyp", m_Slot.PlugInDongleType.ToString());
            this.AddRow(true, "Untertyp", m_Slot.SubType.ToString());
            this.AddRow(m_fVerbose, "Belegt von", m_Slot.UsedBy);
            this.AddRow(m_fVerbose, "Belegt von Abteilung", m_Slot.UsedByDivision);
            this.AddRow(m_fVerbose, "Belegt von Station(Session)", m_Slot.UsedBySession);
            this.AddRow(m_fVerbose, "Belegt von Benutzer", m_Slot.UsedByUser);
            this.AddRow(m_fVerbose, "Belegt seit", m_Slot.ClaimDate.ToString());
            this.AddRow(m_fVerbose, "Rückmeldung um", m_Slot.FeedBackDate.ToString());
            this.AddRow(true, "Userbytes", m_Slot.UserInfo);
            this.AddRow(true, "Versionsuntergrenze", m_Slot.VersionMin);
            this.AddRow(true, "Versionsobergrenze", m_Slot.VersionMax);
            // Formats the bits in base 2, so a value of 5 shows as "101".
            this.AddRow(m_fVerbose, "Bits", Convert.ToString(m_Slot.UserBits, 2));
            this.AddRow(m_fVerbose, "BMP CRC32", m_Slot.BitmapCRC32.ToString());
            this.AddRow(m_fVerbose, "BM Pfad", m_Slot.BitmapPath);
            this.AddRow(m_fVerbose, "Fehlerwert", m_Slot.Error.ToString());
            this.AddRow(m_fVerbose, "Fehler", m_Slot.ErrorText);
            if (m_Slot.HasBuddies)
            {
                // Only the first buddy's license type is shown, even when there are several.
                this.AddRow(m_fVerbose, "Buddy", m_Slot.Buddies[0].LicTypeString);
            }
            else
            {
                this.AddRow(m_fVerbose, "Buddy", "-");
            }
            this.AddRow(m_fVerbose, "Maximale Tage", m_Slot.DaysMax.ToString());
            this.AddRow(m_fVerbose, "Verbleibende Tage", m_Slot.DaysLeft.ToString());
            this.AddRow(m_fVerbose, "Maximale Scans", m_Slot.ScansMax.ToString());
            this.AddRow(m_fVerbose, "Verbleibende Scans", m_Slot.ScansLeft.ToString());
            this.AddRow(m_fVerbose, "Enabled", m_Slot.Enabled.ToString());
            this.AddRow(m_fVerbose, "Fehler", m_Slot.Error.ToString());
            this.AddRow(m_fVerbose, "Fehlertext", m_Slot.ErrorText);
            this.AddRow(m_fVerbose, "Dongletext", m_Slot.DongleText);
            this.AddRow(m_fVerbose, "Scanner", m_Slot.ForcedScanner);
            // A true flag selects the first of the two texts, and false selects the second.
            this.AddRow(m_fVerbose, "InitFlag", m_Slot.DongleInitflag ? "nicht im Gebrauch":"im Gebrauch" );
            this.AddRow(m_fVerbose, "TypeByUserBits", (m_Slot.TypeByUserBits == LicenseSlot._TypeBy.TYPE_BY_USERBITS ? "1" : "0") );
            this.AddRow(m_fVerbose, "basesequence", m_Slot.BaseSequenceGUI);
            this.AddRow(m_fVerbose, "buddysequence", m_Slot.BuddySequenceGUI);
            this.AddRow(m_fVerbose, "explicittype", m_Slot.ExplicitType.ToString());
            this.AddRow(true, "cloneable", (m_Slot.Cloneable == LicenseSlot._Cloneable.CLONEABLE ? "1" : "0"));
            this.AddRow(m_fVerbose, "ProcessID", m_Slot.ProcessID.ToString());
            this.AddRow(m_fVerbose, "Ablauf-Zeitstempel", m_Slot.ExpiringDate.ToString());
            table.EndUpdate();

            // Translation runs after all rows exist, so it covers the column headers set above.
            this.m_Translator.TranslateControl(this);
            this.m_Translator.TranslateControl(table);
            // Restoring runs last, after the column model was replaced, so it acts on the columns
            // actually shown.
            this.RestoreXPTable(m_sModule, table);
        }
    }
}
