/*
 * Forwards profile, sub-profile, rights and SQL requests to a remote DPU service. For most calls
 * it chooses between an older WSE client and a generated WCF client according to
 * m_WSTechnologyType, while the three Mirror methods always use WCF. The public methods either
 * call WCF directly or act as dispatchers. Each *WSE helper builds its own DpuProxyLayer client,
 * connects it non-securely to m_sHost and m_nPort, and delegates. Each WCF path takes a fresh
 * channel from CreateServiceClientWCF, stamps m_dtLastAccessAttempt, times the remote call with a
 * Stopwatch and reports the outcome through SetAccessSuccess or SetAccessFault. WCF failures leave
 * as DpuException, and the channel is torn down in a finally block after every call.
 */
using System;
using System.Xml;
using System.ServiceModel;
using System.Security;
using System.Diagnostics;

using RentaRo;
using RentaRo.Common;
using RentaRo.Common.Enums;
using RentaRo.Exceptions;
using RentaRo.ErrorCodes;
using RentaRo.Crypto;
using DpuProxyLayerWCF.DpuWCFServiceProxy;

namespace DpuProxyLayerWCF.Proxies
{
    public partial class DpuServiceClient
    {
        #region PUBLIC
        
        /// <summary>
        /// Sends one whole profile in transportMedium for sStation and sUser straight over WCF,
        /// with no technology switch and no secure-transmission value. Nothing is returned; success
        /// shows only in SetAccessSuccess, and every failure surfaces as a DpuException.
        /// </summary>
        public void MirrorProfile(string sStation, string sUser, DpuServiceTransProfile transportMedium)
        {
            // A new channel is created for this single call and is not kept, because the finally
            // block aborts it whatever the outcome.
            DpuWCFServiceProxy.DpuServiceClient proxy = CreateServiceClientWCF();

            Stopwatch swTimer = new Stopwatch();
            // Used both as the key for the access statistics and as the source inside any
            // DpuException; the prefix comes from GetType(), so a derived type changes it.
            string sErrorSource = GetType().Name + ".MirrorProfile()";

            try
            {
                // The timer is started inside the try so that every catch can stop it and report
                // how long the failed attempt took.
                swTimer.Start();

                string sMessage = string.Empty;
                // Recorded in UTC before the remote call, so it marks the attempt even when the
                // call then throws.
                m_dtLastAccessAttempt = DateTime.UtcNow;
                proxy.MirrorProfile(sStation, sUser, transportMedium);

                swTimer.Stop();
                // Reached only when the remote call returned without throwing.
                SetAccessSuccess(sErrorSource, swTimer.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                // Only this typed fault keeps the service's own error details;
                // DpuExceptionFactory.Convert maps the fault container into a DpuException instead
                // of the generic communication code used by the handlers below.
                throw DpuExceptionFactory.Convert(exception, _sActor, sErrorSource);
            }
            catch (CommunicationObjectFaultedException exception)
            {
                // Handler order matters: CommunicationObjectFaultedException and FaultException
                // both derive from CommunicationException, and FaultException<T> derives from
                // FaultException, so the more specific handlers must come first or the compiler
                // rejects the later ones.
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (FaultException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                // An untyped SOAP fault keeps only its message text here, reported under
                // E_COMMUNICATION like a transport error.
                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }        
            catch (CommunicationException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (Exception exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                // Anything not caught above, such as a TimeoutException or a null reference raised
                // inside the try, is also reported as E_COMMUNICATION with its message.
                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            finally
            {
                // Abort tears the channel down at once without a graceful shutdown; this runs on
                // the success path and on every failure path alike.
                proxy.Abort();
                proxy.Close();
            }
        }

        /// <summary>
        /// Asks the service to mirror the sub-profiles named in Profiles for sStation and sUser
        /// toward the given destination host, port and server type; nSecure is passed through
        /// unchanged and nothing is validated here.
        /// </summary>
        public void MirrorSubProfiles(string sStation, string sUser, string sDestinationHost, int nDestinationPort, string sDestinationServerType, int nSecure, string[] Profiles, ref string sMessage)
        {
            DpuWCFServiceProxy.DpuServiceClient proxy = CreateServiceClientWCF();

            Stopwatch swTimer = new Stopwatch();
            string sErrorSource = GetType().Name + ".MirrorSubProfiles()";

            try
            {
                swTimer.Start();

                string sMessageDummy = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The service's message output is received into a local variable for this call.
                proxy.MirrorProfiles(sStation, sUser, sDestinationHost, nDestinationPort, sDestinationServerType, nSecure, Profiles, ref sMessageDummy);

                swTimer.Stop();
                SetAccessSuccess(sErrorSource, swTimer.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw DpuExceptionFactory.Convert(exception, _sActor, sErrorSource);
            }
            catch (CommunicationObjectFaultedException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (FaultException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }        
            catch (CommunicationException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (Exception exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            finally
            {
                proxy.Abort();
                proxy.Close();
            }
        }

        /// <summary>
        /// Mirrors a single sub-profile held in transportMedium, using the same channel, timing and
        /// error mapping as MirrorProfile.
        /// </summary>
        public void MirrorSubProfile(string sStation, string sUser, DpuServiceTransSubProfile transportMedium)
        {
            DpuWCFServiceProxy.DpuServiceClient proxy = CreateServiceClientWCF();

            Stopwatch swTimer = new Stopwatch();
            string sErrorSource = GetType().Name + ".MirrorSubProfile()";

            try
            {
                swTimer.Start();

                string sMessage = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // As with MirrorProfile, no secure-transmission value is sent; station and user go
                // through exactly as given.
                proxy.MirrorSubProfile(sStation, sUser, transportMedium);

                swTimer.Stop();
                SetAccessSuccess(sErrorSource, swTimer.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw DpuExceptionFactory.Convert(exception, _sActor, sErrorSource);
            }
            catch (CommunicationObjectFaultedException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (FaultException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }        
            catch (CommunicationException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (Exception exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            finally
            {
                proxy.Abort();
                proxy.Close();
            }        
        }
        
        /// <summary>
        /// Dispatches on m_WSTechnologyType; if it is neither WSE nor WCF, no case matches and the
        /// call returns without contacting any service or raising an error.
        /// </summary>
        public void PublishRights(string sStation, string sUser, XmlNode nodeRights, XmlNode nodeControl)
        {
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    PublishRightsWSE(sStation, sUser, nodeRights, nodeControl);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    PublishRightsWCF(sStation, sUser, nodeRights, nodeControl);
                    break;
            }
        }
  
        /// <summary>
        /// Builds a separate legacy client for each call and connects it with
        /// BaseProtocol.NONSECURE to the same host, port and module as this instance, then forwards
        /// the XML nodes unchanged. No timing or access statistics are recorded on this path.
        /// </summary>
        private void PublishRightsWSE(string sStation, string sUser, XmlNode nodeRights, XmlNode nodeControl)
        {
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient proxy = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);

                proxy.InitConnection(m_sHost, m_nPort, BaseProtocol.NONSECURE, false, -1, true, m_sModule);
                proxy.PublishRights(sStation, sUser, nodeRights, nodeControl);
            }
            catch(Exception exception)
            {
                // Exceptions from the legacy client leave with their original type; they are not
                // converted to DpuException as on the WCF path.
                throw exception;
            }
        }

        /// <summary>
        /// Publishes rights over WCF; the nodes are read, not modified.
        /// </summary>
        private void PublishRightsWCF(string sStation, string sUser, XmlNode nodeRights, XmlNode nodeControl)
        {
            DpuWCFServiceProxy.DpuServiceClient proxy = CreateServiceClientWCF();

            Stopwatch swTimer = new Stopwatch();
            string sErrorSource = GetType().Name + ".PublishRightsWCF()";

            try
            {
                swTimer.Start();

                string sMessage = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // Only InnerXml is sent, meaning each node's children without the node's own tag:
                // for <rights><r/></rights> the service receives "<r/>". A null node throws here
                // and leaves as an E_COMMUNICATION DpuException. The numeric value of
                // m_SecureTransmissionMethod goes first, and the reply message stays in the local
                // sMessage.
                proxy.PublishRights((int)m_SecureTransmissionMethod, sStation, sUser, nodeRights.InnerXml, nodeControl.InnerXml, ref sMessage);

                swTimer.Stop();
                SetAccessSuccess(sErrorSource, swTimer.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw DpuExceptionFactory.Convert(exception, _sActor, sErrorSource);
            }
            catch (CommunicationObjectFaultedException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (FaultException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }        
            catch (CommunicationException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (Exception exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }    
            finally
            {
                proxy.Abort();
                proxy.Close();
            }    
        }    
        
        /// <summary>
        /// Same dispatch rule as PublishRights: an unknown technology type leaves docRights
        /// untouched and raises nothing.
        /// </summary>
        public void GetRights(string sStation, string sUser, string sModule, string sGroup, string sRightsID, string sLanguage, ref XmlDocument docRights)
        {
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    GetRightsWSE(sStation, sUser, sModule, sGroup, sRightsID, sLanguage, ref docRights);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    GetRightsWCF(sStation, sUser, sModule, sGroup, sRightsID, sLanguage, ref docRights);
                    break;
            }
        }
  
        /// <summary>
        /// Forwards the request to the legacy client, which receives docRights by reference and may
        /// fill or replace it.
        /// </summary>
        private void GetRightsWSE(string sStation, string sUser, string sModule, string sGroup, string sRightsID, string sLanguage, ref XmlDocument docRights)
        {
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient proxy = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);

                proxy.InitConnection(m_sHost, m_nPort, BaseProtocol.NONSECURE, false, -1, true, m_sModule);
                proxy.GetRights(sStation, sUser, sModule, sGroup, sRightsID, sLanguage, ref docRights);
            }
            catch(Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Fetches rights over WCF, using the current content of docRights as the request and
        /// rebuilding the same document from the reply.
        /// </summary>
        private void GetRightsWCF(string sStation, string sUser, string sModule, string sGroup, string sRightsID, string sLanguage, ref XmlDocument docRights)
        {
            DpuWCFServiceProxy.DpuServiceClient proxy = CreateServiceClientWCF();

            Stopwatch swTimer = new Stopwatch();
            string sErrorSource = GetType().Name + ".GetRightsWCF()";

            try
            {
                swTimer.Start();

                string sMessage = string.Empty;
                // docRights must not be null. The document instance is rebuilt in place rather
                // than replaced, so other references to it see the new content.
                string sXml = docRights.InnerXml;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                proxy.GetRights((int)m_SecureTransmissionMethod, sStation, sUser, sModule, sGroup, sRightsID, sLanguage, ref sXml, ref sMessage);

                // The timer is stopped before the reply is parsed, so the recorded duration covers
                // only the remote call.
                swTimer.Stop();
                
                // The reply is wrapped in a new "rights" element appended to docRights. An
                // XmlDocument allows only one document element, so the previous content of
                // docRights is removed first.
                XmlElement derivedRootNode = docRights.CreateElement("rights");
                // Worked example: a reply of "<right id='a'/>" leaves the document as
                // <rights><right id='a'/></rights>. CreateElement only makes docRights the owner,
                // so the element can be created before RemoveAll clears the document.
                docRights.RemoveAll();
                docRights.AppendChild(derivedRootNode);
                // Parsing happens after RemoveAll: if the reply is not well-formed XML, the
                // XmlException is caught below as E_COMMUNICATION, the access is recorded as a
                // fault, and docRights is left holding only an empty rights element.
                derivedRootNode.InnerXml = sXml;
                
                SetAccessSuccess(sErrorSource, swTimer.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw DpuExceptionFactory.Convert(exception, _sActor, sErrorSource);
            }
            catch (CommunicationObjectFaultedException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (FaultException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }        
            catch (CommunicationException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (Exception exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }    
            finally
            {
                proxy.Abort();
                proxy.Close();
            }    
        }    

        /// <summary>
        /// An unknown technology type makes this a no-op, and nodeRights keeps its content.
        /// </summary>
        public void RemoveRights(string sStation, string sUser, XmlNode nodeRights)
        {
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    RemoveRightsWSE(sStation, sUser, nodeRights);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    RemoveRightsWCF(sStation, sUser, nodeRights);
                    break;
            }
        }
  
        /// <summary>
        /// Legacy path: the node goes to the other client as is, with no timing recorded.
        /// </summary>
        private void RemoveRightsWSE(string sStation, string sUser, XmlNode nodeRights)
        {
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient proxy = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);

                proxy.InitConnection(m_sHost, m_nPort, BaseProtocol.NONSECURE, false, -1, true, m_sModule);
                proxy.RemoveRights(sStation, sUser, nodeRights);
            }
            catch(Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Removes rights over WCF and writes the service's answer back into nodeRights.
        /// </summary>
        private void RemoveRightsWCF(string sStation, string sUser, XmlNode nodeRights)
        {
            DpuWCFServiceProxy.DpuServiceClient proxy = CreateServiceClientWCF();

            Stopwatch swTimer = new Stopwatch();
            string sErrorSource = GetType().Name + ".RemoveRightsWCF()";

            try
            {
                swTimer.Start();

                string sMessage = string.Empty;
                // The children of nodeRights are sent by reference. On a normal return they are
                // overwritten with whatever the service returned, while the node itself and its
                // attributes stay in place.
                string sXml = nodeRights.InnerXml;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                proxy.RemoveRights((int)m_SecureTransmissionMethod, sStation, sUser, ref sXml, ref sMessage);
                // Runs only if the remote call returned; on any exception nodeRights keeps its
                // original children.
                nodeRights.InnerXml = sXml;

                swTimer.Stop();
                SetAccessSuccess(sErrorSource, swTimer.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw DpuExceptionFactory.Convert(exception, _sActor, sErrorSource);
            }
            catch (CommunicationObjectFaultedException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (FaultException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }        
            catch (CommunicationException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (Exception exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }    
            finally
            {
                proxy.Abort();
                proxy.Close();
            }    
        }    

        /// <summary>
        /// Returns true only when the chosen helper completes. Both helpers throw on failure rather
        /// than returning false, so false means m_WSTechnologyType matched neither case.
        /// </summary>
        public bool SqlExecute(ref XmlDocument doc)
        {
            bool bSucceeded = false;

            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    bSucceeded = SqlExecuteWSE(ref doc);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    bSucceeded = SqlExecuteWCF(ref doc);
                    break;
            }
            return bSucceeded;
        }
  
        /// <summary>
        /// Sets the flag only after the legacy call returns, so a normal return always yields true.
        /// </summary>
        private bool SqlExecuteWSE(ref XmlDocument doc)
        {
            bool bSucceeded = false;

            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient proxy = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);

                proxy.InitConnection(m_sHost, m_nPort, BaseProtocol.NONSECURE, false, -1, true, m_sModule);
                proxy.SqlExecute(ref doc);
                bSucceeded = true;
            }
            catch(Exception exception)
            {
                throw exception;
            }
            return bSucceeded;
        }

        /// <summary>
        /// Runs a SQL request held in doc over WCF and replaces doc's content with the service's
        /// reply.
        /// </summary>
        private bool SqlExecuteWCF(ref XmlDocument doc)
        {
            bool bSucceeded = false;
            string sErrorSource = GetType().Name + ".SqlExecuteWCF()";

            DpuWCFServiceProxy.DpuServiceClient proxy = CreateServiceClientWCF();

            Stopwatch swTimer = new Stopwatch();

            try
            {
                swTimer.Start();

                // The whole document, including its root element, is serialized as the request.
                string sXml = doc.InnerXml;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The machine and user come from the local process environment, not from caller
                // arguments, and no secure-transmission value is passed for this call.
                proxy.SqlExecute(Environment.MachineName, Environment.UserName, ref sXml);
                // If the returned string is not well-formed, the InnerXml setter throws,
                // bSucceeded stays false and the error leaves as an E_COMMUNICATION DpuException.
                doc.InnerXml = sXml;

                swTimer.Stop();
                // Set only after the reply has been loaded into doc, so true means both the call
                // and the parsing succeeded.
                bSucceeded = true;
                SetAccessSuccess(sErrorSource, swTimer.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw DpuExceptionFactory.Convert(exception, _sActor, sErrorSource);
            }
            catch (CommunicationObjectFaultedException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (FaultException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }        
            catch (CommunicationException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (Exception exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            finally
            {
                proxy.Abort();
                proxy.Close();
            }

            return bSucceeded;
        }                  

        /// <summary>
        /// Dispatches on m_WSTechnologyType; with an unknown value the sub-profile is silently not
        /// added.
        /// </summary>
        public void AddSubProfile(string sMachine, string sUser, string sProfileName, int nProfileVersion, string sSubProfileName, string sSubProfileType, int nSubProfileVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo)
        {
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    AddSubProfileWSE(sMachine, sUser, sProfileName, nProfileVersion, sSubProfileName, sSubProfileType, nSubProfileVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    AddSubProfileWCF(sMachine, sUser, sProfileName, nProfileVersion, sSubProfileName, sSubProfileType, nSubProfileVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo);
                    break;
            }
        }
  
        private void AddSubProfileWSE(string sMachine, string sUser, string sProfileName, int nProfileVersion, string sSubProfileName, string sSubProfileType, int nSubProfileVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo)
        {
            string sErrorSource = GetType().Name + ".()";
            try
            {
                // A new legacy client is created for each call and is not kept by this instance.
                DpuProxyLayer.Proxies.DpuServiceClient proxy = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);

                proxy.InitConnection(m_sHost, m_nPort, BaseProtocol.NONSECURE, false, -1, true, m_sModule);
                proxy.AddSubProfile(sMachine, sUser, sProfileName, nProfileVersion, sSubProfileName, sSubProfileType, nSubProfileVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo);
            }
            catch(Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Adds a sub-profile over WCF; every argument is passed through without validation or
        /// conversion.
        /// </summary>
        private void AddSubProfileWCF(string sMachine, string sUser, string sProfileName, int nProfileVersion, string sSubProfileName, string sSubProfileType, int nSubProfileVersion, DateTime dtLastChange, string sConfiguration, uint uiAdjustInfo, string sMetaInfo)
        {
            DpuWCFServiceProxy.DpuServiceClient proxy = CreateServiceClientWCF();

            Stopwatch swTimer = new Stopwatch();
            string sErrorSource = GetType().Name + ".AddSubProfileWCF()";

            try
            {
                swTimer.Start();

                string sMessage = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // The secure-transmission value is sent as an int ahead of the caller's arguments,
                // matching the rights calls. dtLastChange is forwarded as given, in whatever
                // DateTimeKind the caller used.
                proxy.AddSubProfile((int)m_SecureTransmissionMethod, sMachine, sUser, sProfileName, nProfileVersion, sSubProfileName, sSubProfileType, nSubProfileVersion, dtLastChange, sConfiguration, uiAdjustInfo, sMetaInfo, ref sMessage);

                swTimer.Stop();
                SetAccessSuccess(sErrorSource, swTimer.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw DpuExceptionFactory.Convert(exception, _sActor, sErrorSource);
            }
            catch (CommunicationObjectFaultedException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (FaultException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }        
            catch (CommunicationException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (Exception exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            finally
            {
                proxy.Abort();
                proxy.Close();
            }    
        }

        /// <summary>
        /// Same dispatch rule as AddSubProfile: an unknown technology type means nothing is
        /// changed.
        /// </summary>
        public void ChangeSubProfileAdjustInfo(string sMachine, string sUser, string sSName, string sSType, int nSVersion, DateTime dtLastChange, uint uiAdjustInfo)
        {
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    ChangeSubProfileAdjustInfoWSE(sMachine, sUser, sSName, sSType, nSVersion, dtLastChange, uiAdjustInfo);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    ChangeSubProfileAdjustInfoWCF(sMachine, sUser, sSName, sSType, nSVersion, dtLastChange, uiAdjustInfo);
                    break;
            }
        }

        private void ChangeSubProfileAdjustInfoWSE(string sMachine, string sUser, string sSName, string sSType, int nSVersion, DateTime dtLastChange, uint uiAdjustInfo)
        {
            string sErrorSource = GetType().Name + ".()";
            try
            {
                // Uses the same legacy connection settings as the other WSE helpers: NONSECURE,
                // this instance's host, port and module.
                DpuProxyLayer.Proxies.DpuServiceClient proxy = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);

                proxy.InitConnection(m_sHost, m_nPort, BaseProtocol.NONSECURE, false, -1, true, m_sModule);
                proxy.ChangeSubProfileAdjustInfo(sMachine, sUser, sSName, sSType, nSVersion, dtLastChange, uiAdjustInfo);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Changes only the adjust info of the sub-profile identified by name, type and version,
        /// with the same channel, timing and error mapping as the other WCF calls.
        /// </summary>
        private void ChangeSubProfileAdjustInfoWCF(string sMachine, string sUser, string sSName, string sSType, int nSVersion, DateTime dtLastChange, uint uiAdjustInfo)
        {
            DpuWCFServiceProxy.DpuServiceClient proxy = CreateServiceClientWCF();

            Stopwatch swTimer = new Stopwatch();
            string sErrorSource = GetType().Name + ".ChangeSubProfileAdjustInfoWCF()";

            try
            {
                swTimer.Start();

                string sMessage = string.Empty;
                m_dtLastAccessAttempt = DateTime.UtcNow;
                // uiAdjustInfo is unsigned and is forwarded as is; any meaning of its bits is left
                // to the service.
                proxy.ChangeSubProfileAdjustInfo((int)m_SecureTransmissionMethod, sMachine, sUser, sSName, sSType, nSVersion, dtLastChange, uiAdjustInfo, ref sMessage);

                swTimer.Stop();
                SetAccessSuccess(sErrorSource, swTimer.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw DpuExceptionFactory.Convert(exception, _sActor, sErrorSource);
            }
            catch (CommunicationObjectFaultedException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (FaultException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }        
            catch (CommunicationException exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            catch (Exception exception)
            {
                swTimer.Stop();
                SetAccessFault(sErrorSource, swTimer.Elapsed);

                throw new DpuException(_sActor, sErrorSource, exception.Message, ErrorCode.E_COMMUNICATION);
            }
            finally
            {
                proxy.Abort();
                proxy.Close();
            }    
        }
    
        /// <summary>
        /// Dispatches on m_WSTechnologyType; with an unknown value no sub-profile is deleted and
        /// nothing is raised.
        /// </summary>
        public void DeleteSubProfile(string sMachine, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion)
        {
            switch (m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.WSE:
                    DeleteSubProfileWSE(sMachine, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    DeleteSubProfileWCF(sMachine, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion);
                    break;
            }
        }

        /// <summary>
        /// Legacy delete: connects like the other WSE helpers and identifies the sub-profile by
        /// name, type and version.
        /// </summary>
        private void DeleteSubProfileWSE(string sMachine, string sUser, string sSubProfileName, string sSubProfileType, int nSubProfileVersion)
        {
            string sErrorSource = GetType().Name + ".()";
            try
            {
                DpuProxyLayer.Proxies.DpuServiceClient proxy = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);

                proxy.InitConnection(m_sHost, m_nPort, BaseProtocol.NONSECURE, false, -1, true, m_sModule);

                // The legacy call is handed a new empty document that is not read or returned
                // afterwards, so the caller receives no result content from the delete.
                XmlDocument doc = new XmlDocument();
                proxy.DeleteSubProfile(sMachine, sUser, sSubProfileName, sSubProfileType, nSubProfileVersion, doc);
            }
            catch(Exception exception)
            {
                // Failures leave with their original exception type, as on the other WSE paths.
                throw exception;
            }
        }

        #endregion
    }
}
