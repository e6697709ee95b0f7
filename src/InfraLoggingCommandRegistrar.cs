/*
 * Registers the designer commands for the infra logging trace listener node. Register first adds a
 * command that creates any number of these nodes under a trace listener collection node, then adds
 * the base class's default commands for the same node type.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration.Design.TraceListeners;
using Rendario.EnterpriseLibrary.Extensions.Design.Properties;

namespace Rendario.EnterpriseLibrary.Extensions.Design {
    internal sealed class InfraLoggingCommandRegistrar : CommandRegistrar {
        public InfraLoggingCommandRegistrar(IServiceProvider serviceProvider) : base(serviceProvider) { }

        public override void Register() {
            AddInfraLoggingTraceListenerCommand();

            AddDefaultCommands(typeof(InfraLoggingTraceListenerNode));
        }
        private void AddInfraLoggingTraceListenerCommand() {
            // The two resource strings give the command's short and long text; the first type is
            // the node the command creates and the second is the parent node it is offered under.
            AddMultipleChildNodeCommand(Resources.InfraLoggingTraceListenerUICommandText, Resources.InfraLoggingTraceListenerUICommandLongText,  typeof(InfraLoggingTraceListenerNode), typeof(TraceListenerCollectionNode));
        }
    }
}
