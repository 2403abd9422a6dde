namespace SharpSetup.Prerequisites.Base {
    using System;
    using System.Collections.Generic;
    using Microsoft.Win32;
    using System.IO;
    using System.Reflection;
    using SharpSetup.Utilities;

    /// <summary>
    /// Special folder provider for build-time
    /// </summary>
    public class BuildTimeSpecialFolderProvider : ISpecialFolderProvider {
        System.Collections.Generic.IEnumerable<string> additionalPaths;

        public BuildTimeSpecialFolderProvider(System.Collections.Generic.IEnumerable<string> additionalPaths) {
            this.additionalPaths = additionalPaths;
        }

        /// <summary>
        /// Returns list of paths that should be used for pre-requisite manager, adds trailing slashes to each of them
        /// </summary>
        /// <returns>paths that should be used for process</returns>
        public virtual IEnumerable<string> GetPrerequisiteFolders() {
            var paths = new List<string>();

            var envPrerequisitesDirectory = Environment.GetEnvironmentVariable("SHARPSETUP_PREREQUISITES_DIRECTORY");
            // The registry value may hold several folders separated by Path.PathSeparator. Empty
            // segments are dropped.
            var prerequisitesDirectory = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\SharpSetup\\SpecialDirectories", "Prerequisites", "") as string;

            // add environment variable path or registry path
            if (!string.IsNullOrEmpty(envPrerequisitesDirectory))
            {
                paths.Add(envPrerequisitesDirectory);
            }
            else if (!string.IsNullOrEmpty(prerequisitesDirectory))
            {
                paths.AddRange(prerequisitesDirectory.Split(new[] {Path.PathSeparator}, StringSplitOptions.RemoveEmptyEntries));
            }

            // add current directory and the directory of the executing assembly
            paths.Add(Environment.CurrentDirectory);
            paths.Add(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

            // add additional paths
            paths.AddRange(additionalPaths);

            // add trailing \ to every path
            for (int i = 0; i < paths.Count; i++)
            {
                // A trailing backslash is added so that paths differing only by that slash
                // collapse in the Distinct step, and so callers can append file names directly.
                if (!paths[i].EndsWith("\\"))
                    paths[i] += "\\";
            }

            // remove duplicates, preserve order
            return LinqHelper20.Distinct(paths);
        }
    }
}
