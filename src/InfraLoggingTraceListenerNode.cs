/*
 * Designer node for an infra logging trace listener. It holds the listener's name, trace output
 * options, logging name, registry key and formatter, and converts between these and the listener's
 * configuration data. The constructor copies fields out of a data object, and the
 * TraceListenerData getter builds a new data object from the current fields on every read. The
 * formatter is held twice: as a linked FormatterNode for editing and as a name string for saving.
 * SetFormatterReference, the Formatter setter and the two formatter event handlers keep the link
 * and the name in step.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration.Design.TraceListeners;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration.Design.Formatters;
using Rendario.EnterpriseLibrary.Extensions.Design.Properties;

namespace Rendario.EnterpriseLibrary.Extensions.Design {
    public sealed class InfraLoggingTraceListenerNode : TraceListenerNode {
        /// <summary>
        /// The formatter name that is saved; it is set from the data at construction, before any
        /// FormatterNode is linked.
        /// </summary>
        private string formatterName;
        private string loggingName;
        private string registryKey;
        /// <summary>
        /// The linked formatter node; it stays null until SetFormatterReference or the Formatter
        /// setter attaches one.
        /// </summary>
        private FormatterNode formatterNode;

        public InfraLoggingTraceListenerNode()
            : this(GetDefaultData()) {
        }

        /// <summary>
        /// EnsureDataNotNull runs inside the first statement, so null data throws
        /// ArgumentNullException before any member of it is read.
        /// </summary>
        public InfraLoggingTraceListenerNode(InfraLoggingTraceListnerData traceListenerData) {
            this.Rename(EnsureDataNotNull(traceListenerData).Name);
            this.TraceOutputOptions = traceListenerData.TraceOutputOptions;
            loggingName = traceListenerData.LoggingName;
            registryKey = traceListenerData.RegistryKey;
            // Only the name is copied here; the matching FormatterNode is linked later by
            // SetFormatterReference.
            this.formatterName = traceListenerData.Formatter;
        }

        public override TraceListenerData TraceListenerData {
            get {
                // A new object is built on each read, so property edits appear in the next data
                // taken. The formatter comes from formatterName, not from formatterNode.
                InfraLoggingTraceListnerData result = new InfraLoggingTraceListnerData(this.Name, loggingName, registryKey, formatterName);
                result.TraceOutputOptions = this.TraceOutputOptions;
                return result;
            }
        }

        [SRDescription("InfraLoggingTraceListenerLoggingName", typeof(Resources))]
        [SRCategory("CategoryGeneral", typeof(Resources))]
        public string LoggingName {
            get { return loggingName; }
            set { loggingName = value; }
        }

        [SRDescription("InfraLoggingTraceListenerRegistryKey", typeof(Resources))]
        [SRCategory("CategoryGeneral", typeof(Resources))]
        public string RegistryKey {
            get { return registryKey; }
            set { registryKey = value; }
        }
        
        [Editor(typeof(ReferenceEditor), typeof(UITypeEditor))]
        [ReferenceType(typeof(FormatterNode))]
        [SRDescription("FormatDescription", typeof(Resources))]
        [SRCategory("CategoryGeneral", typeof(Resources))]
        public FormatterNode Formatter {
            get {
                return this.formatterNode;
            }
            set {
                // LinkNodeHelper ties the removed and renamed handlers below to the referenced
                // node, so later changes to that node update formatterName.
                this.formatterNode = LinkNodeHelper.CreateReference(formatterNode, value, OnFormatterNodeRemoved, OnFormatterNodeRenamed);
                // Choosing no formatter (null) stores an empty string, which is what
                // TraceListenerData then saves.
                this.formatterName = (this.formatterNode == null) ? string.Empty : formatterNode.Name;
            }
        }

        private static InfraLoggingTraceListnerData EnsureDataNotNull(InfraLoggingTraceListnerData configurationData) {
            if (configurationData == null) {
                throw new ArgumentNullException("configurationData");
            }
            return configurationData;
        }
        private static InfraLoggingTraceListnerData GetDefaultData() {
            // A new node starts with a fixed name and with an empty logging name, registry key and
            // formatter, so no formatter is linked at first.
            return new InfraLoggingTraceListnerData("InfraLoggingTraceListner", "", "", "");
        }

        /// <summary>
        /// Links the given node only when its name equals the stored formatterName, using
        /// case-sensitive == on strings. For example, a stored "Text" links a node named "Text" and
        /// leaves one named "text" alone.
        /// </summary>
        protected override void SetFormatterReference(ConfigurationNode formatterNodeReference) {
            if (this.formatterName == formatterNodeReference.Name) {
                this.Formatter = (FormatterNode)formatterNodeReference;
            }
        }

        /// <summary>
        /// Drops the node link and clears the stored formatter name, so the saved data names no
        /// formatter that is gone.
        /// </summary>
        private void OnFormatterNodeRemoved(object sender, ConfigurationNodeChangedEventArgs e) {
            this.formatterNode = null;
            this.formatterName = string.Empty;
        }
        /// <summary>
        /// Keeps the saved name matching the linked node after a rename, so the data from
        /// TraceListenerData still refers to it.
        /// </summary>
        private void OnFormatterNodeRenamed(object sender, ConfigurationNodeChangedEventArgs e) {
            this.formatterName = e.Node.Name;
        }
    }
}
