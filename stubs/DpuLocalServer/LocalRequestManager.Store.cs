// Stand-in for the product's local DPU server: storage values, local rights and registration data.
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Xml;
using RentaRo.DpuRPC;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;

namespace DpuLocalServer
{
	public partial class LocalRequestManager
	{
		private static List<XmlElement> Elements(XmlNode parent, string sTag)
		{
			List<XmlElement> list = new List<XmlElement>();
			foreach (XmlNode n in parent.ChildNodes)
			{
				if (n is XmlElement && n.Name == sTag)
					list.Add((XmlElement)n);
			}
			return list;
		}

		private static XmlElement Child(XmlElement parent, string sTag, string sName, bool fCreate)
		{
			foreach (XmlElement e in Elements(parent, sTag))
			{
				if (e.GetAttribute("name") == sName)
					return e;
			}
			if (!fCreate)
				return null;
			XmlElement n = parent.OwnerDocument.CreateElement(sTag);
			n.SetAttribute("name", sName);
			parent.AppendChild(n);
			return n;
		}

		private static bool Matches(string sFilter, string sValue)
		{
			return sFilter == "*" || sFilter == sValue;
		}

		// A storage value lives at storage/subprofile[@name,@version,@type,@location(,@user)]/section/.../key; "user" values belong to g.user.
		private XmlElement StorageKey(DpuRPCXmlRequest request, string sMethod, bool fCreate)
		{
			string sCategory = request.GetParamValue(sMethod, "g.category");
			if (sCategory != "user" && sCategory != "global")
				throw new DpuException(m_sModuleName, sMethod, "unknown category " + sCategory, ErrorCode.INVALID_PARAM);
			string sUser = sCategory == "user" ? request.GetParamValue(sMethod, "g.user") : "";
			string[] attrs = { "name", request.GetParamValue(sMethod, "s.name"), "version", request.GetParamValue(sMethod, "s.version"),
				"type", request.GetParamValue(sMethod, "s.type"), "location", sCategory, "user", sUser };
			XmlElement node = null;
			foreach (XmlElement sp in Elements(m_Store.Part("storage"), "subprofile"))
			{
				bool fMatch = true;
				for (int i = 0; i < attrs.Length; i += 2)
					fMatch &= sp.GetAttribute(attrs[i]) == attrs[i + 1];
				if (fMatch)
					node = sp;
			}
			if (node == null)
			{
				if (!fCreate)
					return null;
				node = m_Store.Doc.CreateElement("subprofile");
				for (int i = 0; i < attrs.Length; i += 2)
					node.SetAttribute(attrs[i], attrs[i + 1]);
				m_Store.Part("storage").AppendChild(node);
			}
			foreach (string sSection in request.GetParamValue(sMethod, "s.section").Split('/'))
			{
				node = Child(node, "section", sSection, fCreate);
				if (node == null)
					return null;
			}
			return Child(node, "key", request.GetParamValue(sMethod, "s.key"), fCreate);
		}

		private void GetValue(DpuRPCXmlRequest request, DpuRPCXmlReply reply)
		{
			XmlElement key = StorageKey(request, "GetValue", false);
			string sDefault = request.GetParamValue("GetValue", "s.default");
			if (key == null && sDefault.Length == 0)
				throw new DpuException(m_sModuleName, "GetValue", "value not found", ErrorCode.NOTFOUND);
			reply.AddParamValue("GetValue", "g.content", key == null ? sDefault : key.InnerText);
		}

		private void SetValue(DpuRPCXmlRequest request)
		{
			XmlElement key = StorageKey(request, "SetValue", true);
			key.InnerText = request.GetParamValue("SetValue", "g.content");
			key.SetAttribute("type", request.GetParamValue("SetValue", "g.variabletype"));
			m_Store.Save();
		}

		// envelope/out/subprofile of the global values and of g.user's values, filtered by name, version, type, category and top section ("*" = all).
		private void GetLocalProfiles(DpuRPCXmlRequest request, DpuRPCXmlReply reply)
		{
			const string M = "GetLocalProfiles";
			XmlDocument doc = new XmlDocument();
			XmlElement xOut = (XmlElement)doc.AppendChild(doc.CreateElement("envelope")).AppendChild(doc.CreateElement("out"));
			foreach (XmlElement sp in Elements(m_Store.Part("storage"), "subprofile"))
			{
				if (sp.GetAttribute("location") == "user" && sp.GetAttribute("user") != request.GetParamValue(M, "g.user"))
					continue;
				if (Matches(request.GetParamValue(M, "s.name"), sp.GetAttribute("name")) && Matches(request.GetParamValue(M, "s.version"), sp.GetAttribute("version"))
					&& Matches(request.GetParamValue(M, "s.type"), sp.GetAttribute("type")) && Matches(request.GetParamValue(M, "g.category"), sp.GetAttribute("location")))
				{
					XmlElement copy = (XmlElement)xOut.AppendChild(doc.ImportNode(sp, true));
					copy.RemoveAttribute("user");
					foreach (XmlElement section in Elements(copy, "section"))
					{
						if (!Matches(request.GetParamValue(M, "s.section"), section.GetAttribute("name")))
							copy.RemoveChild(section);
					}
				}
			}
			reply.AddParamValue(M, "g.content", doc.OuterXml);
		}

		// Rights are stored as rights/module[@name]/right[@name,@cid](description[@language], group[@name,@lastchange] = permission 0/1/2).
		private XmlDocument RightsEnvelope(string sModule, Predicate<string> group, string sRight)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement xOut = (XmlElement)doc.AppendChild(doc.CreateElement("envelope")).AppendChild(doc.CreateElement("out"));
			foreach (XmlElement module in Elements(m_Store.Part("rights"), "module"))
			{
				if (!Matches(sModule, module.GetAttribute("name")))
					continue;
				XmlElement xModule = null;
				foreach (XmlElement right in Elements(module, "right"))
				{
					if (!Matches(sRight, right.GetAttribute("name")))
						continue;
					XmlElement xRight = (XmlElement)doc.ImportNode(right, true);
					foreach (XmlElement g in Elements(xRight, "group"))
					{
						if (!group(g.GetAttribute("name")))
							xRight.RemoveChild(g);
					}
					if (Elements(xRight, "group").Count == 0)
						continue;
					if (xModule == null)
						xModule = (XmlElement)xOut.AppendChild(doc.ImportNode(module, false));
					xModule.AppendChild(xRight);
				}
			}
			return doc;
		}

		private void GetLocalRights(DpuRPCXmlRequest request, DpuRPCXmlReply reply)
		{
			const string M = "GetLocalRights";
			string sGroup = request.GetParamValue(M, "g.group");
			XmlDocument doc = RightsEnvelope(request.GetParamValue(M, "g.module"), g => Matches(sGroup, g), request.GetParamValue(M, "g.right"));
			reply.AddParamValue(M, "g.content", doc.OuterXml);
		}

		private void WriteRightsAsXml(DpuRPCXmlRequest request)
		{
			string sUser = request.GetParamValue("WriteRightsAsXml", "g.user");
			RightsEnvelope("*", g => g == EVERYONE || string.Equals(g, sUser, StringComparison.OrdinalIgnoreCase), "*")
				.Save(request.GetParamValue("WriteRightsAsXml", "g.filename"));
		}

		// g.tags are the page's row tags "module¶group¶right¶__COMMAND__¶cid".
		private void PerformLocalRights(DpuRPCXmlRequest request)
		{
			const string M = "PerformLocalRights";
			string sAction = request.GetParamValue(M, "g.action");
			if (sAction != "remove")
				throw new DpuException(m_sModuleName, M, "unknown action " + sAction, ErrorCode.INVALID_PARAM);
			foreach (string sTag in request.GetParamValues(M, "g.tags"))
			{
				string[] t = sTag.Split('¶');
				XmlElement module = Child(m_Store.Part("rights"), "module", t[0], false);
				XmlElement right = module == null ? null : Child(module, "right", t[2], false);
				XmlElement group = right == null ? null : Child(right, "group", t[1], false);
				if (group == null)
					continue;
				right.RemoveChild(group);
				if (Elements(right, "group").Count == 0)
					module.RemoveChild(right);
				if (Elements(module, "right").Count == 0)
					module.ParentNode.RemoveChild(module);
			}
			m_Store.Save();
		}

		// The rights fetched from a server (g.content, an envelope) replace the local ones.
		private void AdjustRights(DpuRPCXmlRequest request)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(request.GetParamValue("AdjustRights", "g.content"));
			XmlElement rights = m_Store.Part("rights");
			rights.RemoveAll();
			foreach (XmlElement module in Elements(doc.SelectSingleNode("envelope/out"), "module"))
				rights.AppendChild(m_Store.Doc.ImportNode(module, true));
			m_Store.Save();
		}

		// Each new user is allowed every right of the module; a module without rights gets one right named after it.
		private void CreateDpuUserRights(DpuRPCXmlRequest request)
		{
			const string M = "CreateDpuUserRights";
			string sModule = request.GetParamValue(M, "g.module");
			XmlElement module = Child(m_Store.Part("rights"), "module", sModule, true);
			if (Elements(module, "right").Count == 0)
				Child(module, "right", sModule, true).SetAttribute("cid", "0");
			foreach (string sUser in request.GetParamValues(M, "g.users"))
			{
				foreach (XmlElement right in Elements(module, "right"))
				{
					if (Elements(right, "group").Exists(g => string.Equals(g.GetAttribute("name"), sUser, StringComparison.OrdinalIgnoreCase)))
						continue;
					XmlElement group = Child(right, "group", sUser, true);
					group.SetAttribute("lastchange", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc));
					group.InnerText = "1";
				}
			}
			m_Store.Save();
		}

		// Nothing is registered here: no licence, no keys, and registration is refused.
		private void GetRegisterData(DpuRPCXmlReply reply)
		{
			const string M = "GetRegisterData";
			reply.AddParamValue(M, "r.CanRegister", false);
			reply.AddParamValue(M, "r.RemainingDays", "0");
			reply.AddParamValue(M, "r.WindowsID", "");
			reply.AddParamValue(M, "r.MacAddress", MacAddress());
			reply.AddParamValue(M, "r.Random", m_Store.Setting("random"));
			foreach (string s in new string[] { "r.ProductKey", "r.ActivationKey", "r.HardLockID", "r.SoftLockID", "r.currentlic", "r.changedlic" })
				reply.AddParamValue(M, s, "");
		}

		private static string MacAddress()
		{
			foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback && ni.GetPhysicalAddress().GetAddressBytes().Length > 0)
					return BitConverter.ToString(ni.GetPhysicalAddress().GetAddressBytes());
			}
			return string.Empty;
		}

		private void SetLicense(DpuRPCXmlRequest request, DpuRPCXmlReply reply)
		{
			foreach (string sKey in request.GetParamValues("SetLicense", "g.keys"))
			{
				ErrorCode code = sKey.Length == 39 && sKey.Split('-').Length == 8 ? ErrorCode.DPUIF_ERROR_WRONG_KEY : ErrorCode.DPUIF_ERROR_BAD_KEY;
				reply.AddParamValue("SetLicense", "g.result", string.Format("{0}¶{1}", (int)code, sKey));
			}
		}
	}
}
