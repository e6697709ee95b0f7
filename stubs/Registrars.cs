// Stand-in for the configuration editor's design framework: the registrars a plug-in derives
// from and the command and node-creation services they fill. Written from the plug-in's calls.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Configuration.Design {
    /// <summary>
    /// A command the editor offers on a node.
    /// </summary>
    public sealed class UICommand {
        private string text;
        private string longText;
        private Action<ConfigurationNode> execute;

        public UICommand(string text, string longText, Action<ConfigurationNode> execute) {
            this.text = text;
            this.longText = longText;
            this.execute = execute;
        }

        public string Text {
            get { return text; }
        }

        public string LongText {
            get { return longText; }
        }

        public void Execute(ConfigurationNode node) {
            execute(node);
        }
    }

    /// <summary>
    /// The commands registered for each node type.
    /// </summary>
    public sealed class UICommandService {
        private Dictionary<Type, List<UICommand>> commands = new Dictionary<Type, List<UICommand>>();

        public void AddCommand(Type nodeType, UICommand command) {
            if (!commands.ContainsKey(nodeType)) {
                commands[nodeType] = new List<UICommand>();
            }
            commands[nodeType].Add(command);
        }

        public IList<UICommand> GetCommands(Type nodeType) {
            return commands.ContainsKey(nodeType) ? commands[nodeType] : new List<UICommand>();
        }
    }

    /// <summary>
    /// Creates the node that stands for a configuration data object, by the maps registered.
    /// </summary>
    public sealed class NodeCreationService {
        private Dictionary<Type, Type> nodeTypes = new Dictionary<Type, Type>();
        private Dictionary<Type, string> nodeNames = new Dictionary<Type, string>();

        public void AddNodeMap(string name, Type nodeType, Type dataType) {
            nodeTypes[dataType] = nodeType;
            nodeNames[dataType] = name;
        }

        public string GetNodeName(Type dataType) {
            return nodeNames[dataType];
        }

        public ConfigurationNode CreateNode(object data) {
            return (ConfigurationNode)Activator.CreateInstance(nodeTypes[data.GetType()], data);
        }
    }

    public abstract class CommandRegistrar {
        private IServiceProvider serviceProvider;

        protected CommandRegistrar(IServiceProvider serviceProvider) {
            this.serviceProvider = serviceProvider;
        }

        public abstract void Register();

        /// <summary>
        /// Offers on each node of the parent type a command that adds a new child node under it.
        /// </summary>
        protected void AddMultipleChildNodeCommand(string text, string longText, Type childNodeType, Type parentNodeType) {
            CommandService.AddCommand(parentNodeType, new UICommand(text, longText, delegate(ConfigurationNode node) {
                node.AddNode((ConfigurationNode)Activator.CreateInstance(childNodeType));
            }));
        }

        /// <summary>
        /// Offers the commands every node has; here, removing it.
        /// </summary>
        protected void AddDefaultCommands(Type nodeType) {
            CommandService.AddCommand(nodeType, new UICommand("Remove", "Removes the node.", delegate(ConfigurationNode node) {
                node.Remove();
            }));
        }

        private UICommandService CommandService {
            get { return (UICommandService)serviceProvider.GetService(typeof(UICommandService)); }
        }
    }

    public abstract class NodeMapRegistrar {
        private IServiceProvider serviceProvider;

        protected NodeMapRegistrar(IServiceProvider serviceProvider) {
            this.serviceProvider = serviceProvider;
        }

        public abstract void Register();

        protected void AddMultipleNodeMap(string name, Type nodeType, Type dataType) {
            NodeCreationService service = (NodeCreationService)serviceProvider.GetService(typeof(NodeCreationService));
            service.AddNodeMap(name, nodeType, dataType);
        }
    }
}
