/*
 * Hosts one given DpuService object for every request. CreateDescription builds the service
 * description by hand from the DpuService class and its ServiceBehavior attribute, and adds the
 * host itself as a behavior. When the host opens, ApplyDispatchBehavior makes the host the
 * instance provider of each endpoint, and every GetInstance call hands back that same object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace DpuWebServiceLayerWCF
{
    // Mono's ServiceHost recurses without end when it reads a contract class that implements
    // interfaces (the WebService base does), so the contract is read from the class alone and every
    // call is served by the one DpuService given.
    public class DpuServiceHost : ServiceHost, IServiceBehavior, IInstanceProvider
    {
        /// <summary>
        /// ServiceHost's singleton constructor keeps service as SingletonInstance and then builds
        /// the description, so SingletonInstance is already set when CreateDescription runs.
        /// </summary>
        public DpuServiceHost(DpuService service) : base(service)
        {
        }

        protected override ServiceDescription CreateDescription(out IDictionary<string, ContractDescription> implementedContracts)
        {
            // The contract is read from the concrete type. It is registered under its
            // ConfigurationName, which is how AddServiceEndpoint(typeof(DpuService), ...) in
            // Program finds it.
            ContractDescription contract = ContractDescription.GetContract(typeof(DpuService));
            implementedContracts = new Dictionary<string, ContractDescription>();
            implementedContracts.Add(contract.ConfigurationName, contract);
            ServiceDescription description = ServiceDescription.GetService(SingletonInstance);
            // The attribute brings InstanceContextMode.Single from the DpuService class into the
            // description.
            description.Behaviors.Add((ServiceBehaviorAttribute)Attribute.GetCustomAttribute(typeof(DpuService), typeof(ServiceBehaviorAttribute)));
            // Registering the host as a behavior is what makes WCF call ApplyDispatchBehavior on
            // it when the host opens.
            description.Behaviors.Add(this);
            return description;
        }

        void IServiceBehavior.ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase host)
        {
            // This runs at Open, after Program has added its endpoint, so that endpoint's dispatch
            // runtime gets this provider.
            foreach (ChannelDispatcher dispatcher in host.ChannelDispatchers)
                foreach (EndpointDispatcher endpoint in dispatcher.Endpoints)
                    endpoint.DispatchRuntime.InstanceProvider = this;
        }

        void IServiceBehavior.AddBindingParameters(ServiceDescription description, ServiceHostBase host, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters)
        {
        }

        void IServiceBehavior.Validate(ServiceDescription description, ServiceHostBase host)
        {
        }

        object IInstanceProvider.GetInstance(InstanceContext context)
        {
            // Both overloads return the object given to the constructor. ReleaseInstance does
            // nothing, so the object is never released per call.
            return SingletonInstance;
        }

        object IInstanceProvider.GetInstance(InstanceContext context, Message message)
        {
            return SingletonInstance;
        }

        void IInstanceProvider.ReleaseInstance(InstanceContext context, object instance)
        {
        }
    }
}
