<%@ WebService Language="C#" Class="DpuWebServiceLayer.DpuService" %>
