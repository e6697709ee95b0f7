/*
 * Maps the stand-alone infra logging trace listener node type to the
 * InfraStandaloneLoggingTraceListenerData configuration type, under a display name read from the
 * resources.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration.Design.TraceListeners;
using Rendario.EnterpriseLibrary.Extensions.Design.Properties;

namespace Rendario.EnterpriseLibrary.Extensions.Design {
    internal sealed class InfraStandAloneLoggingNodeMapRegistrar : NodeMapRegistrar {

        public InfraStandAloneLoggingNodeMapRegistrar(IServiceProvider serviceProvider) : base(serviceProvider) { }

        public override void Register() {                                                                         
            // The multiple node map pairs with the multiple child node command, so a collection
            // can hold several stand-alone listeners, each mapped to its own data object.
            AddMultipleNodeMap(Resources.InfraStandAloneLoggingTraceListenerNode, typeof(InfraStandAloneLoggingTraceListenerNode), typeof(InfraStandaloneLoggingTraceListenerData));
        }
    }
}
