using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml;
using RentaRo.Common.Enums;
using RentaRo.DpuPipe;
using RentaRo.DpuRPC;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using RentaRo.HelpClasses;
using RentaRo.NamedPipes;

namespace RentaRo.LocalStorage
{
	// The rights in the local server's store, over the pipe. Requests (each with g.user):
	//   GetLocalRights {g.module, g.group, g.right} -> g.content: "<envelope><out><module name><right name cid>
	//     <description language>..</description><group name lastchange>permission</group></right></module></out></envelope>"
	//   PerformLocalRights {g.action "remove", g.tags[] "module¶group¶right¶0¶cid"}
	//   AdjustRights {g.content}: the local rights are replaced by the given envelope
	//   CreateDpuUserRights {g.module, g.users[]}: each user gets the module's rights as a group
	// Publish and adjust talk to the chosen server through the client library (005), loaded by name
	// because it builds on this library.
	public class DpuLocalRightsProvider
	{
		private const string ACTOR = "DpuLocalRightsProvider";

		public XmlDocument GetLocalRights(string sModule, string sGroup, string sRight)
		{
			DpuRPCXmlRequest request = NewRequest("GetLocalRights");
			request.AddParamValue("GetLocalRights", "g.module", sModule);
			request.AddParamValue("GetLocalRights", "g.group", sGroup);
			request.AddParamValue("GetLocalRights", "g.right", sRight);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(Post(request).GetParamValue("GetLocalRights", "g.content"));
			return doc;
		}

		// "remove" deletes the tagged rights locally; "publish" sends them to the server, where the
		// tag's fourth field is the adjust info.
		public void PerformLocalRights(StringArray tags, string sAction, string sHost, string sPort, string sTechnology)
		{
			if (sAction == "publish")
			{
				XmlDocument control = new XmlDocument();
				XmlElement xIn = (XmlElement) control.AppendChild(control.CreateElement("control")).AppendChild(control.CreateElement("in"));
				foreach (string sTag in tags.ToStringArray())
				{
					string[] t = sTag.Split('¶');
					XmlElement publish = (XmlElement) xIn.AppendChild(control.CreateElement("publish"));
					publish.SetAttribute("module", t[0]);
					publish.SetAttribute("group", t[1]);
					publish.SetAttribute("rightid", t[2]);
					publish.SetAttribute("adjustinfo", t[3]);
				}
				XmlNode rights = GetLocalRights("*", "*", "*").SelectSingleNode("envelope/out");
				CallServer(sHost, sPort, sTechnology, "PublishRights", Environment.MachineName, Environment.UserName, rights, control.DocumentElement);
				return;
			}
			DpuRPCXmlRequest request = NewRequest("PerformLocalRights");
			request.AddParamValue("PerformLocalRights", "g.action", sAction);
			request.AddParamValue("PerformLocalRights", "g.tags", tags.ToStringArray());
			Post(request);
		}

		// The server's rights (rights/right[@module,@name,@cid,@group,@permission,@lastchange] and
		// descriptions/description[@module,@name,@language]) replace the local ones. The connection
		// type is not needed by the client library.
		public void AdjustRights(string sHost, string sPort, string sConnectionType, string sTechnology)
		{
			object[] args = CallServer(sHost, sPort, sTechnology, "GetRights", Environment.MachineName, Environment.UserName, "*", "*", "*", "*", new XmlDocument());
			XmlDocument server = (XmlDocument) args[6];
			XmlDocument doc = new XmlDocument();
			XmlElement xOut = (XmlElement) doc.AppendChild(doc.CreateElement("envelope")).AppendChild(doc.CreateElement("out"));
			foreach (XmlElement r in server.SelectNodes("//right[@module]"))
			{
				XmlElement right = Child(Child(xOut, "module", r.GetAttribute("module"), true), "right", r.GetAttribute("name"), true);
				right.SetAttribute("cid", r.GetAttribute("cid"));
				XmlElement group = Child(right, "group", r.GetAttribute("group"), true);
				group.SetAttribute("lastchange", r.GetAttribute("lastchange"));
				group.InnerText = r.GetAttribute("permission");
			}
			foreach (XmlElement d in server.SelectNodes("//description[@module]"))
			{
				XmlElement right = Child(Child(xOut, "module", d.GetAttribute("module"), false), "right", d.GetAttribute("name"), false);
				if (right == null)
					continue;
				XmlElement description = (XmlElement) right.PrependChild(doc.CreateElement("description"));
				description.SetAttribute("language", d.GetAttribute("language"));
				description.InnerText = d.InnerText;
			}
			DpuRPCXmlRequest request = NewRequest("AdjustRights");
			request.AddParamValue("AdjustRights", "g.content", doc.OuterXml);
			Post(request);
		}

		public void CreateDpuUserRights(string sModule, string[] users)
		{
			DpuRPCXmlRequest request = NewRequest("CreateDpuUserRights");
			request.AddParamValue("CreateDpuUserRights", "g.module", sModule);
			request.AddParamValue("CreateDpuUserRights", "g.users", users);
			Post(request);
		}

		// Every request opens its own pipe connection, so nothing is left open here.
		public void CloseConnection()
		{
		}

		private static XmlElement Child(XmlElement parent, string sTag, string sName, bool fCreate)
		{
			if (parent == null)
				return null;
			foreach (XmlNode n in parent.ChildNodes)
			{
				if (n.Name == sTag && ((XmlElement) n).GetAttribute("name") == sName)
					return (XmlElement) n;
			}
			if (!fCreate)
				return null;
			XmlElement e = (XmlElement) parent.AppendChild(parent.OwnerDocument.CreateElement(sTag));
			e.SetAttribute("name", sName);
			return e;
		}

		// Calls sFunction on a DpuProxyLayerWCF.Proxies.DpuServiceClient of the server; returns the
		// arguments (ref results included). The client's own exceptions (DpuException) pass unchanged.
		private static object[] CallServer(string sHost, string sPort, string sTechnology, string sFunction, params object[] args)
		{
			Type t = Type.GetType("DpuProxyLayerWCF.Proxies.DpuServiceClient, DpuProxyLayerWCF", true);
			WS_TECHNOLOGY_TYPE tech = String.Equals(sTechnology, "WSE", StringComparison.OrdinalIgnoreCase) ? WS_TECHNOLOGY_TYPE.WSE : WS_TECHNOLOGY_TYPE.WCF;
			object client = Activator.CreateInstance(t, tech, sHost, Int32.Parse(sPort), "DEM");
			try
			{
				t.InvokeMember(sFunction, BindingFlags.InvokeMethod, null, client, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			finally
			{
				t.InvokeMember("Close", BindingFlags.InvokeMethod, null, client, null);
			}
			return args;
		}

		private static DpuRPCXmlRequest NewRequest(string sMethod)
		{
			DpuRPCXmlRequest request = new DpuRPCXmlRequest();
			request.AddParamValue(sMethod, "g.user", Environment.UserName);
			return request;
		}

		// A missing pipe becomes DPU_E_NOPIPE, a fault reply its own code and text.
		private static DpuRPCXmlReply Post(DpuRPCXmlRequest request)
		{
			string sMethod = request.GetMethodName(0);
			DpuRPCXmlReply reply;
			try
			{
				reply = DpuPipeConnection.Post(request);
			}
			catch (NamedPipeIOException e)
			{
				throw new DpuException(ACTOR, sMethod, e.Message, ErrorCode.DPU_E_NOPIPE);
			}
			ErrorCode code = ErrorCode.OK;
			string sFault = String.Empty;
			if (reply.GetFault(sMethod, ref code, ref sFault))
				throw new DpuException(ACTOR, sMethod, sFault, code);
			return reply;
		}
	}
}
