using System;
using System.ComponentModel.Design;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration.Design.TraceListeners;
using Rendario.EnterpriseLibrary.Extensions;
using Rendario.EnterpriseLibrary.Extensions.Design;
using Xunit;

namespace Rendario.EnterpriseLibrary.Extensions.Tests {
    /// <summary>
    /// The jobs of shared/jobs.md, driven as the editor drives the plug-in.
    /// </summary>
    public class JobTests {
        private UICommandService commands = new UICommandService();
        private NodeCreationService nodeMaps = new NodeCreationService();
        private TraceListenerCollectionNode collection = new TraceListenerCollectionNode();

        public JobTests() {
            ServiceContainer services = new ServiceContainer();
            services.AddService(typeof(UICommandService), commands);
            services.AddService(typeof(NodeCreationService), nodeMaps);
            foreach (ConfigurationDesignManagerAttribute attribute in typeof(InfraLoggingTraceListenerNode).Assembly.GetCustomAttributes(typeof(ConfigurationDesignManagerAttribute), false)) {
                ((ConfigurationDesignManager)Activator.CreateInstance(attribute.ConfigurationDesignManager)).Register(services);
            }
        }

        private TraceListenerNode Add(Type nodeType) {
            foreach (UICommand command in commands.GetCommands(typeof(TraceListenerCollectionNode))) {
                command.Execute(collection);
            }
            return (TraceListenerNode)collection.Nodes.Single(node => node.GetType() == nodeType);
        }

        [Theory]
        [InlineData(typeof(InfraLoggingTraceListenerNode), typeof(InfraLoggingTraceListnerData))]
        [InlineData(typeof(InfraStandAloneLoggingTraceListenerNode), typeof(InfraStandaloneLoggingTraceListenerData))]
        public void RegistersAddCommandSharedCommandsAndNodeMap(Type nodeType, Type dataType) {
            TraceListenerNode node = Add(nodeType);
            Assert.IsType(dataType, node.TraceListenerData);
            Assert.IsType(nodeType, nodeMaps.CreateNode(node.TraceListenerData));

            commands.GetCommands(nodeType).Single().Execute(node);
            Assert.DoesNotContain(node, collection.Nodes);
        }
    }
}
