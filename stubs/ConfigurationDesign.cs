// Stand-in for the configuration editor's design framework: the node tree, the design manager
// entry point and the attributes the plug-in's nodes carry. Written from the plug-in's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Resources;

namespace Microsoft.Practices.EnterpriseLibrary.Configuration.Design {
    /// <summary>
    /// Entry point of a plug-in; the editor creates it and calls Register with its services.
    /// </summary>
    public abstract class ConfigurationDesignManager {
        public abstract void Register(IServiceProvider serviceProvider);
    }

    /// <summary>
    /// Names a design manager of the assembly that carries it, so the editor can find it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ConfigurationDesignManagerAttribute : Attribute {
        private Type configurationDesignManager;

        public ConfigurationDesignManagerAttribute(Type configurationDesignManager) {
            this.configurationDesignManager = configurationDesignManager;
        }

        public Type ConfigurationDesignManager {
            get { return configurationDesignManager; }
        }
    }

    public delegate void ConfigurationNodeChangedEventHandler(object sender, ConfigurationNodeChangedEventArgs e);

    public class ConfigurationNodeChangedEventArgs : EventArgs {
        private ConfigurationNode node;

        public ConfigurationNodeChangedEventArgs(ConfigurationNode node) {
            this.node = node;
        }

        public ConfigurationNode Node {
            get { return node; }
        }
    }

    /// <summary>
    /// A named node of the editor's tree.
    /// </summary>
    public abstract class ConfigurationNode {
        private string name;
        private ConfigurationNode parent;
        private List<ConfigurationNode> nodes = new List<ConfigurationNode>();

        public event ConfigurationNodeChangedEventHandler Renamed;
        public event ConfigurationNodeChangedEventHandler Removed;

        public string Name {
            get { return name; }
        }

        public IList<ConfigurationNode> Nodes {
            get { return nodes.AsReadOnly(); }
        }

        public void AddNode(ConfigurationNode node) {
            node.parent = this;
            nodes.Add(node);
        }

        public void Rename(string newName) {
            name = newName;
            if (Renamed != null) {
                Renamed(this, new ConfigurationNodeChangedEventArgs(this));
            }
        }

        /// <summary>
        /// Takes the node out of its parent and tells whoever links it.
        /// </summary>
        public void Remove() {
            if (parent != null) {
                parent.nodes.Remove(this);
                parent = null;
            }
            if (Removed != null) {
                Removed(this, new ConfigurationNodeChangedEventArgs(this));
            }
        }
    }

    public static class LinkNodeHelper {
        /// <summary>
        /// Moves the removed and renamed handlers from the old referenced node to the new one.
        /// </summary>
        public static T CreateReference<T>(T oldReference, T newReference, ConfigurationNodeChangedEventHandler removedHandler, ConfigurationNodeChangedEventHandler renamedHandler) where T : ConfigurationNode {
            if (oldReference != null) {
                oldReference.Removed -= removedHandler;
                oldReference.Renamed -= renamedHandler;
            }
            if (newReference != null) {
                newReference.Removed += removedHandler;
                newReference.Renamed += renamedHandler;
            }
            return newReference;
        }
    }

    /// <summary>
    /// Plain stand-in of the editor's drop-down that picks a referenced node.
    /// </summary>
    public class ReferenceEditor : UITypeEditor {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ReferenceTypeAttribute : Attribute {
        private Type referenceType;

        public ReferenceTypeAttribute(Type referenceType) {
            this.referenceType = referenceType;
        }

        public Type ReferenceType {
            get { return referenceType; }
        }
    }

    /// <summary>
    /// A description read from the resources of the given type.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SRDescriptionAttribute : DescriptionAttribute {
        public SRDescriptionAttribute(string key, Type resourceType)
            : base(new ResourceManager(resourceType).GetString(key)) {
        }
    }

    /// <summary>
    /// A category read from the resources of the given type.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SRCategoryAttribute : CategoryAttribute {
        public SRCategoryAttribute(string key, Type resourceType)
            : base(new ResourceManager(resourceType).GetString(key)) {
        }
    }
}
