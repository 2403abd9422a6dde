/*
 * Supplies prerequisite search folders at run time: the current working directory, then the
 * executing assembly's directory. Both are returned as given, without trailing backslashes, even
 * when they are the same.
 */
namespace SharpSetup.Prerequisites.Base {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.IO;
    using Microsoft.Win32;

    public class RunTimeSpecialFolderProvider : ISpecialFolderProvider {

        #region ISpecialFolderProvider Members

        public IEnumerable<string> GetPrerequisiteFolders() {
            //Return list of strings with current directory
            return new List<string> {
                Environment.CurrentDirectory,
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
            };
        }

        #endregion
    }
}
