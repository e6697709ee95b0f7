/*
 * Holds the file listener's saved settings as a configuration element: file name, size limit and
 * formatter name sit in the element's property bag under their attribute keys, next to the
 * inherited name and trace options. The constructor sets all four, and the formatter is kept only
 * as a name.
 */
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;

namespace Rendario.EnterpriseLibrary.Extensions {
    /// <summary>
    /// Saved settings of the file listener: the file name, its size limit and the name of its
    /// formatter.
    /// </summary>
    public class InfraStandaloneLoggingTraceListenerData : TraceListenerData {
        public InfraStandaloneLoggingTraceListenerData(string name, string loggingFileName, uint fileSize, string formatter) {
            this.Name = name;
            this.LoggingFileName = loggingFileName;
            this.FileSize = fileSize;
            this.Formatter = formatter;
        }

        [ConfigurationProperty("loggingFileName")]
        public string LoggingFileName {
            get { return (string)this["loggingFileName"]; }
            set { this["loggingFileName"] = value; }
        }

        [ConfigurationProperty("fileSize")]
        public uint FileSize {
            // The unboxing cast needs the stored value to be a uint, which the uint-typed property
            // and its setter keep.
            get { return (uint)this["fileSize"]; }
            set { this["fileSize"] = value; }
        }

        [ConfigurationProperty("formatter")]
        public string Formatter {
            get { return (string)this["formatter"]; }
            set { this["formatter"] = value; }
        }
    }
}
