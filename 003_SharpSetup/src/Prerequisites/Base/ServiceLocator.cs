namespace SharpSetup.Prerequisites.Base {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Central repository of the services the prerequisites use. The hooks default to
    /// DefaultPrerequsiteManagerHooks until the setup registers its own.
    /// </summary>
    public static class ServiceLocator {
        static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        static readonly IPrerequsiteManagerHooks defaultHooks = new DefaultPrerequsiteManagerHooks();

        /// <summary>
        /// Registers the service of type T; null brings the default back.
        /// </summary>
        public static void Register<T>(T service) {
            lock (services) {
                services[typeof(T)] = service;
            }
        }

        public static T Resolve<T>() {
            lock (services) {
                object service;
                if (services.TryGetValue(typeof(T), out service) && service != null) {
                    return (T)service;
                }
            }
            if (typeof(T) == typeof(IPrerequsiteManagerHooks)) {
                return (T)defaultHooks;
            }
            return default(T);
        }
    }
}
