/*
 * Builds the text of a tooltip for one license slot. Format reads the slot's type, expiry date,
 * counters, version range and forced-scanner string, and turns each one present into a
 * "label:\tvalue" line. Labels come from the caller's text table. GetGuiSlotSubType supplies a
 * suffix that is appended to the license type. The finished list of lines is handed to the
 * inherited Format(lines) overload, which produces the returned string.
 */
using System.Drawing;
using System.Collections;

namespace DalveRen.Licences
{
    /// <summary>
    /// Extends the shared tooltip formatter with license-specific line building, then reuses its
    /// line-list formatting.
    /// </summary>
    internal class LicenseToolTioFormatter : RentaRo.HelpClasses.ToolTipFormatter
    {
        public LicenseToolTioFormatter() : base()
        {
        }

        /// <summary>
        /// Maps the slot's base type and subtype to a short suffix that starts with a space, so it
        /// can be appended directly after the license type text. NCLAMP subtypes map to
        /// NC1/NC2/NC3/NCP, and EGL/NCSIL subtypes map to GLnn codes. Any other type or subtype
        /// returns an empty string. For example, an EGL slot with gbGalvano64 gives " GL64".
        /// </summary>
        public static string GetGuiSlotSubType(RentaRo.License.LicenseSlot slot)
        {
            string module = string.Empty;

            switch (slot.Type)
            {
                case RentaRo.License.LicenseSlot._LicBaseType.lbtNCLAMP:

                    switch(slot.SubType)
                    {
                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano16:
                            module = " NC1";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano32:
                            module = " NC2";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano64:
                            module = " NC3";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvanoHyscan:
                            module = " NCP";
                            break;
                    }
                    
                    break;

                case RentaRo.License.LicenseSlot._LicBaseType.lbtEGL:
                case RentaRo.License.LicenseSlot._LicBaseType.lbtNCSIL:

                    switch (slot.SubType)
                    {
                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano16:
                            module = " GL16";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano32:
                            module = " GL32";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano64:
                            module = " GL64";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano128:
                            module = " GL128";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano256:
                            module = " GL256";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano10:
                            module = " GL10";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano12:
                            module = " GL12";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano20:
                            module = " GL20";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano25:
                            module = " GL25";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano40:
                            module = " GL40";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano50:
                            module = " GL50";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano60:
                            module = " GL60";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano70:
                            module = " GL70";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano75:
                            module = " GL75";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano80:
                            module = " GL80";
                            break;


                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano100:
                            module = " GL100";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano120:
                            module = " GL120";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano130:
                            module = " GL130";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano140:
                            module = " GL140";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano150:
                            module = " GL150";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano160:
                            module = " GL160";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano180:
                            module = " GL180";
                            break;

                        case RentaRo.License.LicenseSlot._LicGLSubType.gbGalvano200:
                            module = " GL200";
                            break;
                    }

                    break;
            }

            return module;
        }

        /// <summary>
        /// Only EGL and NCSIL slots get the subtype suffix from GetGuiSlotSubType. SWEEP slots get
        /// a fixed suffix, and GLSeated slots get the day and scan counters. Every other type adds
        /// only the common lines.
        /// </summary>
        public string Format(Graphics gr, Font font, bool fLocalTime, Hashtable texttable, RentaRo.License.LicenseSlot slot)
        {
            string guiType = string.Empty;
            string expires = string.Empty;
            string scansleft = string.Empty;
            string daysleft = string.Empty;

            // These inherited fields are overwritten on every call, so they hold the graphics and
            // font of the most recent caller.
            m_gr = gr;
            m_font = font;

            switch (slot.Type)
            {
                case RentaRo.License.LicenseSlot._LicBaseType.lbtEGL:
                case RentaRo.License.LicenseSlot._LicBaseType.lbtNCSIL:

                    guiType = GetGuiSlotSubType(slot);

                    break;

                // Only this case fills the counters. For all other types they stay empty and their
                // tooltip lines are skipped below.
                case RentaRo.License.LicenseSlot._LicBaseType.lbtGLSeated:

                    daysleft = slot.DaysLeft.ToString();
                    scansleft = slot.ScansLeft.ToString();

                    break;

                case RentaRo.License.LicenseSlot._LicBaseType.lbtSWEEP:

                    guiType = " GLScanner";

                    break;
            }
           
            // A slot whose expiring year is 9999 leaves expires empty, so no expiry line is
            // written for it.
            if (slot.ExpiringDate.Year != 9999)
            {
                if (fLocalTime)
                {
                    // Converts the stored date to local time before printing only the date part,
                    // so a time near midnight can move the shown day.
                    expires = string.Format("{0:yyyy-MM-dd}", slot.ExpiringDate.ToLocalTime());
                }
                else
                {
                    // Prints the stored date unchanged and marks it with "(UT)" so the reader
                    // knows it was not converted.
                    expires = string.Format("{0:yyyy-MM-dd} (UT)", slot.ExpiringDate);
                }
            }

            // Lines are added in a fixed order: module, license type, dongle number, then the
            // optional expiry, scans, days, version and scanner lines.
            RentaRo.HelpClasses.StringArray lines = new RentaRo.HelpClasses.StringArray();

            // Any exception while building the lines is swallowed. The lines collected up to that
            // point are still formatted and returned, so a failing slot gives a shortened tooltip
            // rather than an error.
            try
            {
                // Module
                if (slot.Module == "-")
                {
                    // A module value of "-" is shown as the universal-key text from the table
                    // instead. A key missing from the Hashtable yields null, which string.Format
                    // prints as empty.
                    lines.Add(string.Format("{0}:\t{1}", texttable["TXT_LIC_TOOLTIP_MODULE"], texttable["TXT_LIC_TOOLTIP_UNIVERSALKEY"]));
                }
                else
                {
                    lines.Add(string.Format("{0}:\t{1}", texttable["TXT_LIC_TOOLTIP_MODULE"], slot.Module));
                }

                // LicenseType
                lines.Add(string.Format("{0}:\t{1}{2}", texttable["TXT_LIC_TOOLTIP_LICENSETYPE"], slot.LicTypeString, guiType));

                // DongleNumber
                lines.Add(string.Format("{0}:\t{1:0000}", texttable["TXT_LIC_TOOLTIP_DONGLENUMBER"], slot.DongleNumber_));

                // ExpiringDate
                if (!string.IsNullOrEmpty(expires))
                {
                    lines.Add(string.Format("{0}:\t{1}", texttable["TXT_LIC_TOOLTIP_EXPIRINGDATE"], expires));
                }

                // ScansLeft
                if (!string.IsNullOrEmpty(scansleft))
                {
                    lines.Add(string.Format("{0}:\t{1}", texttable["TXT_LIC_TOOLTIP_REMAINING_SCANS"], scansleft));
                }
                // DaysLeft
                if (!string.IsNullOrEmpty(scansleft))
                {
                    lines.Add(string.Format("{0}:\t{1}", texttable["TXT_LIC_TOOLTIP_REMAINING_DAYS"], daysleft));
                }

                // Version Range
                if (slot.VersionRange != "-")
                {
                    // The stored version numbers are hundredths. For example, VersionMin_ 250 and
                    // VersionMax_ 310 print as 2.50-3.10 under a culture that uses a dot.
                    string ver = string.Format("{0}:\t{1:0.00}-{2:0.00}", texttable["TXT_LIC_TOOLTIP_VERSIONRANGE"], slot.VersionMin_/100.0, slot.VersionMax_/100.0);

                    // Convert to use . as data separator or fool proof users.
                    ver = ver.Replace(',', '.');

                    lines.Add(ver);
                }

                // Show Forced scanner
                if (!string.IsNullOrEmpty(slot.ForcedScanner))
                {
                    // The forced-scanner string is read as '|'-separated pairs, and only the
                    // second element of each pair is shown.
                    string[] scanners = slot.ForcedScanner.Split(new char[] { '|' });

                    // The loop steps by two and stops before a final unpaired element. For
                    // example, "a|X|b|Y" gives "#1: X" and "#2: Y", while "a|X|b" gives only "#1:
                    // X".
                    for (int i = 0; i < scanners.Length - 1; i += 2)
                    {
                        // i / 2 + 1 turns the pair index into a 1-based scanner number: i = 0
                        // gives 1 and i = 2 gives 2.
                        lines.Add(string.Format("{0}#{1}:\t{2}", texttable["TXT_LIC_TOOLTIP_SCANNER"], i / 2 + 1, scanners[i + 1]));
                    }
                }
            }
            catch
            {
            }
            
            // Delegates the layout of the collected lines to the base class overload that takes
            // the line list.
            return base.Format(lines);
        }
    }
}
