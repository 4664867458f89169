using System;
using System.Xml;
using RentaRo.DpuPipe;
using RentaRo.DpuRPC;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using RentaRo.NamedPipes;

namespace RentaRo.Profiles
{
	// The subprofiles in the local server's store, over the pipe: GetLocalProfiles {g.user, g.category,
	// s.name, s.version, s.type, s.section} -> g.content: "<envelope><out><subprofile name version type
	// location><section name>..<key name>value</key>..</section></subprofile></out></envelope>".
	public class DpuLocalProfilesProvider
	{
		// The first two arguments are not used here (callers pass null); "*" matches everything.
		public XmlDocument GetLocalProfiles(object o1, object o2, string sCategory, string sName, string sVersion, string sType, string sSection)
		{
			DpuRPCXmlRequest request = new DpuRPCXmlRequest();
			request.AddParamValue("GetLocalProfiles", "g.user", Environment.UserName);
			request.AddParamValue("GetLocalProfiles", "g.category", sCategory);
			request.AddParamValue("GetLocalProfiles", "s.name", sName);
			request.AddParamValue("GetLocalProfiles", "s.version", sVersion);
			request.AddParamValue("GetLocalProfiles", "s.type", sType);
			request.AddParamValue("GetLocalProfiles", "s.section", sSection);
			DpuRPCXmlReply reply;
			try
			{
				reply = DpuPipeConnection.Post(request);
			}
			catch (NamedPipeIOException e)
			{
				throw new DpuException("DpuLocalProfilesProvider", "GetLocalProfiles", e.Message, ErrorCode.DPU_E_NOPIPE);
			}
			ErrorCode code = ErrorCode.OK;
			string sFault = String.Empty;
			if (reply.GetFault("GetLocalProfiles", ref code, ref sFault))
				throw new DpuException("DpuLocalProfilesProvider", "GetLocalProfiles", sFault, code);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(reply.GetParamValue("GetLocalProfiles", "g.content"));
			return doc;
		}
	}
}
