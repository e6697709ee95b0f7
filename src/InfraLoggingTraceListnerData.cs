/*
 * Holds a listener's saved settings as a configuration element: the log name, the registry key and
 * the formatter name are kept in the element's property bag under their attribute keys, next to
 * the inherited name and trace options. The constructor fills all four settings at once. The
 * formatter is stored as a plain name, not as a node.
 */
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;

namespace Rendario.EnterpriseLibrary.Extensions {
    /// <summary>
    /// Saved settings of the listener identified by a log name and a registry key, with the name
    /// of its formatter.
    /// </summary>
    public class InfraLoggingTraceListnerData : TraceListenerData {
        public InfraLoggingTraceListnerData(string name, string loggingName, string registryKey, string formatter) {
            this.Name = name;
            this.LoggingName = loggingName;
            this.RegistryKey = registryKey;
            this.Formatter = formatter;
        }

        /// <summary>
        /// The attribute key must match the indexer key in both accessors, or the value would be
        /// saved under a different attribute.
        /// </summary>
        [ConfigurationProperty("loggingName")]
        public string LoggingName {
            get { return (string)this["loggingName"]; }
            set { this["loggingName"] = value; }
        }

        [ConfigurationProperty("registryKey")]
        public string RegistryKey {
            get { return (string)this["registryKey"]; }
            set { this["registryKey"] = value; }
        }

        [ConfigurationProperty("formatter")]
        public string Formatter {
            get { return (string)this["formatter"]; }
            set { this["formatter"] = value; }
        }
    }
}
