/*
 * Turns faults from the Dpu WCF service into RentaRo DpuException objects so callers deal with one
 * exception type. One overload maps a fault container field by field. The other reads the
 * container from a typed FaultException. When that container is null, it builds a fallback
 * exception from the caller's actor and function names and the fault's message.
 */
using System;
using DpuProxyLayerWCF.DpuWCFServiceProxy;
using System.ServiceModel;
using RentaRo.Exceptions;

namespace DpuProxyLayerWCF.Proxies
{
    /// <summary>
    /// Provide methods for creating DpuExceptions.
    /// </summary>
    public static class DpuExceptionFactory
    {
        public static RentaRo.Exceptions.DpuException Convert(DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer detail)
        {
            // Actor, function and message are copied unchanged, and the error code goes over by a
            // plain cast to the RentaRo ErrorCode type.
            return new RentaRo.Exceptions.DpuException(detail.Actor, detail.Function, detail.Message, (RentaRo.ErrorCodes.ErrorCode)detail.ErrorCode);
        }

        public static RentaRo.Exceptions.DpuException Convert(System.ServiceModel.FaultException<DpuProxyLayerWCF.DpuWCFServiceProxy.DpuServiceDpuFaultContainer> ex, string _sActor, string _sFunction)
        {
            DpuException dpuException = null;
            DpuServiceDpuFaultContainer detail = null;
            if(ex.Detail != null)
            {
                //This is a Dpu exception!
                detail = ex.Detail;
                // Same field mapping as the single-argument overload.
                dpuException = new RentaRo.Exceptions.DpuException(detail.Actor, detail.Function, detail.Message, (RentaRo.ErrorCodes.ErrorCode)detail.ErrorCode);
            }
            else
            {
                //Something went wrong in the exception handling 
                string sActor = _sActor;
                // Null or empty names get placeholders, so a null _sActor yields "unknown actor".
                if (string.IsNullOrEmpty(_sActor))
                {
                    sActor = "unknown actor";
                }
                string sFunction = _sFunction;
                if (string.IsNullOrEmpty(_sFunction))
                {
                    sFunction = "unknown function";
                }
                // The fallback keeps the fault's own message but always uses the
                // ErrorUnknownDpuException code.
                dpuException = new RentaRo.Exceptions.DpuException(sActor, sFunction, ex.Message, RentaRo.ErrorCodes.ErrorCode.ErrorUnknownDpuException);
            }
            return dpuException;
        }
    }
}
