/*
 * Registers the designer commands for the stand-alone infra logging trace listener node. Register
 * adds a command that creates any number of these nodes under a trace listener collection node,
 * then adds the base class's default commands for that node type.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration.Design.TraceListeners;
using Rendario.EnterpriseLibrary.Extensions.Design.Properties;

namespace Rendario.EnterpriseLibrary.Extensions.Design {
    internal sealed class InfraStandAloneLoggingCommandRegistrar : CommandRegistrar {
        public InfraStandAloneLoggingCommandRegistrar(IServiceProvider serviceProvider) : base(serviceProvider) { }

        public override void Register() {
            AddInfraStandAloneLoggingTraceListenerCommand();

            AddDefaultCommands(typeof(InfraStandAloneLoggingTraceListenerNode));
        }
        private void AddInfraStandAloneLoggingTraceListenerCommand() {            
            // The resource strings are the command's short and long text; the node type is the one
            // created, and the collection node type is the parent the command appears under.
            AddMultipleChildNodeCommand(Resources.InfraStandAloneLoggingTraceListenerUICommandText, Resources.InfraStandAloneLoggingTraceListenerUICommandLongText, typeof(InfraStandAloneLoggingTraceListenerNode), typeof(TraceListenerCollectionNode));
        }
    }
}
