/*
 * Maps the infra logging trace listener node type to its configuration data type, under a display
 * name taken from the resources, so that stored listener data and designer nodes correspond.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration.Design.TraceListeners;
using Rendario.EnterpriseLibrary.Extensions.Design.Properties;

namespace Rendario.EnterpriseLibrary.Extensions.Design {
    internal sealed class InfraLoggingNodeMapRegistrar : NodeMapRegistrar {

        public InfraLoggingNodeMapRegistrar(IServiceProvider serviceProvider) : base(serviceProvider) { }

        public override void Register() {                                                                         
            // This is the multiple form of node map, matching the multiple child node command that
            // lets a collection hold several of these listeners.
            AddMultipleNodeMap(Resources.InfraLoggingTraceListenerNode, typeof(InfraLoggingTraceListenerNode), typeof(InfraLoggingTraceListnerData));
        }
    }
}
