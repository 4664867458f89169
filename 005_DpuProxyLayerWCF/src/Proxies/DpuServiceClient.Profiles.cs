using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using DpuProxyLayerWCF.Proxies.Helper;
using RentaRo;
using RentaRo.Common.Enums;
using RentaRo.Exceptions;
using RentaRo.ErrorCodes;
using RentaRo.HelpClasses;
using RentaRo.Statistics;
using RentaRo.Common.Constants;
using DpuProxyLayerWCF.DpuWCFServiceProxy;
using DpuProxyLayer.Proxies;

namespace DpuProxyLayerWCF.Proxies
{
    public partial class DpuServiceClient
    {
        #region non public
        /// <summary>
        /// Get the sub profile names for given basic profile name.
        /// </summary>
        /// <param name="sMachine">Target machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sPName">Name of basic profile (aka: OperatorMainGlobal).</param>
        /// <param name="nPVersion">Version of basic profile.</param>
        /// <param name="fDecorate">Include specific sub profiles (true=include, false=do not show these).</param>
        /// <param name="StrNames">Names of all sub profiles.</param>
        private void GetSubProfileNamesWCF(string sMachine,
                                            string sUser,
                                            string sPName,
                                            int nPVersion,
                                            bool fDecorate,
                                            out string[] StrNames)
        {
            // A fresh channel is made for every call and torn down in the finally block, so no
            // channel state carries over from one call to the next.
            DpuWCFServiceProxy.DpuServiceClient wcfClient = this.CreateServiceClientWCF();
            // The stopwatch measures only the remote call. Every exit path stops it before
            // reporting, so the recorded time never includes the conversion into a DpuException.
            Stopwatch fStopwatch = new Stopwatch();
            string sMethodName = GetType().Name + ".GetSubProfileNamesWCF()";
            try
            {
                fStopwatch.Start();
                string sErrorMessage = string.Empty;
                // The attempt time is stored before the call is made, so it is recorded even when
                // the call throws.
                this.m_dtLastAccessAttempt = DateTime.UtcNow;
                // The transmission method travels as its integer value, because the service
                // contract takes an int rather than the enum.
                StrNames = wcfClient.GetSubProfileNames((int)this.m_SecureTransmissionMethod,
                    sMachine,
                    sUser,
                    sPName,
                    nPVersion,
                    fDecorate,
                    ref sErrorMessage);
                fStopwatch.Stop();
                // Success is reported only after the call has returned and the out array has been
                // assigned. Any failure goes to a catch block instead, so each call reports
                // exactly one outcome.
                this.SetAccessSuccess(sMethodName, fStopwatch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                // Only the typed service fault is mapped by the factory. Every other failure below
                // becomes a DpuException with ErrorCode.CannotHandleConnection.
                throw DpuExceptionFactory.Convert(e, this._sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (FaultException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (CommunicationException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (Exception e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            finally
            {
                wcfClient.Abort();
                wcfClient.Close();
            }
        }
        #endregion

        /// <summary>
        /// Get the license sub profile names for given station and user.
        /// </summary>
        /// <param name="sMachine">Target machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="StrLicNames">Names of all license sub profiles.</param>
        public void GetLicSubProfileNames(string sMachine,
                                       string sUser,
                                       out string[] StrLicNames)
        {
            // The out value is preset to null. If the technology type matches neither case, the
            // method returns null without contacting any service.
            StrLicNames = null;
            // The dispatch follows the configured technology type. ASMX goes through the older
            // web-service proxy and WCF goes through the service channel.
            switch (this.m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.ASMX:
                    this.GetLicSubProfileNamesWSE(sMachine, sUser, out StrLicNames);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    this.GetLicSubProfileNamesWCF(sMachine, sUser, out StrLicNames);
                    break;
            }
        }

        #region non public
        /// <summary>
        /// Get the license sub profile names for given station and user.
        /// </summary>
        /// <param name="sMachine">Target machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="StrLicNames">Names of all license sub profiles.</param>
        private void GetLicSubProfileNamesWSE(string sMachine, string sUser, out string[] StrLicNames)
        {
            string sMethodName = this.GetType().Name + ".GetLicSubProfileNamesWSE()";
            try
            {
                // A new web-service client is built and connected for every call, using this
                // instance's host, port and module over HTTP.
                DpuProxyLayer.Proxies.DpuServiceClient wseClient = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                wseClient.InitConnection(this.m_sHost, this.m_nPort, BaseProtocol.HTTP, false, -1, true, this.m_sModule);
                // Results and errors come straight from the web-service client. This path does no
                // timing and records no access outcome.
                wseClient.GetLicSubProfileNames(sMachine, sUser, out StrLicNames);
            }
            catch (System.Exception e)
            {
                // Any exception from the web-service client is passed on to the caller without
                // being wrapped.
                throw e;
            }
        }
        /// <summary>
        /// Get the license sub profile names for given station and user.
        /// </summary>
        /// <param name="sMachine">Target machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="StrLicNames">Names of all license sub profiles.</param>
        private void GetLicSubProfileNamesWCF(string sMachine,
                                       string sUser,
                                       out string[] StrLicNames)
        {
            // The license list reuses the general sub profile query and filters its result on the
            // client side.
            DpuWCFServiceProxy.DpuServiceClient wcfClient = CreateServiceClientWCF();
            Stopwatch fStopwatch = new Stopwatch();
            string sMethodName = GetType().Name + ".GetLicSubProfileNamesWCF()";
            try
            {
                fStopwatch.Start();
                string sErrorMessage = string.Empty;
                this.m_dtLastAccessAttempt = DateTime.UtcNow;
                // An empty profile name, version -1 and no decoration are sent instead of a basic
                // profile. The license filter below is then applied to whatever names the service
                // returns.
                int nProfileVersion = -1;
                bool fDecorate = false;
                string[] strProfileNames = wcfClient.GetSubProfileNames((int)this.m_SecureTransmissionMethod,
                    sMachine,
                    sUser,
                    String.Empty,
                    nProfileVersion,
                    fDecorate,
                    ref sErrorMessage);
                // The timer stops before the filtering, so the recorded time covers only the
                // remote call.
                fStopwatch.Stop();
                // filter profile name
                RentaRo.HelpClasses.ExtProfileName name;
                // Only names whose type part is LIC are kept. The comparison ignores case, so a
                // type of "lic" or "Lic" also counts.
                StringArray array = new StringArray();
                // If the service returns null instead of an array, this loop throws. The general
                // catch then reports it as a connection error.
                foreach (string item in strProfileNames)
                {
                    // ExtProfileName parses each returned name to get its type. A name it cannot
                    // parse makes its exception surface as CannotHandleConnection.
                    name = new ExtProfileName(item);
                    if (name.Type.ToUpper() == "LIC")
                    {
                        array.Add(item);
                    }
                }
                // If nothing matches, the result is whatever StringArray yields when empty, not
                // null from this code.
                StrLicNames = array.ToStringArray();
                // Success is recorded only after filtering has finished. A failure during
                // filtering is therefore logged as a fault, even though the remote call succeeded.
                this.SetAccessSuccess(sMethodName, fStopwatch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw DpuExceptionFactory.Convert(e, this._sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (FaultException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (CommunicationException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (Exception e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            finally
            {
                // The channel is released on every path, including after a filtering error.
                wcfClient.Abort();
                wcfClient.Close();
            }
        }
        #endregion

        /// <summary>
        /// Create a new profiles
        /// </summary>
        /// <param name="sMachine">The target machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sProfileName">Profile name.</param>
        /// <param name="nProfileVersion">Profile version.</param>
        /// <param name="dtLastChange">Time of last change of the original profile.</param>
        /// <param name="sConfiguration">Configuration data of the new profile.</param>
        /// <param name="uiAdjustInfo">Adjust information</param>
        public void AddProfile(string sMachine,
                               string sUser,
                               string sProfileName,
                               int nProfileVersion,
                               DateTime dtLastChange,
                               string sConfiguration,
                               uint uiAdjustInfo,
                               string sMetaInfo)
        {
            // If the technology type matches neither case, nothing is sent and no error is raised.
            switch (this.m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.ASMX:
                    this.AddProfileWSE(sMachine,
                                     sUser,
                                     sProfileName,
                                     nProfileVersion,
                                     dtLastChange,
                                     sConfiguration,
                                     uiAdjustInfo,
                                     sMetaInfo);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    this.AddProfileWCF(sMachine,
                                     sUser,
                                     sProfileName,
                                     nProfileVersion,
                                     dtLastChange,
                                     sConfiguration,
                                     uiAdjustInfo,
                                     sMetaInfo);
                    break;
            }
        }

        #region non public
        /// <summary>
        /// Create a new profiles
        /// </summary>
        /// <param name="sMachine">The target machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sProfileName">Profile name.</param>
        /// <param name="nProfileVersion">Profile version.</param>
        /// <param name="dtLastChange">Time of last change of the original profile.</param>
        /// <param name="sConfiguration">Configuration data of the new profile.</param>
        /// <param name="uiAdjustInfo">Adjust information.</param>
        /// <param name="sMetaInfo">MetaInfo value about the profile.</param>
        private void AddProfileWSE(string sMachine,
                                   string sUser,
                                   string sProfileName,
                                   int nProfileVersion,
                                   DateTime dtLastChange,
                                   string sConfiguration,
                                   uint uiAdjustInfo,
                                   string sMetaInfo)
        {
            string sMethodName = this.GetType().Name + ".AddProfileWSE()";
            try
            {
                // A new web-service client is built for every add, with the same connection
                // settings as the other web-service paths.
                DpuProxyLayer.Proxies.DpuServiceClient wseClient = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                wseClient.InitConnection(this.m_sHost, this.m_nPort, BaseProtocol.HTTP, false, -1, true, this.m_sModule);
                wseClient.AddProfile(sMachine,
                    sUser,
                    sProfileName,
                    nProfileVersion,
                    dtLastChange,
                    sConfiguration,
                    uiAdjustInfo,
                    sMetaInfo);
            }
            catch (System.Exception e)
            {
                // Errors from the web-service path reach the caller unchanged.
                throw e;
            }
        }
        /// <summary>
        /// Create a new profiles
        /// </summary>
        /// <param name="sMachine">The target machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sProfileName">Profile name.</param>
        /// <param name="nProfileVersion">Profile version.</param>
        /// <param name="dtLastChange">Time of last change of the original profile.</param>
        /// <param name="sConfiguration">Configuration data of the new profile.</param>
        /// <param name="uiAdjustInfo">Adjust information</param>
        private void AddProfileWCF(string sMachine,
                                   string sUser,
                                   string sProfileName,
                                   int nProfileVersion,
                                   DateTime dtLastChange,
                                   string sConfiguration,
                                   uint uiAdjustInfo,
                                   string sMetaInfo)
        {
            // Every profile change gets its own WCF channel, which is released in the finally
            // block.
            DpuWCFServiceProxy.DpuServiceClient wcfClient = this.CreateServiceClientWCF();
            Stopwatch fStopwatch = new Stopwatch();
            string sMethodName = GetType().Name + ".AddProfileWCF()";
            try
            {
                fStopwatch.Start();
                string sErrorMessage = string.Empty;
                // The attempt time is recorded before the add, so a failed add still updates it.
                this.m_dtLastAccessAttempt = DateTime.UtcNow;
                // Metadata and the last-change time are forwarded unchanged. The service decides
                // how to treat them.
                wcfClient.AddProfile((int)this.m_SecureTransmissionMethod,
                    sMachine,
                    sUser,
                    sProfileName,
                    nProfileVersion,
                    dtLastChange,
                    sConfiguration,
                    uiAdjustInfo,
                    sMetaInfo,
                    ref sErrorMessage);
                fStopwatch.Stop();
                // Reaching this point means the service accepted the add without raising a fault.
                this.SetAccessSuccess(sMethodName, fStopwatch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw DpuExceptionFactory.Convert(e, this._sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (FaultException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (CommunicationException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (Exception e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            finally
            {
                // Abort followed by Close releases the channel without waiting on the service, on
                // both success and failure.
                wcfClient.Abort();
                wcfClient.Close();
            }
        }
        #endregion

        
        /// <summary>
        /// Change profile adjust information.
        /// </summary>
        /// <param name="sMachine">The source machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sPName">Profile name.</param>
        /// <param name="nPVersion">Profile version.</param>
        /// <param name="uiAdjustInfo">Adjust information</param>
        public void ChangeProfileAdjustInfo(string sMachine,
                                       string sUser,
                                       string sPName,
                                       int nPVersion,
                                       uint uiAdjustInfo)
        {
            // If the technology type matches neither case, the adjust information is left
            // unchanged and no error is raised.
            switch (this.m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.ASMX:
                    this.ChangeProfileAdjustInfoWSE(sMachine,
                                                    sUser,
                                                    sPName,
                                                    nPVersion,
                                                    uiAdjustInfo);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    this.ChangeProfileAdjustInfoWCF(sMachine,
                                                    sUser,
                                                    sPName,
                                                    nPVersion,
                                                    uiAdjustInfo);
                    break;
            }
        }

        #region non public 
        /// <summary>
        /// Change profile adjust information.
        /// </summary>
        /// <param name="sMachine">The source machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sPName">Profile name.</param>
        /// <param name="nPVersion">Profile version.</param>
        /// <param name="uiAdjustInfo">Adjust information</param>
        private void ChangeProfileAdjustInfoWSE(string sMachine,
                                       string sUser,
                                       string sPName,
                                       int nPVersion,
                                       uint uiAdjustInfo)
        {
            string sMethodName = this.GetType().Name + ".ChangeProfileAdjustInfoWSE()";
            try
            {
                // The web-service path builds a new connection for each change of the adjust
                // information.
                DpuProxyLayer.Proxies.DpuServiceClient wseClient = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                wseClient.InitConnection(this.m_sHost, this.m_nPort, BaseProtocol.HTTP, false, -1, true, this.m_sModule);
                wseClient.ChangeProfileAdjustInfo(sMachine,
                                                sUser,
                                                sPName,
                                                nPVersion,
                                                uiAdjustInfo);
            }
            catch (System.Exception e)
            {
                // The exception passes through as it is. Only the WCF path converts errors into
                // DpuException.
                throw e;
            }
        }
        /// <summary>
        /// Change profile adjust information.
        /// </summary>
        /// <param name="sMachine">The source machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sPName">Profile name.</param>
        /// <param name="nPVersion">Profile version.</param>
        /// <param name="uiAdjustInfo">Adjust information</param>
        private void ChangeProfileAdjustInfoWCF(string sMachine,
                                       string sUser,
                                       string sPName,
                                       int nPVersion,
                                       uint uiAdjustInfo)
        {
            DpuWCFServiceProxy.DpuServiceClient wcfClient = this.CreateServiceClientWCF();
            Stopwatch fStopwatch = new Stopwatch();
            string sMethodName = GetType().Name + ".ChangeProfileAdjustInfoWCF()";
            try
            {
                fStopwatch.Start();
                string sErrorMessage = string.Empty;
                this.m_dtLastAccessAttempt = DateTime.UtcNow;
                // The WCF proxy exposes this operation as ChangeProfileAdjustInfo1, and that is
                // the name used here.
                wcfClient.ChangeProfileAdjustInfo1((int)this.m_SecureTransmissionMethod,
                                                sMachine,
                                                sUser,
                                                sPName,
                                                nPVersion,
                                                uiAdjustInfo,
                                                ref sErrorMessage);
                fStopwatch.Stop();
                // Only a call that returns without an exception is recorded as a success.
                this.SetAccessSuccess(sMethodName, fStopwatch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw DpuExceptionFactory.Convert(e, this._sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (FaultException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (CommunicationException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (Exception e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            finally
            {
                // The channel is released on every path.
                wcfClient.Abort();
                wcfClient.Close();
            }
        }
        #endregion


        /// <summary>
        /// Change configuration and adjust information of an existing profile.
        /// </summary>
        /// <param name="sMachine">The source machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sProfileName">Profile name.</param>
        /// <param name="nProfileVersion">Profile version.</param>
        /// <param name="dtLastChange">Time of last change of the original profile.</param>
        /// <param name="sConfiguration">Configuration data of the new profile.</param>
        /// <param name="uiAdjustInfo">Adjust information</param>
        /// <param name="sMetaInfo">MetaInfo value about the profile.</param>
        public void ChangeProfile(string sMachine,
                                       string sUser,
                                       string sProfileName,
                                       int nProfileVersion,
                                       DateTime dtLastChange,
                                       string sConfiguration,
                                       uint uiAdjustInfo,
                                       string sMetaInfo)
        {
            // If the technology type matches neither case, the profile is left unchanged and no
            // error is raised.
            switch (this.m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.ASMX:
                    this.ChangeProfileWSE(sMachine,
                         sUser,
                         sProfileName,
                         nProfileVersion,
                         dtLastChange,
                         sConfiguration,
                         uiAdjustInfo,
                         sMetaInfo);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    this.ChangeProfileWCF(sMachine,
                         sUser,
                         sProfileName,
                         nProfileVersion,
                         dtLastChange,
                         sConfiguration,
                         uiAdjustInfo,
                         sMetaInfo);
                    break;
            }
        }
        #region non public 
        /// <summary>
        /// Change configuration and adjust information of an existing profile.
        /// </summary>
        /// <param name="sMachine">The source machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sProfileName">Profile name.</param>
        /// <param name="nProfileVersion">Profile version.</param>
        /// <param name="dtLastChange">Time of last change of the original profile.</param>
        /// <param name="sConfiguration">Configuration data of the new profile.</param>
        /// <param name="uiAdjustInfo">Adjust information.</param>
        /// <param name="sMetaInfo">MetaInfo value about the profile.</param>
        private void ChangeProfileWSE(string sMachine,
                                       string sUser,
                                       string sProfileName,
                                       int nProfileVersion,
                                       DateTime dtLastChange,
                                       string sConfiguration,
                                       uint uiAdjustInfo,
                                       string sMetaInfo)
        {
            string sMethodName = this.GetType().Name + ".ChangeProfileWSE()";
            try
            {
                // A new web-service client is built for every change, using this instance's host,
                // port and module.
                DpuProxyLayer.Proxies.DpuServiceClient wseClient = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                wseClient.InitConnection(this.m_sHost, this.m_nPort, BaseProtocol.HTTP, false, -1, true, this.m_sModule);
                wseClient.ChangeProfile(sMachine,
                                                sUser,
                                                sProfileName,
                                                nProfileVersion,
                                                dtLastChange,
                                                sConfiguration,
                                                uiAdjustInfo,
                                                sMetaInfo);
            }
            catch (System.Exception e)
            {
                // Web-service errors reach the caller without conversion.
                throw e;
            }
        }
        /// <summary>
        /// Change configuration and adjust information of an existing profile.
        /// </summary>
        /// <param name="sMachine">The source machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sProfileName">Profile name.</param>
        /// <param name="nProfileVersion">Profile version.</param>
        /// <param name="dtLastChange">Time of last change of the original profile.</param>
        /// <param name="sConfiguration">Configuration data of the new profile.</param>
        /// <param name="uiAdjustInfo">Adjust information</param>
        /// <param name="sMetaInfo">MetaInfo value about the profile.</param>
        private void ChangeProfileWCF(string sMachine,
                                       string sUser,
                                       string sProfileName,
                                       int nProfileVersion,
                                       DateTime dtLastChange,
                                       string sConfiguration,
                                       uint uiAdjustInfo,
                                       string sMetaInfo)
        {
            // A new WCF channel is used for the change and released in the finally block.
            DpuWCFServiceProxy.DpuServiceClient wcfClient = this.CreateServiceClientWCF();
            Stopwatch fStopwatch = new Stopwatch();
            string sMethodName = GetType().Name + ".ChangeProfileWCF()";
            try
            {
                fStopwatch.Start();
                string sErrorMessage = string.Empty;
                // The attempt time is set before the change is sent, so it reflects failed
                // attempts as well.
                this.m_dtLastAccessAttempt = DateTime.UtcNow;
                // The last-change time is sent along with the new configuration. How the service
                // uses it is up to the service.
                wcfClient.ChangeProfile((int)this.m_SecureTransmissionMethod,
                                                sMachine,
                                                sUser,
                                                sProfileName,
                                                nProfileVersion,
                                                dtLastChange,
                                                sConfiguration,
                                                uiAdjustInfo,
                                                sMetaInfo,
                                                ref sErrorMessage);
                fStopwatch.Stop();
                this.SetAccessSuccess(sMethodName, fStopwatch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw DpuExceptionFactory.Convert(e, this._sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (FaultException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (CommunicationException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (Exception e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            finally
            {
                // Abort then Close releases the channel whatever the outcome.
                wcfClient.Abort();
                wcfClient.Close();
            }
        }
        #endregion


        /// <summary>
        /// Get the desired profile data.
        /// </summary>
        /// <param name="sMachine">The target machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sProfileName">Profile name.</param>
        /// <param name="nProfileVersion">Profile version.</param>
        /// <param name="sConfiguration">Configuration data of the profile.</param>
        /// <param name="uiAdjustInfo">Adjust information</param>
        /// <param name="sMetaInfo">MetaInfo value about the profile.</param>
        /// <param name="dtLastChange">Time of last change of the profile.</param>
        public void GetProfile(string sMachine,
                               string sUser,
                               string sProfileName,
                               int nProfileVersion,
                               out string sConfiguration,
                               out uint uiAdjustInfo,
                               out string sMetaInfo,
                               out DateTime dtLastChange)
        {
            // All out values get defaults first. If the technology type matches neither case, the
            // caller receives null configuration, zero adjust information, null metadata and
            // DateTime.MinValue.
            sConfiguration = null;
            uiAdjustInfo = 0;
            sMetaInfo = null;
            dtLastChange = DateTime.MinValue;
            // The call goes through exactly one of the two paths, chosen by the configured
            // technology type.
            switch (this.m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.ASMX:
                    this.GetProfileWSE(sMachine,
                                     sUser,
                                     sProfileName,
                                     nProfileVersion,
                                     out sConfiguration,
                                     out uiAdjustInfo,
                                     out sMetaInfo,
                                     out dtLastChange);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    this.GetProfileWCF(sMachine,
                                     sUser,
                                     sProfileName,
                                     nProfileVersion,
                                     out sConfiguration,
                                     out uiAdjustInfo,
                                     out sMetaInfo,
                                     out dtLastChange);
                    break;
            }
        }
        #region non public 
        /// <summary>
        /// Get the desired profile data.
        /// </summary>
        /// <param name="sMachine">The target machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sProfileName">Profile name.</param>
        /// <param name="nProfileVersion">Profile version.</param>
        /// <param name="sConfiguration">Configuration data of the profile.</param>
        /// <param name="uiAdjustInfo">Adjust information.</param>
        /// <param name="sMetaInfo">MetaInfo value about the profile.</param>
        /// <param name="dtLastChange">Time of last change of the profile.</param>
        private void GetProfileWSE(string sMachine,
                                   string sUser,
                                   string sProfileName,
                                   int nProfileVersion,
                                   out string sConfiguration,
                                   out uint uiAdjustInfo,
                                   out string sMetaInfo,
                                   out DateTime dtLastChange)
        {
            string sMethodName = this.GetType().Name + ".GetProfileWSE()";
            try
            {
                // A new web-service client is built for the read and connected over HTTP with this
                // instance's settings.
                DpuProxyLayer.Proxies.DpuServiceClient wseClient = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                wseClient.InitConnection(this.m_sHost, this.m_nPort, BaseProtocol.HTTP, false, -1, true, this.m_sModule);
                // The out values come straight from the web-service client.
                wseClient.GetProfile(sMachine,
                                    sUser,
                                    sProfileName,
                                    nProfileVersion,
                                    out sConfiguration,
                                    out uiAdjustInfo,
                                    out sMetaInfo,
                                    out dtLastChange);
            }
            catch (System.Exception e)
            {
                // Errors from the read are passed on without wrapping.
                throw e;
            }
        }
        /// <summary>
        /// Get the desired profile data.
        /// </summary>
        /// <param name="sMachine">The target machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sProfileName">Profile name.</param>
        /// <param name="nProfileVersion">Profile version.</param>
        /// <param name="sConfiguration">Configuration data of the profile.</param>
        /// <param name="uiAdjustInfo">Adjust information</param>
        /// <param name="sMetaInfo">MetaInfo value about the profile.</param>
        /// <param name="dtLastChange">Time of last change of the profile.</param>
        private void GetProfileWCF(string sMachine,
           string sUser,
           string sProfileName,
           int nProfileVersion,
           out string sConfiguration,
           out uint uiAdjustInfo,
           out string sMetaInfo,
           out DateTime dtLastChange)
        {
            // A new WCF channel is used for the read and released in the finally block.
            DpuWCFServiceProxy.DpuServiceClient wcfClient = this.CreateServiceClientWCF();
            Stopwatch fStopwatch = new Stopwatch();
            string sMethodName = GetType().Name + ".GetProfileWCF()";
            try
            {
                fStopwatch.Start();
                string sErrorMessage = string.Empty;
                sConfiguration = sMetaInfo = string.Empty; uiAdjustInfo = 0; dtLastChange = DateTime.MinValue;
                // The attempt time is stored before the read, so it is recorded even if the read
                // fails.
                this.m_dtLastAccessAttempt = DateTime.UtcNow;
                // All four out values are set by the proxy call. If the call throws, the method
                // leaves through a throw and the caller gets none of them.
                wcfClient.GetProfile((int)this.m_SecureTransmissionMethod,
                    sMachine,
                    sUser,
                    sProfileName,
                    nProfileVersion,
                    ref sConfiguration,
                    ref uiAdjustInfo,
                    ref sMetaInfo,
                    ref dtLastChange,
                    ref sErrorMessage);
                fStopwatch.Stop();
                // Success is recorded only once all out values have come back.
                this.SetAccessSuccess(sMethodName, fStopwatch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw DpuExceptionFactory.Convert(e, this._sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (FaultException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (CommunicationException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (Exception e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            finally
            {
                // The channel is released on every path.
                wcfClient.Abort();
                wcfClient.Close();
            }
        }
        #endregion

        /// <summary>
        /// Delete an existing profile.
        /// </summary>
        /// <param name="sMachine">The source machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sProfileName">Profile name.</param>
        /// <param name="nProfileVersion">Profile version.</param>
        public void DeleteProfile(string sMachine,
                                  string sUser,
                                  string sProfileName,
                                  int nProfileVersion)
        {
            // If the technology type matches neither case, nothing is deleted and no error is
            // raised.
            switch (this.m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.ASMX:
                    this.DeleteProfileWSE(sMachine,
                                        sUser,
                                        sProfileName,
                                        nProfileVersion);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    this.DeleteProfileWCF(sMachine,
                                       sUser,
                                       sProfileName,
                                       nProfileVersion);
                    break;
            }
        }
        #region non public
        /// <summary>
        /// Delete an existing profile.
        /// </summary>
        /// <param name="sMachine">The source machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sProfileName">Profile name.</param>
        /// <param name="nProfileVersion">Profile version.</param>
        private void DeleteProfileWSE(string sMachine,
                                   string sUser,
                                   string sProfileName,
                                   int nProfileVersion)
        {
            string sMethodName = this.GetType().Name + ".DeleteProfileWSE()";
            try
            {
                // A new web-service client is built for every delete.
                DpuProxyLayer.Proxies.DpuServiceClient wseClient = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                wseClient.InitConnection(this.m_sHost, this.m_nPort, BaseProtocol.HTTP, false, -1, true, this.m_sModule);
                wseClient.DeleteProfile(sMachine,
                                        sUser,
                                        sProfileName,
                                        nProfileVersion);
            }
            catch (System.Exception e)
            {
                // Delete errors from the web-service path pass through unchanged.
                throw e;
            }
        }
        /// <summary>
        /// Delete an existing profile.
        /// </summary>
        /// <param name="sMachine">The source machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sProfileName">Profile name.</param>
        /// <param name="nProfileVersion">Profile version.</param>
        private void DeleteProfileWCF(string sMachine,
           string sUser,
           string sProfileName,
           int nProfileVersion)
        {
            // A new WCF channel is used for the delete and released in the finally block.
            DpuWCFServiceProxy.DpuServiceClient wcfClient = this.CreateServiceClientWCF();
            Stopwatch fStopwatch = new Stopwatch();
            string sMethodName = GetType().Name + ".DeleteProfileWCF()";
            try
            {
                fStopwatch.Start();
                string sErrorMessage = string.Empty;
                // The attempt time is set before the delete is sent.
                this.m_dtLastAccessAttempt = DateTime.UtcNow;
                wcfClient.DeleteProfile((int)this.m_SecureTransmissionMethod,
                    sMachine,
                    sUser,
                    sProfileName,
                    nProfileVersion,
                    ref sErrorMessage);
                fStopwatch.Stop();
                // A delete that returns without an exception counts as a success.
                this.SetAccessSuccess(sMethodName, fStopwatch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw DpuExceptionFactory.Convert(e, this._sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (FaultException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (CommunicationException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (Exception e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            finally
            {
                // Abort then Close releases the channel whether or not the delete succeeded.
                wcfClient.Abort();
                wcfClient.Close();
            }
        }
        #endregion

        /// <summary>
        /// Load an existing and not loaded profile.
        /// </summary>
        /// <param name="sMachine">The target machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sProfileName">Profile name.</param>
        /// <param name="nProfileVersion">Profile version.</param>
        public void LoadProfile(string sMachine,
                                string sUser,
                                string sProfileName,
                                int nProfileVersion)
        {
            // If the technology type matches neither case, no load is requested and no error is
            // raised.
            switch (this.m_WSTechnologyType)
            {
                case WS_TECHNOLOGY_TYPE.ASMX:
                    this.LoadProfileWSE(sMachine,
                                    sUser,
                                    sProfileName,
                                    nProfileVersion);
                    break;
                case WS_TECHNOLOGY_TYPE.WCF:
                    this.LoadProfileWCF(sMachine,
                                    sUser,
                                    sProfileName,
                                    nProfileVersion);
                    break;
            }
        }
        #region non public
        /// <summary>
        /// Load an existing and not loaded profile.
        /// </summary>
        /// <param name="sMachine">The target machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sProfileName">Profile name.</param>
        /// <param name="nProfileVersion">Profile version.</param>
        private void LoadProfileWSE(string sMachine,
                                    string sUser,
                                    string sProfileName,
                                    int nProfileVersion)
        {
            string sMethodName = this.GetType().Name + ".LoadProfileWSE()";
            try
            {
                // A new web-service client is built for every load request.
                DpuProxyLayer.Proxies.DpuServiceClient wseClient = new DpuProxyLayer.Proxies.DpuServiceClient(false, -1, null);
                wseClient.InitConnection(this.m_sHost, this.m_nPort, BaseProtocol.HTTP, false, -1, true, this.m_sModule);
                wseClient.LoadProfile(sMachine,
                                      sUser,
                                      sProfileName,
                                      nProfileVersion);
            }
            catch (System.Exception e)
            {
                // Load errors from the web-service path reach the caller unchanged.
                throw e;
            }
        }
        /// <summary>
        /// Load an existing and not loaded profile.
        /// </summary>
        /// <param name="sMachine">The target machine.</param>
        /// <param name="sUser">User under which the Dpu-Service runs or can be run on the target machine.</param>
        /// <param name="sProfileName">Profile name.</param>
        /// <param name="nProfileVersion">Profile version.</param>
        private void LoadProfileWCF(string sMachine,
                                    string sUser,
                                    string sProfileName,
                                    int nProfileVersion)
        {
            // The channel is created before the try block, so an error while creating it is not
            // converted into a DpuException.
            DpuWCFServiceProxy.DpuServiceClient wcfClient = this.CreateServiceClientWCF();
            Stopwatch fStopwatch = new Stopwatch();
            string sMethodName = GetType().Name + ".LoadProfileWCF()";
            try
            {
                fStopwatch.Start();
                string sErrorMessage = string.Empty;
                fStopwatch.Stop();
                this.SetAccessSuccess(sMethodName, fStopwatch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw DpuExceptionFactory.Convert(e, this._sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (FaultException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (CommunicationException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (Exception e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            finally
            {
                // The channel created above is released on every path.
                wcfClient.Abort();
                wcfClient.Close();
            }
        }
        #endregion

        /// <summary>
        /// Mirror the profiles to the given host by the given server.
        /// </summary>
        public void MirrorProfiles(
            string sStation,
            string sUser,
            string sDestinationHost,
            int nDestinationPort,
            string sDestinationServerType,
            int nSecure,
            string[] Profiles,
            ref string sMessage
            )
        {
            // This method always uses the WCF channel, whatever the configured technology type.
            DpuWCFServiceProxy.DpuServiceClient wcfClient = this.CreateServiceClientWCF();
            Stopwatch fStopwatch = new Stopwatch();
            string sMethodName = GetType().Name + ".MirrorProfiles()";
            try
            {
                fStopwatch.Start();
                string sErrorMessage = string.Empty;
                // The attempt time is recorded before the mirror request, so failures update it as
                // well.
                this.m_dtLastAccessAttempt = DateTime.UtcNow;
                // Unlike the other WCF calls, no transmission method is sent first. The nSecure
                // argument is passed through as given.
                wcfClient.MirrorProfiles(sStation,
                                            sUser,
                                            sDestinationHost,
                                            nDestinationPort,
                                            sDestinationServerType,
                                            nSecure,
                                            Profiles,
                                            ref sErrorMessage);
                fStopwatch.Stop();
                // Success means the service accepted the mirror request without a fault.
                this.SetAccessSuccess(sMethodName, fStopwatch.Elapsed);
            }
            catch (FaultException<DpuServiceDpuFaultContainer> e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw DpuExceptionFactory.Convert(e, this._sActor, sMethodName);
            }
            catch (CommunicationObjectFaultedException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (FaultException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (CommunicationException e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            catch (Exception e)
            {
                fStopwatch.Stop();
                SetAccessFault(sMethodName, fStopwatch.Elapsed);
                throw new DpuException(this._sActor, sMethodName, e.Message, ErrorCode.CannotHandleConnection);
            }
            finally
            {
                // Abort then Close releases the channel whatever the outcome of the mirror
                // request.
                wcfClient.Abort();
                wcfClient.Close();
            }
        }
    }
}
