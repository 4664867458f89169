/*
 * Tests the licence tooltip text and two WinForms dialogs without user input. Lines maps each
 * tooltip text id to its lowercase name, formats a slot, splits the result into lines and
 * collapses runs of spaces, so column padding does not affect the comparison. The group dialog is
 * closed by clicking its accept button as soon as it is shown. The storage test writes a store
 * file into a temp folder and serves it with a LocalRequestManager on a unique pipe, which the
 * MaintainStorage subclass reads when its OnLoad runs.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DalveRen.Licences;
using DpuLocalServer;
using RentaRo.DpuPipe;
using RentaRo.License;
using Xunit;

namespace DalveRen.Tests
{
	public class DialogTests
	{
		private static string[] Lines(LicenseSlot slot)
		{
			Hashtable texts = new Hashtable();
			foreach (string s in new[] { "MODULE", "UNIVERSALKEY", "LICENSETYPE", "DONGLENUMBER", "EXPIRINGDATE", "REMAINING_SCANS", "REMAINING_DAYS", "VERSIONRANGE", "SCANNER" })
				texts["TXT_LIC_TOOLTIP_" + s] = s.ToLower();
			string sText = new LicenseToolTioFormatter().Format(null, null, false, texts, slot);
			// "a:   b" becomes "a: b", so the expected lines need no padding.
			return sText.Split(new[] { Environment.NewLine }, StringSplitOptions.None).Select(l => Regex.Replace(l, " +", " ")).ToArray();
		}

		// Seated: scans and days, no size suffix; a universal key; scanners from the pairs; EGL: the size suffix, no expiry for year 9999.
		[Fact]
		public void LicenceTooltipShowsTheSlotsRows()
		{
			// Worked values: dongle 42 prints as "0042", versions 150 and 203 print as 1.50 and
			// 2.03. The "|" pieces a,X100,b,Y200,c yield X100 and Y200, and the trailing c has no
			// partner.
			LicenseSlot seated = new LicenseSlot { Type = LicenseSlot._LicBaseType.lbtGLSeated, Module = "-", LicTypeString = "GLS", DongleNumber_ = 42,
				ExpiringDate = new DateTime(2030, 5, 6), DaysLeft = 12, ScansLeft = 640, VersionMin_ = 150, VersionMax_ = 203, ForcedScanner = "a|X100|b|Y200|c" };
			Assert.Equal(new[] { "module: universalkey", "licensetype: GLS", "donglenumber: 0042", "expiringdate: 2030-05-06 (UT)", "remaining_scans: 640",
				"remaining_days: 12", "versionrange: 1.50-2.03", "scanner#1: X100", "scanner#2: Y200" }, Lines(seated));
			// VersionMin_ set to UInt32.MaxValue gives no version row, and the Galvano64 subtype
			// adds " GL64" to the type.
			LicenseSlot egl = new LicenseSlot { Type = LicenseSlot._LicBaseType.lbtEGL, SubType = LicenseSlot._LicGLSubType.gbGalvano64, Module = "DEM",
				LicTypeString = "EGL", ExpiringDate = new DateTime(9999, 12, 31), VersionMin_ = UInt32.MaxValue };
			Assert.Equal(new[] { "module: DEM", "licensetype: EGL GL64", "donglenumber: 0000" }, Lines(egl));
		}

		// The caller reads the chosen entries after ShowDialog, each record joined again with its hidden part.
		[Fact]
		public void GroupAssignHandsBackTheSelectionAfterClosing()
		{
			Display.Ensure();
			// Two entries are offered, and "Room 1¶X7" starts selected.
			using (GroupAssignDlg dlg = new GroupAssignDlg("Groups", "DEM", "GroupAssign", new string[0], new[] { "Room 1¶X7", "Lab¶Y2" }, new[] { "Room 1¶X7" },
				"Assign", false, false, false, false))
			{
				// Shown fires once the modal dialog is visible. Clicking accept there ends
				// ShowDialog with OK.
				dlg.Shown += delegate { ((IButtonControl)dlg.AcceptButton).PerformClick(); };
				Assert.Equal(DialogResult.OK, dlg.ShowDialog());
				// The selection keeps its ¶X7 part.
				Assert.Equal(new[] { "Room 1¶X7" }, dlg.SelectList);
			}
		}

		class Storage : MaintainStorage
		{
			public Storage() : base("DalveRen", "Scan", "7", "cfg")
			{
				// The form is never shown, so OnLoad is called here to load the lists in the
				// constructor.
				OnLoad(EventArgs.Empty);
			}

			public ComboBox Combo(string sName)
			{
				// The search includes nested controls, and [0] throws if no control has that name.
				return (ComboBox)Controls.Find(sName, true)[0];
			}
		}

		// The section box lists the nested paths of the chosen subprofile, the key box the keys of the chosen path.
		[Fact]
		public void StorageSectionAndKeyFollowTheSelection()
		{
			Display.Ensure();
			string sFolder = Path.Combine(Path.GetTempPath(), "DialogTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(sFolder);
			// A user-scope sub-profile for the current user holds sections Main (with nested Sub)
			// and Out. A global one holds Defaults.
			File.WriteAllText(Path.Combine(sFolder, "DpuLocalServer.xml"), "<store><settings /><storage>"
				+ "<subprofile name=\"Scan\" version=\"7\" type=\"cfg\" location=\"user\" user=\"" + Environment.UserName + "\"><section name=\"Main\"><key name=\"dpi\">300</key>"
				+ "<section name=\"Sub\"><key name=\"its\">yes</key><key name=\"say\">hi</key></section></section><section name=\"Out\"><key name=\"path\">/tmp</key></section></subprofile>"
				+ "<subprofile name=\"Scan\" version=\"7\" type=\"cfg\" location=\"global\" user=\"\"><section name=\"Defaults\"><key name=\"color\">gray</key></section></subprofile></storage></store>");
			string sPipe = DpuPipeConnection.PipeName;
			// PipeName is static, so it gets a unique name here and is restored in finally.
			DpuPipeConnection.PipeName = "DialogTests" + Guid.NewGuid().ToString("N");
			LocalRequestManager manager = new LocalRequestManager(null, false, new LocalStore(sFolder));
			manager.Start(DpuPipeConnection.PipeName);
			try
			{
				using (Storage dlg = new Storage())
				{
					// A nested section is listed as "Main/Sub". The first section is selected, so
					// its key dpi and value 300 are shown.
					Assert.Equal(new object[] { "Main", "Main/Sub", "Out" }, dlg.Combo("cbbSection").Items.Cast<object>());
					Assert.Equal(new object[] { "dpi" }, dlg.Combo("cbbKey").Items.Cast<object>());
					Assert.Equal("300", dlg.Controls.Find("edValue", true)[0].Text);
					// Selecting Main/Sub reloads the keys and shows the value of the first one,
					// "yes".
					dlg.Combo("cbbSection").SelectedIndex = 1;
					Assert.Equal(new object[] { "its", "say" }, dlg.Combo("cbbKey").Items.Cast<object>());
					Assert.Equal("yes", dlg.Controls.Find("edValue", true)[0].Text);
					// Scope index 1 switches to the global entry, whose only section and key are
					// Defaults and color.
					dlg.Combo("cbbScope").SelectedIndex = 1;
					Assert.Equal("Defaults/color", dlg.Combo("cbbSection").Text + "/" + dlg.Combo("cbbKey").Text);
				}
			}
			finally
			{
				manager.Stop();
				DpuPipeConnection.PipeName = sPipe;
				Directory.Delete(sFolder, true);
			}
		}
	}
}
