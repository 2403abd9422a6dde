/*
 * Reads the executing assembly's AssemblyFileVersionAttribute and parses it into a Version. The
 * loop returns on the first attribute found, and null is returned when there is none.
 */
namespace SharpSetup {
    using System;
    using System.Reflection;
    using SharpSetup.Properties;
    using System.Diagnostics.CodeAnalysis;

    internal sealed class InternalHelper {

        InternalHelper() { }

        public static Version getFileVersion() {
            foreach (AssemblyFileVersionAttribute attr in Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)) {
                return new Version(
                        attr.Version
                );
            }
            return null;
        }
    }
}
