/*
 * Checks the plug-in through the same services and calls the editor uses. The constructor
 * registers every design manager on new command and node-creation services, and the helpers work
 * on the nodes only through those services and TypeDescriptor. Add runs the collection's commands
 * and picks one node, Edit applies "Name=Value;..." text through property converters, Saved
 * renders the element's data as one line, and Formatter and Link read and write the "Formatter"
 * property. The tests cover registration, default and edited data, reopening saved data, keeping
 * the formatter link in step, resource texts and null data.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration.Design.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration.Design.TraceListeners;
using Rendario.EnterpriseLibrary.Extensions;
using Rendario.EnterpriseLibrary.Extensions.Design;
using Xunit;

namespace Rendario.EnterpriseLibrary.Extensions.Tests {
    /// <summary>
    /// The jobs of shared/jobs.md, driven as the editor drives the plug-in.
    /// </summary>
    public class JobTests {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with empty services and
        /// an empty collection.
        /// </summary>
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

        /// <summary>
        /// Running all commands adds one node of each kind; Single then fails if the requested type
        /// is missing or was added twice.
        /// </summary>
        private TraceListenerNode Add(Type nodeType) {
            foreach (UICommand command in commands.GetCommands(typeof(TraceListenerCollectionNode))) {
                command.Execute(collection);
            }
            return (TraceListenerNode)collection.Nodes.Single(node => node.GetType() == nodeType);
        }

        /// <summary>
        /// Values may not contain ';' or '=', since only the piece after the first '=' is used;
        /// "FileSize=2048" converts "2048" through the property's converter.
        /// </summary>
        private static void Edit(TraceListenerNode node, string edits) {
            foreach (string edit in edits.Split(';')) {
                PropertyDescriptor property = TypeDescriptor.GetProperties(node)[edit.Split('=')[0]];
                property.SetValue(node, property.Converter.ConvertFromString(edit.Split('=')[1]));
            }
        }

        private static string Saved(TraceListenerNode node) {
            TraceListenerData data = node.TraceListenerData;
            // DeclaredOnly leaves out the inherited Name and TraceOutputOptions, which are written
            // first, so the expected strings list only the subclass's own properties in
            // declaration order.
            return data.Name + " " + data.TraceOutputOptions + string.Concat(data.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(property => " " + property.Name + "=" + property.GetValue(data)));
        }

        private static FormatterNode Formatter(TraceListenerNode node) {
            return (FormatterNode)TypeDescriptor.GetProperties(node)["Formatter"].GetValue(node);
        }

        private static void Link(TraceListenerNode node, FormatterNode formatter) {
            TypeDescriptor.GetProperties(node)["Formatter"].SetValue(node, formatter);
        }

        [Theory]
        [InlineData(typeof(InfraLoggingTraceListenerNode), typeof(InfraLoggingTraceListnerData))]
        [InlineData(typeof(InfraStandAloneLoggingTraceListenerNode), typeof(InfraStandaloneLoggingTraceListenerData))]
        public void RegistersAddCommandSharedCommandsAndNodeMap(Type nodeType, Type dataType) {
            TraceListenerNode node = Add(nodeType);
            Assert.IsType(dataType, node.TraceListenerData);
            Assert.IsType(nodeType, nodeMaps.CreateNode(node.TraceListenerData));

            // The node type must carry exactly one command, and running it has to take the node
            // out of the collection.
            commands.GetCommands(nodeType).Single().Execute(node);
            Assert.DoesNotContain(node, collection.Nodes);
        }

        [Theory]
        [InlineData(typeof(InfraLoggingTraceListenerNode), "InfraLoggingTraceListner None LoggingName= RegistryKey= Formatter=")]
        [InlineData(typeof(InfraStandAloneLoggingTraceListenerNode), "InfraDefaultLoggingTraceListner None LoggingFileName= FileSize=1048576 Formatter=")]
        public void AddedNodeStartsFromDefaultData(Type nodeType, string saved) {
            // For example, the file listener must start with FileSize=1048576 and with empty
            // strings for every other setting.
            Assert.Equal(saved, Saved(Add(nodeType)));
        }

        [Theory]
        [InlineData(typeof(InfraLoggingTraceListenerNode), "LoggingName=Application;RegistryKey=Software\\Logs;TraceOutputOptions=DateTime", "InfraLoggingTraceListner DateTime LoggingName=Application RegistryKey=Software\\Logs Formatter=Text")]
        [InlineData(typeof(InfraStandAloneLoggingTraceListenerNode), "LoggingFileName=trace.log;FileSize=2048;TraceOutputOptions=ThreadId", "InfraDefaultLoggingTraceListner ThreadId LoggingFileName=trace.log FileSize=2048 Formatter=Text")]
        public void EditedValuesAreSaved(Type nodeType, string edits, string saved) {
            TraceListenerNode node = Add(nodeType);
            Edit(node, edits);
            Link(node, new FormatterNode("Text"));
            // The second word is the trace options, so "DateTime" shows that the inherited
            // property was edited too.
            Assert.Equal(saved, Saved(node));
        }

        [Theory]
        [InlineData(typeof(InfraLoggingTraceListenerNode), "LoggingName=Application;RegistryKey=Software\\Logs;TraceOutputOptions=DateTime")]
        [InlineData(typeof(InfraStandAloneLoggingTraceListenerNode), "LoggingFileName=trace.log;FileSize=2048;TraceOutputOptions=ThreadId")]
        public void SavedDataOpensAsItsNodeLinkingOnlyTheSavedFormatter(Type nodeType, string edits) {
            TraceListenerNode node = Add(nodeType);
            Edit(node, edits);
            FormatterNode text = new FormatterNode("Text");
            Link(node, text);

            TraceListenerNode opened = (TraceListenerNode)nodeMaps.CreateNode(node.TraceListenerData);
            Assert.IsType(nodeType, opened);
            // The reopened node must carry the same saved values, but no formatter node until it
            // is resolved.
            Assert.Equal(Saved(node), Saved(opened));
            Assert.Null(Formatter(opened));
            opened.ResolveFormatterReference(text);
            // The saved name is "Text", so resolving with "Xml" must leave the first link
            // unchanged.
            opened.ResolveFormatterReference(new FormatterNode("Xml"));
            Assert.Same(text, Formatter(opened));
        }

        [Theory]
        [InlineData(typeof(InfraLoggingTraceListenerNode))]
        [InlineData(typeof(InfraStandAloneLoggingTraceListenerNode))]
        public void FormatterLinkKeepsInStep(Type nodeType) {
            TraceListenerNode node = Add(nodeType);
            FormatterNode text = new FormatterNode("Text");
            FormatterNode xml = new FormatterNode("Xml");
            Link(node, text);
            // Renaming the linked formatter has to update the saved name.
            text.Rename("Plain Text");
            Assert.EndsWith(" Formatter=Plain Text", Saved(node));

            Link(node, xml);
            // After relinking, renaming the old formatter must not change the data, and removing
            // the current one must clear both the link and the saved name.
            text.Rename("Old");
            xml.Remove();
            Assert.Null(Formatter(node));
            Assert.EndsWith(" Formatter=", Saved(node));

            Link(node, text);
            // Linking null has to clear the saved name as well.
            Link(node, null);
            Assert.EndsWith(" Formatter=", Saved(node));
        }

        [Theory]
        [InlineData(typeof(InfraLoggingTraceListenerNode))]
        [InlineData(typeof(InfraStandAloneLoggingTraceListenerNode))]
        public void PropertiesShowDescriptionAndCategoryFromResources(Type nodeType) {
            // Only properties that carry SRDescriptionAttribute are checked, and each node type
            // must have exactly three of them.
            PropertyDescriptor[] properties = TypeDescriptor.GetProperties(nodeType).Cast<PropertyDescriptor>().Where(property => property.Attributes[typeof(SRDescriptionAttribute)] != null).ToArray();
            Assert.Equal(3, properties.Length);
            foreach (PropertyDescriptor property in properties) {
                Assert.False(string.IsNullOrEmpty(property.Description), property.Name);
                Assert.False(string.IsNullOrEmpty(property.Category), property.Name);
            }
        }

        [Fact]
        public void OpeningNullDataThrows() {
            // Both constructors that take saved data must reject null.
            Assert.Throws<ArgumentNullException>(() => new InfraLoggingTraceListenerNode(null));
            Assert.Throws<ArgumentNullException>(() => new InfraStandAloneLoggingTraceListenerNode(null));
        }
    }
}
