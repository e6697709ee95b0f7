// Stand-in for the configuration editor's logging design framework: the trace listener data and
// the trace listener and formatter nodes. Written from the plug-in's calls.
using System.Configuration;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration {
    /// <summary>
    /// The saved settings of one trace listener.
    /// </summary>
    public class TraceListenerData : ConfigurationElement {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        [ConfigurationProperty("traceOutputOptions", DefaultValue = TraceOptions.None)]
        public TraceOptions TraceOutputOptions {
            get { return (TraceOptions)this["traceOutputOptions"]; }
            set { this["traceOutputOptions"] = value; }
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration.Design.TraceListeners {
    public sealed class TraceListenerCollectionNode : ConfigurationNode {
        public TraceListenerCollectionNode() {
            Rename("Trace Listeners");
        }
    }

    public abstract class TraceListenerNode : ConfigurationNode {
        private TraceOptions traceOutputOptions;

        public TraceOptions TraceOutputOptions {
            get { return traceOutputOptions; }
            set { traceOutputOptions = value; }
        }

        /// <summary>
        /// The data that is saved for this node.
        /// </summary>
        public abstract TraceListenerData TraceListenerData { get; }

        /// <summary>
        /// The editor calls this with each formatter node once the formatter nodes exist.
        /// </summary>
        public void ResolveFormatterReference(ConfigurationNode formatterNode) {
            SetFormatterReference(formatterNode);
        }

        protected virtual void SetFormatterReference(ConfigurationNode formatterNodeReference) {
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration.Design.Formatters {
    public class FormatterNode : ConfigurationNode {
        public FormatterNode(string name) {
            Rename(name);
        }
    }
}
