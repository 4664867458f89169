/*
 * Runs the migration page against a throwaway folder laid out like an old installation. The
 * constructor creates thirteen subfolders and ten small INI-style files, and Dispose deletes the
 * folder with everything in it. Each test wraps the page in a subclass that points it at that
 * folder through reflection. One test checks which files are listed and that more rows appear only
 * once the table is checked. The other drops files on the page, waits for its worker thread and
 * compares the errors it collected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RentaRo.Common.Enums;
using RentaRo.GUI.EnterpriseManager;
using RentaRo.LocalStorage;
using Xunit;

namespace DalveRen.Tests
{
	// The migration page over an old installation folder in temp, migrating through the native stand-in.
	public class MigrationTests : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance of the class for every test, so each test gets its own
		/// GUID-named folder, and Dispose removes that folder again.
		/// </summary>
		private string m_sRoot = Path.Combine(Path.GetTempPath(), "MigrationTests" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// Subclass used to reach members of Migration from inside the class hierarchy, such as
		/// OnDragDrop and m_cs, and to set the folder before any test code runs.
		/// </summary>
		class Page : Migration
		{
			public Page(string sRoot) : base(null, new NodeDescriptor(null, NODE_TYPE.MIGRATION, true), new ProgramStyle(), new ClientState(), "DalveRen")
			{
				Init(false, STORAGEMODE.ALLUSER);
				// The path field is private, so reflection writes it, after Init, into the base
				// type's field; it must be set before UpDate or Drop read the folder.
				typeof(Migration).GetField("m_sMigrationPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, sRoot);
			}

			/// <summary>
			/// Searches only the page's direct child controls; First throws
			/// InvalidOperationException if no EnterpriseTable is among them.
			/// </summary>
			public EnterpriseTable Table { get { return Controls.OfType<EnterpriseTable>().First(); } }

			public List<string> Drop(params string[] files)
			{
				// Simulates a drop of the given paths as a FileDrop data object at point (0,0),
				// with Copy both allowed and chosen.
				OnDragDrop(new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
				// Waits for m_cs.Thread, so the error list read next is complete.
				m_cs.Thread.Join();
				// ToList copies the errors before Ready() is called, so the list returned does not
				// depend on what Ready does.
				List<string> errors = m_cs.ExecControlParam.ErrorList.ToList();
				Ready();
				// Per-file failures belong in the returned list; m_cs.Error must stay empty, so a
				// failure of the run as a whole fails the test here.
				Assert.Equal(string.Empty, m_cs.Error);
				return errors;
			}
		}

		public MigrationTests()
		{
			Display.Ensure();
			foreach (string s in "2DO CLA BAR BTE BRO COL DSP EXT INF STA OCR MOD UDD".Split(' '))
				Directory.CreateDirectory(Path.Combine(m_sRoot, s));
			// Every file gets the same one-section content with a single name=x pair, which is
			// what the XML check in the drop test looks for; readme.txt, other.cfg and notes.txt
			// are created but never listed.
			foreach (string s in new[] { "2DO/a.2do", "2DO/readme.txt", "CLA/c.cla", "EXT/e.ext", "EXT/k.key", "s.rgi", "dpuscan.cfg", "other.cfg", "t.tbx", "notes.txt" })
				File.WriteAllText(Path.Combine(m_sRoot, s), "[Main]\nname=x\n");
		}

		public void Dispose()
		{
			Directory.Delete(m_sRoot, true);
		}

		private static string[] Rows(EnterpriseTable table)
		{
			string[,] rows = table.GetRowsContent();
			// Flattens each row to 'column 0:column 1:file name of the row tag', for example
			// 's:Registry settings:s.rgi'.
			return Enumerable.Range(0, rows.GetLength(0)).Select(r => rows[r, 0] + ":" + rows[r, 1] + ":" + Path.GetFileName(table.GetRowTag(r))).ToArray();
		}

		[Fact]
		public void ListsTheMigratableFilesSubIDsOnlyOnRequest()
		{
			using (Page page = new Page(m_sRoot))
			{
				page.UpDate();
				// With the table unchecked, only s.rgi, dpuscan.cfg and a.2do are listed, in that
				// order.
				Assert.Equal(new[] { "s:Registry settings:s.rgi", "dpuscan:Scan configuration:dpuscan.cfg", "a:Configuration:a.2do" }, Rows(page.Table));
				page.Table.Checked = true;
				// Once the table is checked, the next UpDate appends the toolbox, classes,
				// extension and key files after the first three rows.
				page.UpDate();
				Assert.Equal(new[] { "s:Registry settings:s.rgi", "dpuscan:Scan configuration:dpuscan.cfg", "a:Configuration:a.2do",
					"t:Toolbox:t.tbx", "c:Classes:c.cla", "e:Extensions:e.ext", "k:Keys:k.key" }, Rows(page.Table));
				// Private check: the root built by the constructor counts as an installation
				// folder, and its 2DO subfolder does not.
				MethodInfo isInstallation = typeof(Migration).GetMethod("IsLanlerelScanPath", BindingFlags.NonPublic | BindingFlags.Instance);
				Assert.True((bool)isInstallation.Invoke(page, new object[] { m_sRoot }));
				Assert.False((bool)isInstallation.Invoke(page, new object[] { Path.Combine(m_sRoot, "2DO") }));
			}
		}

		// Dropped .2do files are migrated; each failed one brings the stand-in's summary and its error lines.
		[Fact]
		public void DroppedConfigurationsAreMigratedAndTheirErrorsCollected()
		{
			// b.2do gets a line with no '=' so it fails, and gone.2do is never created.
			string sGood = Path.Combine(m_sRoot, "2DO", "a.2do"), sBad = Path.Combine(m_sRoot, "2DO", "b.2do"), sGone = Path.Combine(m_sRoot, "2DO", "gone.2do");
			File.WriteAllText(sBad, "[Main]\nno pair here\nk=v\n");
			using (Page page = new Page(m_sRoot))
			{
				// A good file gives no errors and writes its content as XML next to it, named
				// a.2do.xml.
				Assert.Empty(page.Drop(sGood));
				Assert.Contains("<key name=\"name\">x</key>", File.ReadAllText(sGood + ".xml"));
				Assert.Equal(4, page.Table.GetRowsCount());
				// Each failed file adds two entries, a summary and then the detail, each as
				// 'text¶path'; notes.txt is dropped as well but adds nothing.
				Assert.Equal(new[] { "1 error(s), not migrated¶" + sBad, "line 2 is no key=value¶" + sBad,
					"1 error(s), not migrated¶" + sGone, "No such file or directory¶" + sGone }, page.Drop(sBad, sGone, Path.Combine(m_sRoot, "notes.txt")));
				Assert.False(File.Exists(sBad + ".xml"));
				// Besides the returned list, the detail of the failed file appears as text in a
				// control inside the table.
				Assert.Contains(page.Table.Controls.Cast<Control>(), c => c.Text.Contains("Error in " + sBad + ": line 2 is no key=value"));
			}
		}
	}
}
