namespace SharpSetup.Prerequisites.Base {
    using System.Collections.Generic;

    /// <summary>
    /// Tells where prerequisites are looked up.
    /// </summary>
    public interface ISpecialFolderProvider {
        IEnumerable<string> GetPrerequisiteFolders();
    }
}
