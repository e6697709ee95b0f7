using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;
using Rendario.EnterpriseLibrary.Extensions.Design;

// The editor finds this plug-in's design managers through these attributes.
[assembly: ConfigurationDesignManager(typeof(InfraLoggingConfigurationDesignManager))]
[assembly: ConfigurationDesignManager(typeof(InfraStandAloneLoggingConfigurationDesignManager))]
