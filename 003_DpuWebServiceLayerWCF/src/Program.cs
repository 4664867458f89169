/*
 * Starts the DPU server. It takes the port and module from the arguments or the registry, builds
 * the log manager and a single DpuService, opens the WCF host and a pipe request manager on that
 * same service, starts the license thread, then blocks until a stop signal. Shutdown runs in
 * reverse order: pipe, host, DpuThread, service.
 */
using System;
using System.IO;
using System.ServiceModel;

using Mono.Unix;
using Mono.Unix.Native;

using DpuProxyLayerWCF.Proxies.Helper;
using DpuWebServiceLayer.DpuServerLayer;
using RentaRo.DpuPipe;
using RentaRo.Logging;
using RentaRo.RegistryClasses;
using RentaRo.Threading;

namespace DpuWebServiceLayerWCF
{
    // The server's start: DpuWebServiceLayerWCF.exe [port [module]]. Without arguments the values Port
    // and Module under HKLM\Software\DalroLor\DpuServer\ apply (defaults 8080 and DpuServer). The
    // service answers at http://127.0.0.1:<port>/<module>/DpuService until SIGINT (Ctrl+C) or SIGTERM.
    public static class Program
    {
        public static int Main(string[] args)
        {
            RegistryBase reg = new RegistryBase(@"Software\DalroLor\DpuServer\");
            reg.Open(RegistryBase.OPEN_MODE.OpenReadCurrentUserAndLocalWarnNoExist);
            // A first argument that isn't a number makes int.Parse throw, and Main ends before
            // anything opens.
            int nPort = args.Length > 0 ? int.Parse(args[0]) : reg.GPPI("Port", 8080);
            string sModule = args.Length > 1 ? args[1] : reg.GPPS("Module", "DpuServer");
            reg.Close();

            string sLogFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "dalrolor", "DpuServer", "DpuServer.log");
            DpuLogManager logMgr = new DpuLogManager(sLogFile, uint.MaxValue, true);
            DpuService service = new DpuService(true, logMgr, nPort);

            // OpenHost throws if the endpoint can't open; this happens before the pipe manager or
            // the license thread starts.
            ServiceHost host = OpenHost(service, nPort, sModule);

            DpuServerRequestManager requestManager = new DpuServerRequestManager(logMgr, true);
            requestManager.SetServiceHost(service);
            requestManager.Start(DpuPipeConnection.ServerPipeName);

            service.StartInitLicenseThread();
            // Endpoints[0] is the single endpoint OpenHost added, so the printed address shows the
            // port and module in use.
            Console.WriteLine("DpuServer answers at {0} (log {1}); Ctrl+C stops it.", host.Description.Endpoints[0].Address, sLogFile);

            // Main blocks here; either signal returns from WaitAny and starts the shutdown.
            UnixSignal.WaitAny(new UnixSignal[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) });

            // Both request sources, the pipe and then the WCF host, close before
            // DpuThread.Shutdown and service.ShutDown run.
            requestManager.Stop();
            host.Close();
            DpuThread.Shutdown();
            service.ShutDown();
            return 0;
        }

        // The endpoint is the one the 005 client library builds for host, port and module.
        public static ServiceHost OpenHost(DpuService service, int nPort, string sModule)
        {
            ServiceHost host = new DpuServiceHost(service);
            // Binding and address both come from WcfBinding, so server and client build them from
            // the same code for host, port and module.
            host.AddServiceEndpoint(typeof(DpuService), WcfBinding.Create(), WcfBinding.Address("127.0.0.1", nPort, sModule).Uri);
            host.Open();
            return host;
        }
    }
}
