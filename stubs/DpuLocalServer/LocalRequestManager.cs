// Stand-in for the product's local DPU server: answers the pipe requests of the local tools on its own store.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Xml;
using DpuLocalServerLayer;
using RentaRo.DpuPipe;
using RentaRo.DpuRPC;
using RentaRo.ErrorCodes;
using RentaRo.Exceptions;
using RentaRo.LocalStorage;
using RentaRo.Logging;

namespace DpuLocalServer
{
	public partial class LocalRequestManager : DpuRequestManager
	{
		private const string EVERYONE = "__@EVERYONE@__";
		private LocalStore m_Store;
		private ProcessDataMgr m_Processes = new ProcessDataMgr();
		private HashSet<int> m_Busy = new HashSet<int>();
		private int m_nPingSuccess;
		private int m_nPingFaults;
		private DateTime m_dtLastPingAttempt;
		private DateTime m_dtLastPingSuccess;

		public LocalRequestManager(DpuLogManager LogMgr, bool fConsoleOutput, LocalStore store)
			: base(LogMgr, fConsoleOutput)
		{
			m_sModuleName = "DpuLocalServer";
			m_Store = store;
		}

		// Answers its own methods; the rest goes to the base, which forwards it to the server's pipe.
		public override ErrorCode Switcher(string sRequest, ref string sReply, bool f2nd, uint uiPipeNo)
		{
			ErrorCode ret = ErrorCode.NO_ERROR;
			DpuRPCXmlRequest request = new DpuRPCXmlRequest();
			DpuRPCXmlReply reply = new DpuRPCXmlReply();
			string sMethod = "undef";
			int nPID = 0;
			bool fForward = false;
			try
			{
				request.DeSerialize(sRequest);
				if (request.GetMethodCount() == 0)
					throw new DpuException(m_sModuleName, "Switcher", "no method defined", ErrorCode.SYSTEM_ERROR);
				sMethod = request.GetMethodName(0);
				Status state = GetStatus();
				if (state == Status.INITIALIZING)
					throw new DpuException(m_sModuleName, sMethod, "TXT_STATUS_INITIALIZING", ErrorCode.COMMUNICATION_SERVER_INITIALIZING);
				if (state == Status.SHUTTINGDOWN)
					throw new DpuException(m_sModuleName, sMethod, "TXT_STATUS_SHUTTINGDOWN", ErrorCode.COMMUNICATION_SERVER_SHUTTINGDOWN);
				if (state == Status.ADJUSTING)
					throw new DpuException(m_sModuleName, sMethod, "TXT_STATUS_ADJUSTING", ErrorCode.COMMUNICATION_BLOCKADE_INVOLVED);
				RequestToConsole(request, m_fConsoleOutput, uiPipeNo);
				nPID = ClientBegin(request, sMethod);
				reply.SetMethodName(sMethod);
				lock (m_Store)
				{
					switch (sMethod)
					{
						case "ServerStatus": ServerStatus(reply); break;
						case "GetCVariableList": GetCVariableList(reply); break;
						case "DeleteCVariable": ChangeCVariables(request, sMethod, true); break;
						case "ResetCVariable": ChangeCVariables(request, sMethod, false); break;
						case "GetValue": GetValue(request, reply); break;
						case "SetValue": SetValue(request); break;
						case "GetLocalProfiles": GetLocalProfiles(request, reply); break;
						case "GetLocalRights": GetLocalRights(request, reply); break;
						case "PerformLocalRights": PerformLocalRights(request); break;
						case "CreateDpuUserRights": CreateDpuUserRights(request); break;
						case "AdjustRights": AdjustRights(request); break;
						case "WriteRightsAsXml": WriteRightsAsXml(request); break;
						case "GetRegisterData": GetRegisterData(reply); break;
						case "SetLicense": SetLicense(request, reply); break;
						default: fForward = true; break;
					}
				}
				if (fForward)
					return base.Switcher(sRequest, ref sReply, f2nd, uiPipeNo);
			}
			catch (DpuException ex)
			{
				ret = ex.ErrorCode;
				reply.SetFault(sMethod, ret, ex.Message);
			}
			catch (Exception ex)
			{
				ret = ex is XmlException ? ErrorCode.HTTP_BAD_REQUEST : ErrorCode.SYSTEM_ERROR;
				reply.SetFault(sMethod, ret, FormatError(ex.Message));
			}
			finally
			{
				lock (m_Busy)
					m_Busy.Remove(nPID);
			}
			ReplyToConsole(ref reply, m_fConsoleOutput, uiPipeNo);
			sReply = reply.Serialize();
			return ret;
		}

		// A request naming its process registers that process as a client, busy until answered.
		private int ClientBegin(DpuRPCXmlRequest request, string sMethod)
		{
			int nPID;
			if (!int.TryParse(request.GetParamValue(sMethod, "g.processid"), out nPID) || nPID == 0)
				return 0;
			lock (m_Busy)
			{
				m_Processes.SetProfileName(nPID, request.GetParamValue(sMethod, "s.name"), request.GetParamValue(sMethod, "s.version"));
				m_Busy.Add(nPID);
			}
			return nPID;
		}

		private void ServerStatus(DpuRPCXmlReply reply)
		{
			const string M = "ServerStatus";
			reply.AddParamValue(M, "g.module", m_sModuleName);
			reply.AddParamValue(M, "g.machine", Environment.MachineName);
			reply.AddParamValue(M, "g.ip", HostIP(Dns.GetHostName()));
			reply.AddParamValue(M, "g.version", Assembly.GetExecutingAssembly().GetName().Version.ToString());
			reply.AddParamValue(M, "g.versioncompatible", true);
			reply.AddParamValue(M, "g.licsubprofiles", "");
			reply.AddParamValue(M, "g.licsoftkeyinfo", "");
			reply.AddParamValue(M, "g.logging", m_Store.Setting("logging") == "1");
			reply.AddParamValue(M, "g.adjustonstart", m_Store.Setting("adjustonstart") == "1");
			reply.AddParamValue(M, "g.casesensitivity", m_Store.Setting("casesensitivity") == "1");
			reply.AddParamValue(M, "g.securerepository", m_Store.Setting("securerepository") == "1");
			reply.AddParamValue(M, "g.serversecuretransmission", m_Store.Setting("securetransmission") == "1");
			reply.AddParamValue(M, "g.timeoutfeedbackclient", m_Store.Setting("timeoutfeedbackclient"));
			reply.AddParamValue(M, "g.storagemode", int.Parse(m_Store.Setting("storagemode")));
			string sHost = m_Store.Setting("remotehost");
			if (sHost.Length > 0)
			{
				int nPort;
				int.TryParse(m_Store.Setting("port"), out nPort);
				bool fAvail = Ping(sHost, nPort);
				reply.AddParamValue(M, "g.remotehost", sHost);
				reply.AddParamValue(M, "g.port", nPort);
				reply.AddParamValue(M, "g.baseprotocol", m_Store.Setting("baseprotocol"));
				reply.AddParamValue(M, "g.remoteip", HostIP(sHost));
				reply.AddParamValue(M, "g.pingfaults", m_nPingFaults);
				reply.AddParamValue(M, "g.pingsuccess", m_nPingSuccess);
				reply.AddParamValue(M, "g.lastpingattempt", m_dtLastPingAttempt.ToString());
				reply.AddParamValue(M, "g.lastpingsuccess", m_dtLastPingSuccess.ToString());
				reply.AddParamValue(M, "g.servercurrentavail", fAvail);
			}
			lock (m_Busy)
			{
				foreach (ProcessData pd in m_Processes.Values)
				{
					CLIENTSTATE state = CLIENTSTATE.IDLE;
					if (m_Busy.Contains(pd.ProcessID))
						state = CLIENTSTATE.BUSY;
					else if (!IsRunning(pd.ProcessID))
					{
						state = CLIENTSTATE.TERMINATED;
						m_Processes.Remove(pd.ProcessID);
					}
					reply.AddParamValue(M, "g.clientstate", string.Format("{0}¶{1}", state, pd.ProcessID));
					if (pd.ProfileName.Length > 0)
						reply.AddParamValue(M, "g.currentprofile", string.Format("{0} ({1})", pd.ProfileName, pd.ProfileVersion));
				}
			}
			if (reply.GetParamValueCount(M, "g.clientstate") == 0)
				reply.AddParamValue(M, "g.clientstate", "-1¶0");
		}

		private static bool IsRunning(int nPID)
		{
			try
			{
				return !Process.GetProcessById(nPID).HasExited;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private static string HostIP(string sHost)
		{
			try
			{
				foreach (IPAddress ip in Dns.GetHostAddresses(sHost))
				{
					if (ip.AddressFamily == AddressFamily.InterNetwork)
						return ip.ToString();
				}
			}
			catch (SocketException)
			{
			}
			return string.Empty;
		}

		private bool Ping(string sHost, int nPort)
		{
			m_dtLastPingAttempt = DateTime.UtcNow;
			try
			{
				using (TcpClient client = new TcpClient())
				{
					if (client.ConnectAsync(sHost, nPort).Wait(1000))
					{
						m_nPingSuccess++;
						m_dtLastPingSuccess = m_dtLastPingAttempt;
						return true;
					}
				}
			}
			catch (Exception)
			{
			}
			m_nPingFaults++;
			return false;
		}

		private void GetCVariableList(DpuRPCXmlReply reply)
		{
			foreach (XmlElement cv in Elements(m_Store.Part("cvariables"), "cvariable"))
			{
				reply.AddParamValue("GetCVariableList", "g.names", cv.GetAttribute("name"));
				reply.AddParamValue("GetCVariableList", "g.values", uint.Parse(cv.GetAttribute("value")));
			}
		}

		private void ChangeCVariables(DpuRPCXmlRequest request, string sMethod, bool fDelete)
		{
			List<string> names = new List<string>(request.GetParamValues(sMethod, "name"));
			foreach (XmlElement cv in Elements(m_Store.Part("cvariables"), "cvariable"))
			{
				if (!names.Contains(cv.GetAttribute("name")))
					continue;
				if (fDelete)
					cv.ParentNode.RemoveChild(cv);
				else
					cv.SetAttribute("value", "0");
			}
			m_Store.Save();
		}
	}
}
