/*
 * Holds an ordered list of methods, each with an optional fault and named parameters whose values
 * are (type, text) pairs, and converts it to and from XML under a configurable root element. Get
 * creates a method on first use, and Add groups repeated values under one parameter while keeping
 * insertion order. DpuRPCXmlRequest and DpuRPCXmlReply each wrap one instance and read m_Methods
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using RentaRo.ErrorCodes;

namespace RentaRo.DpuRPC
{
	// The method list shared by requests and replies: <root><method name><fault code>text</fault><param name><value type>..</value></param></method></root>.
	internal class DpuRPCXmlData
	{
		internal class Method
		{
			public string Name;
			public bool Fault;
			public long FaultCode;
			public string FaultText = string.Empty;
			/// <summary>
			/// A list is used rather than a dictionary so Serialize keeps parameter order. Each key
			/// appears once, because Add merges duplicates.
			/// </summary>
			public List<KeyValuePair<string, List<KeyValuePair<string, string>>>> Params = new List<KeyValuePair<string, List<KeyValuePair<string, string>>>>();
		}

		private string m_sRoot;
		internal List<Method> m_Methods = new List<Method>();

		public DpuRPCXmlData(string sRoot)
		{
			m_sRoot = sRoot;
		}

		public Method Find(string sMethod)
		{
			// Matches the first method with exactly that name, or returns null.
			return m_Methods.Find(m => m.Name == sMethod);
		}

		public Method Get(string sMethod)
		{
			Method m = Find(sMethod);
			if (m == null)
			{
				m = new Method();
				m.Name = sMethod;
				m_Methods.Add(m);
			}
			return m;
		}

		public void Add(string sMethod, string sName, string sType, string sValue)
		{
			Method m = Get(sMethod);
			// Repeated names append to the existing entry; adding a and then b under name x yields
			// one param x with two values.
			int i = m.Params.FindIndex(p => p.Key == sName);
			if (i < 0)
			{
				m.Params.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>(sName, new List<KeyValuePair<string, string>>()));
				i = m.Params.Count - 1;
			}
			// Null values are stored as empty text, so Serialize never writes null.
			m.Params[i].Value.Add(new KeyValuePair<string, string>(sType, sValue ?? string.Empty));
		}

		public void Add(string sMethod, string sName, int nValue)
		{
			Add(sMethod, sName, "i4", nValue.ToString(CultureInfo.InvariantCulture));
		}

		public void Add(string sMethod, string sName, uint uiValue)
		{
			Add(sMethod, sName, "ui4", uiValue.ToString(CultureInfo.InvariantCulture));
		}

		public void Add(string sMethod, string sName, bool fValue)
		{
			Add(sMethod, sName, "boolean", fValue ? "1" : "0");
		}

		public string[] Values(string sMethod, string sName)
		{
			Method m = Find(sMethod);
			int i = m == null ? -1 : m.Params.FindIndex(p => p.Key == sName);
			if (i < 0)
				return new string[0];
			// Only the texts are returned and the types are dropped. An unknown method or name
			// yields an empty array, not null.
			return m.Params[i].Value.ConvertAll(v => v.Value).ToArray();
		}

		public void SetFault(string sMethod, ErrorCode code, string sText)
		{
			Method m = Get(sMethod);
			m.Fault = true;
			// Stores the enum's numeric value, which Serialize writes as the code attribute.
			m.FaultCode = Convert.ToInt64(code);
			m.FaultText = sText ?? string.Empty;
		}

		// A reply that lacks the asked method (e.g. a parse fault on "undef") reports its first fault.
		public Method FindFault(string sMethod)
		{
			Method m = Find(sMethod);
			if (m != null)
				return m.Fault ? m : null;
			return m_Methods.Find(f => f.Fault);
		}

		public string Serialize()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement(m_sRoot);
			doc.AppendChild(root);
			foreach (Method m in m_Methods)
			{
				XmlElement xm = doc.CreateElement("method");
				xm.SetAttribute("name", m.Name);
				root.AppendChild(xm);
				if (m.Fault)
				{
					XmlElement xf = doc.CreateElement("fault");
					xf.SetAttribute("code", m.FaultCode.ToString(CultureInfo.InvariantCulture));
					xf.InnerText = m.FaultText;
					xm.AppendChild(xf);
				}
				foreach (KeyValuePair<string, List<KeyValuePair<string, string>>> p in m.Params)
				{
					XmlElement xp = doc.CreateElement("param");
					xp.SetAttribute("name", p.Key);
					xm.AppendChild(xp);
					foreach (KeyValuePair<string, string> v in p.Value)
					{
						XmlElement xv = doc.CreateElement("value");
						xv.SetAttribute("type", v.Key);
						xv.InnerText = v.Value;
						xp.AppendChild(xv);
					}
				}
			}
			return doc.OuterXml;
		}

		public void DeSerialize(string sXml)
		{
			XmlDocument doc = new XmlDocument();
			doc.PreserveWhitespace = true;
			doc.LoadXml(sXml);
			// The list is cleared only after parsing and the root check succeed, so a parse error
			// or wrong root leaves the previous content.
			if (doc.DocumentElement.Name != m_sRoot)
				throw new XmlException(string.Format("<{0}> expected, <{1}> found", m_sRoot, doc.DocumentElement.Name));
			m_Methods.Clear();
			foreach (XmlElement xm in doc.DocumentElement.SelectNodes("method"))
			{
				// Get merges methods that share a name into one entry.
				Method m = Get(xm.GetAttribute("name"));
				XmlElement xf = xm["fault"];
				if (xf != null)
				{
					m.Fault = true;
					// A missing or non-numeric code throws FormatException, not XmlException.
					m.FaultCode = long.Parse(xf.GetAttribute("code"), CultureInfo.InvariantCulture);
					m.FaultText = xf.InnerText;
				}
				foreach (XmlElement xp in xm.SelectNodes("param"))
				{
					foreach (XmlElement xv in xp.SelectNodes("value"))
						Add(m.Name, xp.GetAttribute("name"), xv.GetAttribute("type"), xv.InnerText);
				}
			}
		}
	}
}
