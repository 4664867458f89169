/*
 * Handles the server's XML RPC requests by serving "GetHardlockInformation" itself and passing
 * every other method on to the base request manager. Switcher parses the request and rejects it
 * with a status fault while the thread is initializing, shutting down or adjusting. Otherwise it
 * marks the thread Busy, dispatches, and returns it to Idle. The license data comes from the
 * DpuService host that SetServiceHost stores, so that call must come first for the hardlock reply
 * to carry values.
 */
using System;
using System.Xml;

using RentaRo.DpuRPC;
using RentaRo.DpuPipe;
using RentaRo.ErrorCodes;
using RentaRo.HelpClasses;
using RentaRo.License;
using RentaRo.LocalStorage;
using RentaRo.Logging;

namespace DpuWebServiceLayerWCF.DpuServerLayer
{
	public class DpuServerRequestManager : DpuRequestManager
	{
		#region private members
		private DpuService _serviceHost = null;
		#endregion private members

		#region public methods
		/// <summary>
		/// The module name depends only on the console flag: "DpuServerConsole" when console output
		/// is on, otherwise "DpuServer".
		/// </summary>
		public DpuServerRequestManager( DpuLogManager LogMgr, bool fConsoleOutput ) : base(LogMgr, fConsoleOutput)
		{
			if( fConsoleOutput )
			{
				m_sModuleName = "DpuServerConsole";
			}
			else
			{
				m_sModuleName = "DpuServer";
			}
		}

		public override void SetServiceHost(object host)
		{
			try
			{
				// The "as" cast leaves _serviceHost null when host is not a DpuService;
				// GetHardlockInformation then returns a reply with no parameters.
				_serviceHost = host as DpuService;
			}
			catch { }
		}

		public override ErrorCode Switcher(string sRequest, ref string sReply, bool f2nd, uint uiPipeNo)
		{
			ErrorCode ec = ErrorCode.NoError;
			DpuRPCXmlRequest request = new DpuRPCXmlRequest();
			DpuRPCXmlReply  reply    = new DpuRPCXmlReply();
			bool            fDone    = false;
			try
			{
				request.DeSerialize(sRequest);
				Status eThreadStatus = GetStatus();
				// Only these three states are refused here; any other state, Busy included, goes
				// on to handle the request.
				if ((eThreadStatus != Status.Initializing) && (eThreadStatus != Status.ShuttingDown) && (eThreadStatus != Status.Adjusting))
				{
					SetStatus(Status.Busy);
					RequestToConsole(request, m_fConsoleOutput, uiPipeNo);
					if (request.GetMethodCount() > 0)
					{
						// Only the first method in the request decides the dispatch, even when the
						// request names more than one.
						string sMethod = request.GetMethodName(0);
						reply.SetMethodName(sMethod);
						if (sMethod == "GetHardlockInformation")
						{
							reply = GetHardlockInformation(ref request);
						}
						else
						{
							// The original raw request string is handed to the base class with
							// f2nd set, and the base writes sReply itself. fDone then suppresses
							// the local console echo and the serialization at the end, so the base
							// reply is not overwritten.
							ec = base.Switcher(sRequest, ref sReply, true, uiPipeNo);
							fDone = true;
						}
					}
					else
					{
						reply.SetFault("undef", ErrorCode.NoMethod, "no method defined");
					}
					if (!fDone)
					{
						ReplyToConsole(ref reply, m_fConsoleOutput, uiPipeNo);
					}
					// The status may have become Adjusting while the request ran; it is kept so
					// that later requests are rejected with DpuIsAdjusting instead of being
					// served.
					if (GetStatus() != Status.Adjusting)
					{
						SetStatus(Status.Idle);
					}
				}
				else
				{
					switch (eThreadStatus)
					{
          case Status.Initializing:
            {
              reply.SetFault(request.GetMethodName(0), ErrorCode.DpuIsInitializing, "TXT_STATUS_INITIALIZING");
              ec = ErrorCode.DpuIsInitializing;
              break;
            }
          case Status.ShuttingDown:
            {
              reply.SetFault(request.GetMethodName(0), ErrorCode.DpuIsShuttingDown, "TXT_STATUS_SHUTTINGDOWN");
              ec = ErrorCode.DpuIsShuttingDown;
              break;
            }
          case Status.Adjusting:
            {
              reply.SetFault(request.GetMethodName(0), ErrorCode.DpuIsAdjusting, "TXT_STATUS_ADJUSTING");
              ec = ErrorCode.DpuIsAdjusting;
              break;
            }
          case Status.Busy:
          default:
            {
              reply.SetFault(request.GetMethodName(0), ErrorCode.DpuThreadIsBusy, "TXT_STATUS_BUSY");
              ec = ErrorCode.DpuThreadIsBusy;
              break;
            }
					}
					ReplyToConsole(ref reply, m_fConsoleOutput, uiPipeNo);
				}
			}
			catch (XmlException xex)
			{
				string xMessage = base.FormatError(xex.Message);
				reply.SetFault("undef", ErrorCode.XmlError, xMessage);
				ReplyToConsole(ref reply, m_fConsoleOutput, uiPipeNo);
				if (GetStatus() == Status.Busy)
				{
					SetStatus(Status.Idle);
				}
			}
			catch (Exception ex)
			{
				string xMessage = base.FormatError(ex.Message);
				reply.SetFault("undef", ErrorCode.XmlError, xMessage);
				ReplyToConsole(ref reply, m_fConsoleOutput, uiPipeNo);
				if (GetStatus() == Status.Busy)
				{
					SetStatus(Status.Idle);
				}
			}
			if (!fDone)
			{
				sReply = reply.Serialize();
			}
			return ec;
		}
		#endregion public methods

		#region private methods
		/// <summary>
		/// Fetches every hardlock value through one host call and copies it into a reply parameter
		/// under a "g." key. Values the host leaves unchanged keep their defaults, such as 0,
		/// false, -1 for the position and an empty string.
		/// </summary>
		private DpuRPCXmlReply GetHardlockInformation(ref DpuRPCXmlRequest request)
		{
			DpuRPCXmlReply reply = new DpuRPCXmlReply();
			if (_serviceHost != null)
			{
				LicenseSlot._LicTypeVector licType = LicenseSlot._LicTypeVector.LIC_NONE;
				uint pnNumber = 0;
				uint pnType = 0;
				uint pnSubType = 0;
				uint pnDaysLeft = 0;
				uint pnDaysMax = 0;
				uint pnScansLeft = 0;
				uint pnScansMax=0;
				uint pnVersionMin = 0;
				uint pnVersionMax = 0;
				bool pfInUse = false;
				int pnFirstPosition = -1;
				string psRandom = "";
				_serviceHost.GetHardlockInformation(ref licType,ref pnType,ref pnSubType,ref pnNumber,ref pnDaysLeft,ref pnDaysMax,ref pnScansLeft,ref pnScansMax, 
																						ref pnVersionMin, ref pnVersionMax,ref pfInUse,ref pnFirstPosition,ref psRandom);

				reply.AddParamValue("GetHardlockInformation", "g.lictype", (int)licType);
				reply.AddParamValue("GetHardlockInformation", "g.number", pnNumber);
				reply.AddParamValue("GetHardlockInformation", "g.type",	pnType);
				reply.AddParamValue("GetHardlockInformation", "g.subtype", pnSubType);
				reply.AddParamValue("GetHardlockInformation", "g.daysleft", pnDaysLeft);
				reply.AddParamValue("GetHardlockInformation", "g.daysmax", pnDaysMax);
				reply.AddParamValue("GetHardlockInformation", "g.scanleft", pnScansLeft);
				reply.AddParamValue("GetHardlockInformation", "g.scansmax", pnScansMax);
				reply.AddParamValue("GetHardlockInformation", "g.versionmin", pnVersionMin);
				reply.AddParamValue("GetHardlockInformation", "g.versionmax", pnVersionMax);
				reply.AddParamValue("GetHardlockInformation", "g.inuse", pfInUse);
				reply.AddParamValue("GetHardlockInformation", "g.hardlockposition", pnFirstPosition);
				reply.AddParamValue("GetHardlockInformation", "g.random", psRandom);
			}
			return reply;
		}
		#endregion private methods
	}
}
