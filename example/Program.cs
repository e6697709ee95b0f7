/*
 * Drives the plug-in as the configuration editor would and prints each step. Main puts a command
 * service and a node-creation service in one container, then creates each design manager named by
 * the plug-in assembly's attributes and calls Register on it, which fills both services. It then
 * runs the collection's commands to add listener nodes, applies the Property=Value arguments from
 * args[2] on, links every node to a formatter named by args[0], renames that formatter to args[1],
 * rebuilds nodes from their saved data, and finally removes the formatter. The console output
 * shows whether each node's saved formatter name follows these changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration.Design.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration.Design.TraceListeners;
using Rendario.EnterpriseLibrary.Extensions.Design;

namespace Rendario.EnterpriseLibrary.Extensions.Example {
    /// <summary>
    /// Does the configuration editor's part, on the stand-in: loads the plug-in, adds its listeners,
    /// edits, saves and opens them. Arguments: formatter name, new formatter name, Property=Value...
    /// </summary>
    public static class Program {
        public static void Main(string[] args) {
            UICommandService commands = new UICommandService();
            NodeCreationService nodeMaps = new NodeCreationService();
            ServiceContainer services = new ServiceContainer();
            services.AddService(typeof(UICommandService), commands);
            services.AddService(typeof(NodeCreationService), nodeMaps);
            // Each manager's Register looks up the two services through the container, so both
            // must be added first.
            foreach (ConfigurationDesignManagerAttribute attribute in typeof(InfraLoggingTraceListenerNode).Assembly.GetCustomAttributes(typeof(ConfigurationDesignManagerAttribute), false)) {
                Console.WriteLine("1. Register " + attribute.ConfigurationDesignManager.Name);
                ((ConfigurationDesignManager)Activator.CreateInstance(attribute.ConfigurationDesignManager)).Register(services);
            }

            TraceListenerCollectionNode collection = new TraceListenerCollectionNode();
            FormatterNode formatter = new FormatterNode(args[0]);
            Console.WriteLine("2. Made " + collection.Name + " and formatter " + formatter.Name);

            // Every command registered on the collection type is run, so each listener kind
            // offered by the plug-in is added once.
            foreach (UICommand command in commands.GetCommands(typeof(TraceListenerCollectionNode))) {
                Console.WriteLine("3. Run " + command.Text + ": " + command.LongText);
                command.Execute(collection);
            }
            // Copied to a list because opened nodes are later appended to it, while the collection
            // itself stays unchanged.
            List<TraceListenerNode> nodes = collection.Nodes.Cast<TraceListenerNode>().ToList();
            foreach (TraceListenerNode node in nodes) {
                Console.WriteLine("3. Added " + node.Name + " (" + node.GetType().Name + ")");
            }

            foreach (string argument in args.Skip(2)) {
                // The limit of 2 keeps any further '=' in the value, so "RegistryKey=a=b" gives
                // ["RegistryKey", "a=b"].
                string[] pair = argument.Split(new char[] { '=' }, 2);
                // Stays set unless at least one node has the property, so an argument that fits
                // only one listener kind is not reported.
                string skipped = "no node has " + pair[0];
                try {
                    foreach (TraceListenerNode node in nodes) {
                        PropertyDescriptor property = TypeDescriptor.GetProperties(node)[pair[0]];
                        if (property != null) {
                            property.SetValue(node, property.Converter.ConvertFromString(pair[1]));
                            skipped = null;
                        }
                    }
                } catch (Exception e) {
                    // Only the first line of a conversion or setter error is printed; nodes later
                    // in the list are not tried for this argument.
                    skipped = e.Message.Split('\n')[0];
                }
                if (skipped != null) {
                    Console.WriteLine("4. Skipped " + argument + ": " + skipped);
                }
            }
            foreach (TraceListenerNode node in nodes) {
                TypeDescriptor.GetProperties(node)["Formatter"].SetValue(node, formatter);
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(node)) {
                    // Only writable properties are listed, as an editor grid would show them.
                    if (!property.IsReadOnly) {
                        Console.WriteLine("4. " + node.Name + "." + property.Name + " = " + Show(property.GetValue(node)) + " [" + property.Category + ": " + property.Description + "]");
                    }
                }
                Console.WriteLine("5. Save " + Show(node.TraceListenerData));
            }

            formatter.Rename(args[1]);
            foreach (TraceListenerNode node in nodes) {
                // Reads the raw "formatter" attribute of each saved element to show whether the
                // rename reached the data.
                Console.WriteLine("6. " + node.Name + " saves formatter " + node.TraceListenerData.ElementInformation.Properties["formatter"].Value);
            }

            // ToList is needed because the loop adds to nodes, and enumerating a live Select over
            // that list would throw.
            foreach (TraceListenerData data in nodes.Select(node => node.TraceListenerData).ToList()) {
                // CreateNode picks the node type mapped to the data's runtime type and passes the
                // data to its constructor.
                TraceListenerNode opened = (TraceListenerNode)nodeMaps.CreateNode(data);
                opened.ResolveFormatterReference(formatter);
                nodes.Add(opened);
                Console.WriteLine("7. Opened " + nodeMaps.GetNodeName(data.GetType()) + " as " + opened.GetType().Name + ": " + Show(opened.TraceListenerData) + ", linked to " + Show(TypeDescriptor.GetProperties(opened)["Formatter"].GetValue(opened)));
            }

            formatter.Remove();
            foreach (TraceListenerNode node in nodes) {
                // Covers both the original and the reopened nodes after the formatter's Removed
                // event has fired.
                Console.WriteLine("8. " + node.Name + " linked to " + Show(TypeDescriptor.GetProperties(node)["Formatter"].GetValue(node)) + ", saves formatter " + node.TraceListenerData.ElementInformation.Properties["formatter"].Value);
            }
        }

        /// <summary>
        /// Formats a value for output: a node by its name, an element by its type name followed by
        /// " name=value" for each configuration property, null as "(none)".
        /// </summary>
        private static string Show(object value) {
            if (value is ConfigurationNode) {
                return ((ConfigurationNode)value).Name;
            }
            if (value is ConfigurationElement) {
                return value.GetType().Name + string.Concat(((ConfigurationElement)value).ElementInformation.Properties.Cast<PropertyInformation>().Select(property => " " + property.Name + "=" + property.Value));
            }
            return value == null ? "(none)" : value.ToString();
        }
    }
}
