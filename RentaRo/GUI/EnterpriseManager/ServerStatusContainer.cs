using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;

namespace RentaRo.GUI.EnterpriseManager
{
	public class ServerStatusElement
	{
		internal ServerStatusElement(string sLabel, string sValue, Color color)
		{
			Label = sLabel;
			Value = sValue;
			Color = color;
		}

		public string Label { get; private set; }
		public string Value { get; private set; }
		public Color Color { get; private set; }
	}

	public class ServerStatusCollection : OrderedDictionary
	{
		public ServerStatusElement this[string sKey]
		{
			get { return (ServerStatusElement)base[sKey]; }
		}
	}

	public class ServerStatusContainer
	{
		private IDictionary m_Texts;
		private ServerStatusCollection m_Collection = new ServerStatusCollection();
		private Dictionary<string, string> m_Values;
		private Color m_Fore;

		public ServerStatusContainer(IDictionary texts)
		{
			m_Texts = texts;
		}

		public ServerStatusCollection Collection
		{
			get { return m_Collection; }
		}

		public int Count
		{
			get { return m_Collection.Count; }
		}

		public bool HasData
		{
			get { return m_Collection.Count > 0; }
		}

		private string Text(string sKey)
		{
			return m_Texts != null && m_Texts[sKey] != null ? m_Texts[sKey].ToString() : sKey;
		}

		private string Value(string sName)
		{
			string s;
			return m_Values.TryGetValue(sName, out s) ? s : null;
		}

		private void Add(string sKey, string sValue, Color color)
		{
			if (sValue != null)
				((OrderedDictionary)m_Collection)[sKey] = new ServerStatusElement(Text(sKey), sValue, color);
		}

		private void AddYesNo(string sKey, string sName)
		{
			string s = Value(sName);
			Add(sKey, s == null ? null : Text(s == "1" ? "TXT_TBL_YES" : "TXT_TBL_NO"), m_Fore);
		}

		public void Parse(string[] data, Color fore, Color back, bool fLocalTime)
		{
			m_Fore = fore;
			m_Collection.Clear();
			m_Values = new Dictionary<string, string>();
			foreach (string sEntry in data ?? new string[0])
			{
				int n = sEntry.IndexOf('¶');
				if (n > 0)
					m_Values[sEntry.Substring(0, n)] = sEntry.Substring(n + 1);
			}

			Add("TXT_TBL_MODULE", Value("g.module"), fore);
			Add("TXT_TBL_VERSION", Value("g.version"), fore);
			Add("TXT_TBL_MACHINE_IP", Value("g.ip"), fore);
			Add("TXT_TBL_USERID", Value("g.userid"), fore);
			string sStarted = Value("g.startedat");
			DateTime dt;
			if (sStarted != null && !fLocalTime && DateTime.TryParse(sStarted, out dt))
				sStarted = dt.ToUniversalTime().ToString();
			Add("TXT_TBL_STARTED_AT", sStarted, fore);
			Add("TXT_TBL_PORT", Value("g.port"), fore);
			AddYesNo("TXT_TBL_SECURE_TRANSMISSION", "g.serversecuretransmission");
			AddYesNo("TXT_TBL_SECURE_REPOSITORY", "g.serversecurerepository");
			AddYesNo("TXT_TBL_LOGGING_ENABLED", "g.logging");
			Add("TXT_TBL_TIMEOUT_SERVER", Value("g.timeoutwatchdogserver"), fore);
			Add("TXT_TBL_TIMEOUT_SLOTS", Value("g.timeoutwatchdogslots"), fore);

			string sLicense = Value("g.license");
			if (sLicense != null)
			{
				string sReason = Value("g.licenseblockreason");
				string sStatus = Value("g.donglestatus");
				string sNumber = Value("g.donglenumber");
				string sNumberAtStart = Value("g.donglenumberatstart");
				string sText;
				if (sLicense == "1")
					sText = Text("TXT_TBL_LICENSE_FREE");
				else if (sReason == "version mismatch" || sStatus == "-92")
					sText = Text("TXT_TBL_LICENSE_BLOCKED_WRONG_VERSION");
				else if (sReason == "expired")
					sText = String.Format("{0} ({1})", Text("TXT_TBL_LICENSE_BLOCKED"), sReason);
				else if (!String.IsNullOrEmpty(sReason))
					sText = String.Format("{0} ({1})", Text("TXT_TBL_LICENSE_ACTIVATE"), sReason);
				else if (sStatus == "-2")
					sText = Text("TXT_TBL_LICENSE_BLOCKED_NO_DONGLE");
				else if (sNumber != null && sNumberAtStart != null && sNumber != sNumberAtStart)
					sText = Text("TXT_TBL_LICENSE_BLOCKED_DONGLE_CHANGED");
				else if (Value("g.managedlicsmax") == "0")
					sText = Text("TXT_TBL_LICENSE_BLOCKED_DONGLE_NO_KEY");
				else
					sText = Text("TXT_TBL_LICENSE_BLOCKED_NO_SOFTWARE");
				Add("TXT_TBL_LICENSE", sText, sLicense == "1" ? Color.Green : Color.Red);
			}

			if (Value("g.managedlicsmax") != null)
				Add("TXT_TBL_MAMAGED_LICENSES", String.Format("{0} / {1}", Value("g.managedlicsused"), Value("g.managedlicsmax")), fore);
			if (Value("g.donglestatus") != null)
				Add("TXT_TBL_DONGLETYPE", Text(Value("g.donglestatus") == "99" ? "TXT_TBL_DONGLETYPE_SOFT" : "TXT_TBL_DONGLETYPE_HARD"), fore);
			Add("TXT_TBL_DONGLENUMBER", Value("g.donglenumber"), fore);
			if (Value("g.dongleversionmin") != null)
				Add("TXT_TBL_DONGLEVERSION", String.Format("{0} - {1}", Value("g.dongleversionmin"), Value("g.dongleversionmax")), fore);
			Add("TXT_TBL_HARDLOCK_AT_START", Value("g.donglenumberatstart"), fore);

			Add("TXT_TBL_DATASOURCE", Value("g.datasource"), fore);
			Add("TXT_TBL_DATABASE", Value("g.database"), fore);
			Add("TXT_TBL_DBUSERID", Value("g.dbuserid"), fore);
			string sSecurity = Value("g.dbsecuritymode");
			if (sSecurity != null)
				Add("TXT_TBL_DBSECURITYMODE", sSecurity == "" || sSecurity.ToLower() == "false" ? Text("TXT_TBL_SECURITYMODE_USER_PASSWORD") : sSecurity, fore);
			string sDB = Value("g.dbstatus");
			if (sDB != null)
				Add("TXT_TBL_DBSTATUS", sDB == "" ? Text("TXT_TBL_DBSTATUS_OK") : sDB, sDB == "" ? Color.Green : Color.Red);
		}
	}
}
