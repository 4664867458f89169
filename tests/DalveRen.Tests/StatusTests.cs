/*
 * Checks how ServerStatusContainer turns "key¶value" lines from the server into labelled, coloured
 * rows keyed by text ids. The Parse helper supplies a text table where five ids map to "<id>", so
 * an expected value shows which text was picked. Ids outside that table appear bare in the
 * results. Rows come out in input order. Unknown keys and lines without ¶ add no row.
 */
using System.Collections;
using System.Drawing;
using RentaRo.GUI.EnterpriseManager;
using Xunit;

namespace DalveRen.Tests
{
	public class StatusTests
	{
		private static ServerStatusContainer Parse(params string[] data)
		{
			Hashtable texts = new Hashtable();
			foreach (string s in new[] { "TXT_TBL_LICENSE", "TXT_TBL_YES", "TXT_TBL_NO", "TXT_TBL_LICENSE_FREE", "TXT_TBL_DBSTATUS_OK" })
				texts[s] = "<" + s + ">";
			ServerStatusContainer ssc = new ServerStatusContainer(texts);
			ssc.Parse(data, Color.Black, Color.White, true);
			return ssc;
		}

		[Fact]
		public void ServerAnswerBecomesLabelledRowsInOrder()
		{
			ServerStatusContainer ssc = Parse("g.module¶DpuServer", "g.version¶7.4", "g.serversecuretransmission¶0",
				"g.license¶1", "g.managedlicsmax¶5", "g.managedlicsused¶2", "g.dbstatus¶", "g.unknown¶x", "no separator");
			Assert.True(ssc.HasData);
			string[] keys = new string[ssc.Count];
			ssc.Collection.Keys.CopyTo(keys, 0);
			// Keys come back in the order the lines were given, so the collection keeps insertion
			// order.
			Assert.Equal(new[] { "TXT_TBL_MODULE", "TXT_TBL_VERSION", "TXT_TBL_SECURE_TRANSMISSION", "TXT_TBL_LICENSE", "TXT_TBL_MAMAGED_LICENSES", "TXT_TBL_DBSTATUS" }, keys);
			Assert.Equal("<TXT_TBL_LICENSE>", ssc.Collection["TXT_TBL_LICENSE"].Label);
			Assert.Equal("<TXT_TBL_LICENSE_FREE>", ssc.Collection["TXT_TBL_LICENSE"].Value);
			Assert.Equal(Color.Green, ssc.Collection["TXT_TBL_LICENSE"].Color);
			Assert.Equal("<TXT_TBL_NO>", ssc.Collection["TXT_TBL_SECURE_TRANSMISSION"].Value);
			Assert.Equal("2 / 5", ssc.Collection["TXT_TBL_MAMAGED_LICENSES"].Value);
			Assert.Equal("<TXT_TBL_DBSTATUS_OK>", ssc.Collection["TXT_TBL_DBSTATUS"].Value);
			Assert.Equal("DpuServer", ssc.Collection["TXT_TBL_MODULE"].Value);
		}

		[Theory]
		[InlineData("TXT_TBL_LICENSE_BLOCKED_NO_DONGLE", "g.donglestatus¶-2")]
		[InlineData("TXT_TBL_LICENSE_BLOCKED_WRONG_VERSION", "g.licenseblockreason¶version mismatch")]
		[InlineData("TXT_TBL_LICENSE_BLOCKED_WRONG_VERSION", "g.donglestatus¶-92")]
		[InlineData("TXT_TBL_LICENSE_BLOCKED (expired)", "g.licenseblockreason¶expired")]
		[InlineData("TXT_TBL_LICENSE_ACTIVATE (expires in 3 days)", "g.licenseblockreason¶expires in 3 days")]
		[InlineData("TXT_TBL_LICENSE_BLOCKED_DONGLE_CHANGED", "g.donglenumber¶12", "g.donglenumberatstart¶7")]
		[InlineData("TXT_TBL_LICENSE_BLOCKED_DONGLE_NO_KEY", "g.managedlicsmax¶0")]
		[InlineData("TXT_TBL_LICENSE_BLOCKED_NO_SOFTWARE", "g.donglenumber¶7", "g.donglenumberatstart¶7")]
		public void BlockedLicenceNamesItsReasonInRed(string sExpected, params string[] data)
		{
			// "g.license¶0" comes first so the licence row exists and is blocked. The remaining
			// lines only pick the reason.
			string[] all = new string[data.Length + 1];
			all[0] = "g.license¶0";
			data.CopyTo(all, 1);
			ServerStatusElement sse = Parse(all).Collection["TXT_TBL_LICENSE"];
			Assert.Equal(sExpected, sse.Value);
			Assert.Equal(Color.Red, sse.Color);
		}

		[Fact]
		public void DatabaseErrorIsShownInRed()
		{
			// Any non-empty dbstatus is shown as given, in red.
			ServerStatusElement sse = Parse("g.dbstatus¶cannot open file").Collection["TXT_TBL_DBSTATUS"];
			Assert.Equal("cannot open file", sse.Value);
			Assert.Equal(Color.Red, sse.Color);
		}

		[Fact]
		public void StatusWithoutLicenceRowHasNoLicenceEntry()
		{
			ServerStatusContainer ssc = Parse("g.module¶DpuServer");
			Assert.False(ssc.Collection.Contains("TXT_TBL_LICENSE"));
			// With no lines at all, HasData is false.
			Assert.False(Parse().HasData);
		}
	}
}
