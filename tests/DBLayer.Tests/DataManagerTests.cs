/*
 * Exercises the DBLayer data managers against a SQLite file through the assembly's own OleDb
 * classes, reached through the DBLayerAsm alias. DbFile runs once per class and makes Config take
 * the test connection string. The test constructor then deletes the file and rebuilds it from
 * schema.sql, so each test starts on empty tables. Each test fills typed DataSets, writes them
 * with UpdateDataSet, reads them back with the Fill methods and checks rows. Count uses a separate
 * connection, so it sees only what has been committed.
 */
extern alias DBLayerAsm;
using System;
using System.Collections.Generic;
using System.Data;
using DBLayerAsm::System.Data.OleDb;
using System.IO;
using DBLayer;
using DBLayer.DataManager;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using Xunit;

// Config reads HKLM\Software\DalroLor\DpuServer\DBConnectionString once per process: point it at
// the test file, let Config take it, and put the earlier value back at once.
public class DbFile
{
	/// <summary>
	/// One fixed file in the temp folder, shared by every test in this class.
	/// </summary>
	public static readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dblayer-tests.sqlite");
	public static readonly string ConnectionString = "Provider=SQLNCLI.1;Data Source=" + Path + ";Integrated Security=SSPI;Initial Catalog=DPUSERVER";

	public DbFile()
	{
		using (RegistryKey key = Registry.LocalMachine.CreateSubKey("Software\\DalroLor\\DpuServer"))
		{
			object old = key.GetValue("DBConnectionString");
			key.SetValue("DBConnectionString", ConnectionString);
			try
			{
				// This call is what makes Config read the value while it still points at the test
				// file. If Config had already read it earlier in the process, the assertion fails.
				Assert.Equal(ConnectionString, Config.getDBConnectionString());
			}
			finally
			{
				// A null means the value did not exist before, so it is removed. The false stops
				// DeleteValue from throwing if it is already gone.
				if (old == null)
					key.DeleteValue("DBConnectionString", false);
				else
					key.SetValue("DBConnectionString", old);
			}
		}
	}
}

public class DataManagerTests : IClassFixture<DbFile>
{
	public DataManagerTests(DbFile db)
	{
		// xUnit creates a new instance for each test, so every test gets a freshly created
		// database. File.Delete does not throw when the file is missing.
		File.Delete(DbFile.Path);
		using (SqliteConnection cn = new SqliteConnection("Data Source=" + DbFile.Path))
		{
			cn.Open();
			// Unlike AsmxHost.Tests, schema.sql is found relative to the current directory.
			using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText("schema.sql"), cn))
				cmd.ExecuteNonQuery();
		}
	}

	private static int Count(string sTable)
	{
		using (OleDbConnection cn = new OleDbConnection(DbFile.ConnectionString))
		{
			cn.Open();
			// The table name is concatenated, so only names written in these tests are passed.
			return Convert.ToInt32(new OleDbCommand("SELECT COUNT(*) FROM " + sTable, cn).ExecuteScalar());
		}
	}

	[Fact]
	public void AliveRoundTrip()
	{
		DM_Alive dm = new DM_Alive();
		DS_Alive ds = new DS_Alive();
		DateTime now = DateTime.UtcNow;
		foreach (string station in new[] { "PC1", "PC2" })
		{
			DS_Alive.ALIVERow row = (DS_Alive.ALIVERow)ds.ALIVE.NewRow();
			row.STATION = station;
			row.DPUUSER = "bob";
			row.C_TIMESTAMP = now;
			row.S_TIMESTAMP = now;
			row.MESSAGE = "hello";
			ds.ALIVE.AddALIVERow(row);
		}
		dm.UpdateDataSet(ds);

		// "*" for both station and user matches both rows written above.
		dm.Fill_DS("*", "*", ref ds, true);
		Assert.Equal(2, ds.ALIVE.Count);
		dm.Fill_DS("PC2", "bob", ref ds, true);
		DS_Alive.ALIVERow r = ds.ALIVE[0];
		// Equality to the tick shows the timestamp is stored without losing precision.
		Assert.Equal(now, r.S_TIMESTAMP);
		// ACTION was never set, so it is NULL in the database and the typed getter throws.
		Assert.Throws<StrongTypingException>(() => r.ACTION);

		// MODULE and ACTION go from NULL to a value: the optimistic UPDATE must still find the row.
		r.ACTION = 0;
		// 0 | (1 << 3) = 8, the value checked below.
		r.ACTION |= 1 << 3;
		r.MODULE = "scan";
		dm.UpdateDataSet(ds);
		dm.Fill_DS("PC2", "bob", ref ds, true);
		Assert.Equal(8, ds.ALIVE[0].ACTION);
		Assert.Equal("scan", ds.ALIVE[0].MODULE);

		// An insert that fails undoes the delete sent before it; ds keeps the delete for a retry.
		ds.ALIVE[0].Delete();
		DS_Alive.ALIVERow dup = (DS_Alive.ALIVERow)ds.ALIVE.NewRow();
		dup.STATION = "PC1"; dup.DPUUSER = "bob"; dup.C_TIMESTAMP = dup.S_TIMESTAMP = now; dup.MESSAGE = "m";
		ds.ALIVE.AddALIVERow(dup);
		Assert.Throws<OleDbException>(() => dm.UpdateDataSet(ds));
		// Still two rows: the failed insert rolled back the delete that had been sent in the same
		// update.
		Assert.Equal(2, Count("ALIVE"));
		// Rows.Remove drops the added row entirely but leaves the deleted PC2 row pending, so the
		// next update only deletes.
		ds.ALIVE.Rows.Remove(dup);
		dm.UpdateDataSet(ds);
		dm.Fill_DS("*", "*", ref ds, true);
		Assert.Equal("PC1", ds.ALIVE[0].STATION);
		Assert.Equal(1, ds.ALIVE.Count);
	}

	[Fact]
	public void AliveUpdateOfAChangedRowFails()
	{
		DM_Alive dm = new DM_Alive();
		DS_Alive ds = new DS_Alive();
		DS_Alive.ALIVERow row = (DS_Alive.ALIVERow)ds.ALIVE.NewRow();
		row.STATION = "PC1"; row.DPUUSER = "bob"; row.C_TIMESTAMP = row.S_TIMESTAMP = DateTime.UtcNow; row.MESSAGE = "m"; row.ACTION = 0;
		ds.ALIVE.AddALIVERow(row);
		dm.UpdateDataSet(ds);
		// Two DataSets hold the same row with the same original values.
		DS_Alive first = new DS_Alive(), second = new DS_Alive();
		dm.Fill_DS("PC1", "bob", ref first, true);
		dm.Fill_DS("PC1", "bob", ref second, true);
		first.ALIVE[0].MESSAGE = "first";
		dm.UpdateDataSet(first);
		second.ALIVE[0].MESSAGE = "second";
		// The stored MESSAGE no longer matches second's original value "m", so its update finds no
		// row and throws.
		Assert.Throws<DBConcurrencyException>(() => dm.UpdateDataSet(second));
		dm.Fill_DS("PC1", "bob", ref second, true);
		Assert.Equal("first", second.ALIVE[0].MESSAGE);
	}

	[Fact]
	public void ProfileRoundTrip()
	{
		DM_DpuProfile dm = new DM_DpuProfile();
		DS_Profile ds = new DS_Profile();
		DateTime t = new DateTime(2024, 5, 1, 12, 0, 0);
		DS_Profile.PROFILERow p = ds.PROFILE.NewPROFILERow();
		// Profile names carry a ¶ and a number. "Orders¶3" is found below as name "Orders" with
		// number 3.
		p.PROFILE = "Orders¶3"; p.CONFIGURATION = "cfg"; p.SYNCINFO = 1; p.LASTCHANGE = t;
		ds.PROFILE.AddPROFILERow(p);
		foreach (string sub in new[] { "20_0¶LIC¶101", "Other¶TYPE¶1" })
		{
			DS_Profile.SUBPROFILERow s = ds.SUBPROFILE.NewSUBPROFILERow();
			s.SUBPROFILE = sub; s.CONFIGURATION = "c"; s.METAINFO = "m"; s.SYNCINFO = 0; s.LASTCHANGE = t;
			ds.SUBPROFILE.AddSUBPROFILERow(s);
		}
		DS_Profile.PROFILE_ASSIGNRow a = ds.PROFILE_ASSIGN.NewPROFILE_ASSIGNRow();
		a.PROFILE = "Orders¶3"; a.SUBPROFILE = "20_0¶LIC¶101";
		ds.PROFILE_ASSIGN.AddPROFILE_ASSIGNRow(a);
		dm.UpdateDataSet(ds);

		dm.Fill_DS_Tbl_All_byProfileName("Orders", 3, ref ds, true);
		// Only the assigned sub-profile "20_0¶LIC¶101" is loaded, not "Other¶TYPE¶1".
		Assert.Equal(new[] { 1, 1, 1 }, new[] { ds.PROFILE.Count, ds.PROFILE_ASSIGN.Rows.Count, ds.SUBPROFILE.Rows.Count });
		Assert.True(ds.PROFILE[0].IsMETAINFONull());
		// Number 4 matches no "Orders¶4", so the tables are empty.
		dm.Fill_DS_Tbl_All_byProfileName("Orders", 4, ref ds, true);
		Assert.Equal(0, ds.PROFILE.Count);
		dm.Fill_DS_Tbl_PROFILE_byProfileName("Orders", 3, true, ref ds);
		Assert.Equal(t, ds.PROFILE[0].LASTCHANGE);
		dm.Fill_DS_Tbl_Profile_bySubProfileName("20_0", "LIC", 101, true, ref ds);
		Assert.Equal("Orders¶3", ds.PROFILE[0].PROFILE);
		// An empty name with -1 loads every sub-profile, giving 2.
		dm.Fill_DS_Tbl_SubProfile_NameSet("", -1, true, ref ds);
		Assert.Equal(2, ds.SUBPROFILE.Rows.Count);
		// Only sub-profiles assigned to Orders¶3, giving 1.
		dm.Fill_DS_Tbl_SubProfile_NameSet("Orders", 3, true, ref ds);
		Assert.Equal(1, ds.SUBPROFILE.Rows.Count);
		dm.Fill_DS_Tbl_SUBPROFILE("Other", "TYPE", 1, ref ds, true);
		Assert.Equal("Other¶TYPE¶1", ((DS_Profile.SUBPROFILERow)ds.SUBPROFILE.Rows[0]).SUBPROFILE);
		dm.Fill_DS_Tbl_PROFILE_ASSIGN_byProfileName_and_SubProfileName("Orders", 3, "20_0", "LIC", 101, ref ds, true);
		Assert.Equal(1, ds.PROFILE_ASSIGN.Rows.Count);

		// Change a sub-profile, then delete it with its assignments as DeleteSubProfile does.
		dm.Fill_DS_Tbl_SubProfile_Assign_bySubProfileName("20_0", "LIC", 101, ref ds, true);
		Assert.Equal(new[] { 1, 1 }, new[] { ds.SUBPROFILE.Rows.Count, ds.PROFILE_ASSIGN.Rows.Count });
		((DS_Profile.SUBPROFILERow)ds.SUBPROFILE.Rows[0]).CONFIGURATION = "new";
		dm.UpdateDataSet(ds);
		dm.Fill_DS_Tbl_SubProfile_Assign_bySubProfileName("20_0", "LIC", 101, ref ds, true);
		Assert.Equal("new", ((DS_Profile.SUBPROFILERow)ds.SUBPROFILE.Rows[0]).CONFIGURATION);
		foreach (DS_Profile.SUBPROFILERow s in ds.SUBPROFILE)
			s.Delete();
		foreach (DS_Profile.PROFILE_ASSIGNRow r in ds.PROFILE_ASSIGN.Rows)
			r.Delete();
		dm.UpdateDataSet(ds);
		// Left over: the profile and the unassigned "Other" sub-profile, with no assignment rows.
		Assert.Equal(new[] { 1, 1, 0 }, new[] { Count("PROFILE"), Count("SUBPROFILE"), Count("PROFILE_ASSIGN") });
	}

	[Fact]
	public void StationAndProfileGroupsRoundTrip()
	{
		DM_StationGroup dmStation = new DM_StationGroup();
		DM_ProfileGroup dmProfile = new DM_ProfileGroup();
		DS_Station ds = new DS_Station();
		foreach (string[] sg in new[] { new[] { "PC1", "G1" }, new[] { "PC2", "G1" }, new[] { "*", "G2" } })
		{
			DS_Station.STATION_GROUPRow r = ds.STATION_GROUP.NewSTATION_GROUPRow();
			r.STATION = sg[0]; r.STATIONGROUP = sg[1];
			ds.STATION_GROUP.AddSTATION_GROUPRow(r);
		}
		DS_Station.PROFILE_GROUPRow pg = ds.PROFILE_GROUP.NewPROFILE_GROUPRow();
		pg.PROFILE = "Orders¶3"; pg.STATIONGROUP = "G1"; pg.SYNCINFO = 2;
		ds.PROFILE_GROUP.AddPROFILE_GROUPRow(pg);
		// DM_StationGroup writes only STATION_GROUP. The empty PROFILE_GROUP shows that each
		// manager saves only its own table.
		dmStation.UpdateDataSet(ds);
		Assert.Equal(0, Count("PROFILE_GROUP"));
		dmProfile.UpdateDataSet(ds);

		// A null station and "*" both act as a wildcard here, giving all three rows.
		dmStation.Fill_DS(null, "*", ref ds, true);
		Assert.Equal(3, ds.STATION_GROUP.Count);
		// The row stored with station "*" is not returned for PC1, so "*" is matched as a literal
		// value in the data.
		dmStation.Fill_DS("PC1", null, ref ds, true);
		Assert.Equal("G1", ds.STATION_GROUP[0].STATIONGROUP);
		Assert.Equal(1, ds.STATION_GROUP.Count);
		dmStation.Fill_DS(null, "G1", ref ds, true);
		// The G1 rows come back in order PC1, PC2.
		Assert.Equal(new[] { "PC1", "PC2" }, new[] { ds.STATION_GROUP[0].STATION, ds.STATION_GROUP[1].STATION });
		dmProfile.Fill_DS("*", "G1", ref ds, false);
		Assert.Equal(2, ds.PROFILE_GROUP[0].SYNCINFO);

		// Move PC2 to G2 (a key change) and drop the profile assignment.
		ds.STATION_GROUP[1].STATIONGROUP = "G2";
		ds.PROFILE_GROUP[0].Delete();
		dmStation.UpdateDataSet(ds);
		dmProfile.UpdateDataSet(ds);
		// The G2 rows are now the "*" row and the moved PC2.
		dmStation.Fill_DS("*", "G2", ref ds, true);
		Assert.Equal(2, ds.STATION_GROUP.Count);
		dmProfile.Fill_DS(null, null, ref ds, true);
		Assert.Equal(0, ds.PROFILE_GROUP.Count);
	}

	[Fact]
	public void DivisionRenameKeepsStationsApart()
	{
		DM_Division dm = new DM_Division();
		DS_Division ds = new DS_Division();
		DS_Division.DIVISIONRow d = ds.DIVISION.NewDIVISIONRow();
		d.DIVISION = "Sales";
		ds.DIVISION.AddDIVISIONRow(d);
		DS_Division.DIVISION_STATIONRow s = ds.DIVISION_STATION.NewDIVISION_STATIONRow();
		s.DIVISION = "Sales"; s.STATION = "PC1";
		ds.DIVISION_STATION.AddDIVISION_STATIONRow(s);
		dm.UpdateDataSet(ds);

		// ChangeDivisions: station rows through a second DataSet first, then the division row.
		DS_Division dsStations = new DS_Division();
		dm.Fill_DS(ref ds, true);
		dm.Fill_DS(ref dsStations, true);
		// DESCRIPTION was never set, so the typed getter throws.
		Assert.Throws<StrongTypingException>(() => ((DS_Division.DIVISIONRow)ds.DIVISION.Rows[0]).DESCRIPTION);
		((DS_Division.DIVISION_STATIONRow)dsStations.DIVISION_STATION.Rows[0]).DIVISION = "Marketing";
		dm.UpdateDataSet(dsStations);
		DS_Division.DIVISIONRow row = (DS_Division.DIVISIONRow)ds.DIVISION.Rows[0];
		row.DIVISION = "Marketing";
		row.DESCRIPTION = "M";
		dm.UpdateDataSet(ds);
		dm.Fill_DS(ref ds, true);
		Assert.Equal("Marketing", ((DS_Division.DIVISIONRow)ds.DIVISION.Rows[0]).DIVISION);
		Assert.Equal("Marketing", ((DS_Division.DIVISION_STATIONRow)ds.DIVISION_STATION.Rows[0]).DIVISION);
		// STATION_ALIAS is part of the DataSet but no rows were written to it.
		Assert.Equal(0, ds.STATION_ALIAS.Rows.Count);

		ds.DIVISION.Rows[0].Delete();
		ds.DIVISION_STATION.Rows[0].Delete();
		dm.UpdateDataSet(ds);
		Assert.Equal(0, Count("DIVISION") + Count("DIVISION_STATION"));
	}

	[Fact]
	public void RightsFilterByModuleGroupIdAndLanguage()
	{
		DM_RIGHT dm = new DM_RIGHT();
		DS_RIGHTS ds = new DS_RIGHTS();
		DateTime t = new DateTime(2024, 1, 2);
		foreach (string[] x in new[] { new[] { "Scan", "Admins", "5¶0" }, new[] { "Scan", "Users", "50¶0" }, new[] { "Print", "Admins", "5¶0" } })
		{
			DS_RIGHTS.RIGHTSRow r = ds.RIGHTS.NewRIGHTSRow();
			r.MODULE = x[0]; r.USERGROUP = x[1]; r.RIGHTID = x[2]; r.PERMISSION = 1; r.SYNCINFO = 0; r.LASTCHANGE = t;
			ds.RIGHTS.AddRIGHTSRow(r);
		}
		foreach (int lcid in new[] { 1031, 1033 })
		{
			DS_RIGHTS.RIGHTSDESCRIPTIONRow r = ds.RIGHTSDESCRIPTION.NewRIGHTSDESCRIPTIONRow();
			r.MODULE = "Scan"; r.RIGHTID = "5¶0"; r.LANGUAGE = lcid; r.DESCRIPTION = "d" + lcid; r.LASTCHANGE = t;
			ds.RIGHTSDESCRIPTION.AddRIGHTSDESCRIPTIONRow(r);
		}
		dm.UpdateDataSet(ds, true);

		dm.Fill_DS("*", "*", "*", "*", ref ds, true);
		Assert.Equal(new[] { 3, 2 }, new[] { ds.RIGHTS.Rows.Count, ds.RIGHTSDESCRIPTION.Rows.Count });
		// RIGHTID "5" matches "5¶0" but not "50¶0", so the part before ¶ is compared as a whole.
		// Language 1033 keeps only description d1033.
		dm.Fill_DS("Scan", "*", "5", "1033", ref ds, true);
		Assert.Equal(1, ds.RIGHTS.Rows.Count);
		Assert.Equal("Admins", ((DS_RIGHTS.RIGHTSRow)ds.RIGHTS.Rows[0]).USERGROUP);
		Assert.Equal("d1033", ((DS_RIGHTS.RIGHTSDESCRIPTIONRow)ds.RIGHTSDESCRIPTION.Rows[0]).DESCRIPTION);
		Assert.Equal(1, ds.RIGHTSDESCRIPTION.Rows.Count);
		// Admins has rights in both Scan and Print.
		dm.Fill_DS("*", "Admins", "*", "*", ref ds, true);
		Assert.Equal(2, ds.RIGHTS.Rows.Count);

		((DS_RIGHTS.RIGHTSRow)ds.RIGHTS.Rows[0]).PERMISSION = 0;
		ds.RIGHTS.Rows[1].Delete();
		dm.UpdateDataSet(ds, false);
		dm.Fill_DS("*", "Admins", "*", "*", ref ds, true);
		Assert.Equal(1, ds.RIGHTS.Rows.Count);
		Assert.Equal(0, ((DS_RIGHTS.RIGHTSRow)ds.RIGHTS.Rows[0]).PERMISSION);
	}

	[Fact]
	public void FailedUpdateAndRollbackLeaveTheDatabaseUnchanged()
	{
		// ConnectionManager works on this same connection object, and the command below is built
		// on it.
		OleDbConnection cn = new OleDbConnection();
		ConnectionManager cm = new ConnectionManager(ref cn);
		cm.open();
		cm.beginTransaction();
		OleDbCommand cmd = new OleDbCommand("INSERT INTO C_VARIABLE (NAME, ACTUAL, PACKET) VALUES ('X', 1, 1)", cn);
		// Enlists the command in the open transaction. After the rollback its Transaction is
		// cleared again.
		cm.registerTransactionConnection(cmd);
		cmd.ExecuteNonQuery();
		cm.rollbackTransaction();
		Assert.Null(cmd.Transaction);
		cm.close();
		// A second close throws exactly System.Exception, because Assert.Throws does not accept
		// derived types.
		Assert.Throws<Exception>(() => cm.close());
		Assert.Equal(0, Count("C_VARIABLE"));

		// A duplicate key in the second insert undoes the first one too.
		DS_C_Variable ds = new DS_C_Variable();
		// The same NAME twice makes the second insert fail on the key.
		foreach (string name in new[] { "A", "A" })
		{
			DS_C_Variable.C_VARIABLERow c = ds.C_VARIABLE.NewC_VARIABLERow();
			c.NAME = name; c.ACTUAL = 0; c.PACKET = 0;
			ds.C_VARIABLE.AddC_VARIABLERow(c);
		}
		Assert.Throws<OleDbException>(() => new DM_C_Variable().UpdateDataSet(ds));
		Assert.Equal(0, Count("C_VARIABLE"));
	}

	[Fact]
	public void DumpToFilesAndBack()
	{
		DS_G_Variable ds = new DS_G_Variable();
		DS_G_Variable.G_VARIABLERow g = ds.G_VARIABLE.NewG_VARIABLERow();
		g.NAME = "A"; g.VALUE = "v"; g.LASTCHANGE = new DateTime(2024, 3, 4, 5, 6, 7);
		ds.G_VARIABLE.AddG_VARIABLERow(g);
		new DM_G_Variable().UpdateDataSet(ds);

		DBDump dump = new DBDump();
		// A plain SQLite connection string, without the OleDb provider part.
		dump.ConnectionString = "Data Source=" + DbFile.Path + ";";
		string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dblayer-dump")).FullName;
		List<string> errors;
		// "NOPE" is not a table. The call returns false and gives one error, yet G_VARIABLE is
		// still written to its file.
		Assert.False(dump.DataBaseToFiles(new[] { "G_VARIABLE", "NOPE" }, dir, out errors));
		Assert.Single(errors);
		string file = Path.Combine(dir, "G_VARIABLE" + dump.FileExtention);
		// The row is deleted from the database, so finding it again can only come from the dump
		// file.
		new DM_G_Variable().Fill_DS("", ref ds, true);
		ds.G_VARIABLE[0].Delete();
		new DM_G_Variable().UpdateDataSet(ds);

		dump.FilesToDataBase(new List<string> { file });
		new DM_G_Variable().Fill_DS("A", ref ds, true);
		Assert.Equal(new DateTime(2024, 3, 4, 5, 6, 7), ds.G_VARIABLE[0].LASTCHANGE);
		// STATION was never set, and the restore gives it back as NULL.
		Assert.Throws<StrongTypingException>(() => ds.G_VARIABLE[0].STATION);
	}
}
