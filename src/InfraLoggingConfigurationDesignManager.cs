/*
 * Registers the infra logging support in the designer: Register builds a command registrar and a
 * node map registrar over the same service provider and runs them, commands first.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;

namespace Rendario.EnterpriseLibrary.Extensions.Design {
    public sealed class InfraLoggingConfigurationDesignManager : ConfigurationDesignManager {
        public InfraLoggingConfigurationDesignManager() {}

        /// <summary>
        /// Each registrar is created, used once and then dropped; neither is kept as a field.
        /// </summary>
        public override void Register(IServiceProvider serviceProvider) {
            InfraLoggingCommandRegistrar commandRegistrar = new InfraLoggingCommandRegistrar(serviceProvider);
            commandRegistrar.Register();

            InfraLoggingNodeMapRegistrar nodeMapRegistrar = new InfraLoggingNodeMapRegistrar(serviceProvider);
            nodeMapRegistrar.Register();
        }
    }
}
