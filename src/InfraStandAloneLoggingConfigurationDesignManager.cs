/*
 * Registers stand-alone infra logging support in the designer: Register creates a command
 * registrar and a node map registrar over the given service provider and runs them, commands
 * before node maps.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Configuration.Design;

namespace Rendario.EnterpriseLibrary.Extensions.Design {
    public sealed class InfraStandAloneLoggingConfigurationDesignManager : ConfigurationDesignManager {
        public InfraStandAloneLoggingConfigurationDesignManager() {}

        /// <summary>
        /// Both registrars share the same service provider and are used once, so calling Register
        /// again repeats both registrations.
        /// </summary>
        public override void Register(IServiceProvider serviceProvider) {
            InfraStandAloneLoggingCommandRegistrar commandRegistrar = new InfraStandAloneLoggingCommandRegistrar(serviceProvider);
            commandRegistrar.Register();

            InfraStandAloneLoggingNodeMapRegistrar nodeMapRegistrar = new InfraStandAloneLoggingNodeMapRegistrar(serviceProvider);
            nodeMapRegistrar.Register();
        }
    }
}
