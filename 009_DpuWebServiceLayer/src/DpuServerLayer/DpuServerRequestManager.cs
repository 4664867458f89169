/*
 * Handles one raw XML RPC request arriving on a pipe. It parses the request, checks the shared
 * server status, answers GetHardlockInformation itself and hands every other method to the base
 * DpuRequestManager.Switcher. Requests are refused with a fault only while the status is
 * INITIALIZING, SHUTTINGDOWN or ADJUSTING. In any other status, BUSY included, the request is
 * processed with the status set to BUSY, and the status goes back to READY afterwards unless an
 * adjustment has started. Hardlock data comes from the DpuService registered through
 * SetServiceHost, so that call must come before a GetHardlockInformation request, or the reply
 * carries no values.
 */
using System;
using System.Xml;
using RentaRo;
using RentaRo.Logging;
using RentaRo.LocalStorage;
using RentaRo.ErrorCodes;
using RentaRo.Messaging;
using RentaRo.HelpClasses;
using RentaRo.Exceptions;
using RentaRo.DpuPipe;
using RentaRo.DpuRPC;
using RentaRo.License;

namespace DpuWebServiceLayer.DpuServerLayer
{
    #region DpuServerRequestManager

    /// <summary>
    /// Server-side request manager that adds a locally answered hardlock query on top of the
    /// dispatching in DpuRequestManager.
    /// </summary>
    public class DpuServerRequestManager : DpuRequestManager
    {
        /// <summary>
        /// Set by SetServiceHost and null until then; while it is null, GetHardlockInformation
        /// answers with a reply that has no parameters.
        /// </summary>
        private DpuService _serviceHost = null;

        #region constructors/destructors

        /// <summary>
        /// The console flag goes to the base class and also picks the module name, DpuServerConsole
        /// or DpuServer.
        /// </summary>
        public DpuServerRequestManager(DpuLogManager LogMgr, bool fConsoleOutput)
            : base(LogMgr, fConsoleOutput)
        {
            if (fConsoleOutput)
            {
                m_sModuleName = "DpuServerConsole";
            }
            else
            {
                m_sModuleName = "DpuServer";
            }
        }

        #endregion

        /// <summary>
        /// The as cast turns any object that is not a DpuService, and null itself, into a null
        /// _serviceHost instead of throwing.
        /// </summary>
        public override void SetServiceHost(object host)
        {
            try
            {
                _serviceHost = host as DpuService;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns NO_ERROR for requests answered here, including faults for a request without
        /// methods and for a parse failure; a status fault returns the matching error code, and a
        /// delegated method returns whatever the base Switcher returns. sReply is written by this
        /// method except for delegated methods, where the base call fills it.
        /// </summary>
        public override ErrorCode Switcher(string sRequest, ref string sReply, bool f2nd, uint uiPipeNo)
        {
            ErrorCode ret = ErrorCode.NO_ERROR;

            DpuRPCXmlRequest request = new DpuRPCXmlRequest();
            DpuRPCXmlReply reply = new DpuRPCXmlReply();
            // Set once a method has been delegated; it stops this method from logging and
            // serializing its own reply, because the base Switcher was given sReply to fill.
            bool fSpecialCase = false;
            // Records that this call set BUSY, so the catch blocks reset the status only for a
            // request that changed it; a failure inside DeSerialize happens before the status
            // check and leaves the status untouched.
            bool fBusySet = false;

            try
            {

                // Xml-Request erzeugen
                request.DeSerialize(sRequest);


                // check status
                Status state = GetStatus();


                // BUSY passes this test, so a request that arrives while another is being
                // processed is still handled rather than refused.
                if ((state != Status.ADJUSTING) && (state != Status.INITIALIZING) && (state != Status.SHUTTINGDOWN))
                {
                    SetStatus(Status.BUSY);
                    fBusySet = true;
                    RequestToConsole(request, m_fConsoleOutput, uiPipeNo);
                    // A request without any method gets a SYSTEM_ERROR fault under the method name
                    // undef instead of being dispatched.
                    if (request.GetMethodCount() > 0)
                    {
                        // Only the first method of the request is dispatched; any further methods
                        // are not examined here.
                        string sMethodName = request.GetMethodName((uint)0);

                        reply.SetMethodName(sMethodName);

                        // The hardlock branch replaces reply with the new reply built from the
                        // host's license data.
                        if (sMethodName == "GetHardlockInformation")
                            reply = GetHardlockInformation(ref request);
                        else
                        {
                            // The raw request string is passed on, so the base class parses it
                            // again; f2nd is passed as true whatever value this method received.
                            ret = base.Switcher(sRequest, ref sReply, true, uiPipeNo);
                            fSpecialCase = true;
                        }
                    }
                    else
                        reply.SetFault("undef", ErrorCode.SYSTEM_ERROR, "no method defined");
                    
                    if (fSpecialCase == false)
                        ReplyToConsole(ref reply, m_fConsoleOutput, uiPipeNo);



                    // An adjustment that began while this request ran keeps priority: the status
                    // stays ADJUSTING instead of being overwritten with READY.
                    if (GetStatus() != Status.ADJUSTING)
                        SetStatus(Status.READY);
                }
                else
                {
                    // Each blocking status produces a fault that names the request's first method
                    // and carries a text key such as TXT_STATUS_ADJUSTING, and the same error code
                    // is returned.
                    switch (state)
                    {
                        case Status.INITIALIZING:
                            reply.SetFault(request.GetMethodName((uint)0), ErrorCode.COMMUNICATION_SERVER_INITIALIZING, "TXT_STATUS_INITIALIZING");
                            ret = ErrorCode.COMMUNICATION_SERVER_INITIALIZING;
                            break;
                        case Status.SHUTTINGDOWN:
                            reply.SetFault(request.GetMethodName((uint)0), ErrorCode.COMMUNICATION_SERVER_SHUTTINGDOWN, "TXT_STATUS_SHUTTINGDOWN");
                            ret = ErrorCode.COMMUNICATION_SERVER_SHUTTINGDOWN;
                            break;
                        case Status.ADJUSTING:
                            reply.SetFault(request.GetMethodName((uint)0), ErrorCode.COMMUNICATION_BLOCKADE_INVOLVED, "TXT_STATUS_ADJUSTING");
                            ret = ErrorCode.COMMUNICATION_BLOCKADE_INVOLVED;
                            break;
                        case Status.BUSY:
                        default:
                            reply.SetFault(request.GetMethodName((uint)0), ErrorCode.COMMUNICATION_SERVER_BUSY, "TXT_STATUS_BUSY");
                            ret = ErrorCode.COMMUNICATION_SERVER_BUSY;
                            break;
                    }

                    ReplyToConsole(ref reply, m_fConsoleOutput, uiPipeNo);
                }

            }
            catch (XmlException XmlEx)
            {
                string str = FormatError(XmlEx.Message);
                reply.SetFault("undef", ErrorCode.HTTP_BAD_REQUEST, str);
                ReplyToConsole(ref reply, m_fConsoleOutput, uiPipeNo);
                // After a malformed request the status returns to READY only if this request set
                // it to BUSY and no adjustment started meanwhile.
                if (fBusySet && GetStatus() != Status.ADJUSTING)
                    SetStatus(Status.READY);
            }
            catch (Exception ex)
            {
                string str = FormatError(ex.Message);

                reply.SetFault("undef", ErrorCode.HTTP_BAD_REQUEST, str);
                ReplyToConsole(ref reply, m_fConsoleOutput, uiPipeNo);

                if (fBusySet && GetStatus() != Status.ADJUSTING)
                    SetStatus(Status.READY);
            }


            // For delegated methods the base Switcher has already filled sReply, and it must not
            // be overwritten with the local reply.
            if (fSpecialCase == false)
                sReply = reply.Serialize();

            return ret;
        }


        /// <summary>
        /// Fills locals with defaults, lets the host overwrite them through ref parameters, and
        /// copies each one into the reply under a fixed g. key. Any value the host leaves unchanged
        /// is sent with its default; for example, g.hardlockposition stays -1. Without a host the
        /// reply carries neither parameters nor a fault.
        /// </summary>
        private DpuRPCXmlReply GetHardlockInformation(ref DpuRPCXmlRequest request)
        {
            DpuRPCXmlReply reply = new DpuRPCXmlReply();

            if (_serviceHost != null)
            {
                LicenseSlot._LicTypeVector liclic_lictype = 0;
                uint g_licnum = 0;
                uint liclic_type = 0;
                uint liclic_subtype = 0;
                uint liclic_daysleft = 0;
                uint liclic_daysmax = 0;
                uint liclic_scansleft = 0;
                uint liclic_scansmax = 0;
                uint liclic_add_client_version_min = 0;
                uint liclic_add_client_version_max = 0;
                bool liclic_inuse = false;
                int liclic_hardlockposition = -1;
                string liclic_random = "";


                _serviceHost.GetHardlockInformation(ref liclic_lictype, ref liclic_type, ref liclic_subtype, ref g_licnum, ref liclic_daysleft, 
                                                    ref liclic_daysmax, ref liclic_scansleft, ref liclic_scansmax,
                                                    ref liclic_add_client_version_min, ref liclic_add_client_version_max,
                                                    ref liclic_inuse, ref liclic_hardlockposition,
                                                    ref liclic_random);





                reply.AddParamValue("GetHardlockInformation", "g.lictype", (int)liclic_lictype);
                reply.AddParamValue("GetHardlockInformation", "g.number", g_licnum);
                reply.AddParamValue("GetHardlockInformation", "g.type", liclic_type);
                reply.AddParamValue("GetHardlockInformation", "g.subtype", liclic_subtype);
                reply.AddParamValue("GetHardlockInformation", "g.daysleft", liclic_daysleft);
                reply.AddParamValue("GetHardlockInformation", "g.daysmax", liclic_daysmax);
                reply.AddParamValue("GetHardlockInformation", "g.scanleft", liclic_scansleft);
                reply.AddParamValue("GetHardlockInformation", "g.scansmax", liclic_scansmax);
                reply.AddParamValue("GetHardlockInformation", "g.versionmin", (uint)liclic_add_client_version_min);
                reply.AddParamValue("GetHardlockInformation", "g.versionmax", (uint)liclic_add_client_version_max);
                reply.AddParamValue("GetHardlockInformation", "g.inuse", liclic_inuse);
                reply.AddParamValue("GetHardlockInformation", "g.hardlockposition", liclic_hardlockposition);
                reply.AddParamValue("GetHardlockInformation", "g.random", liclic_random);

            }

            return reply;
        }


    }
    #endregion
}
