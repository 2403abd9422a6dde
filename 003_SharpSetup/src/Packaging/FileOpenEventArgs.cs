namespace SharpSetup.Packaging {
    using System;
    using System.IO;

    /// <summary>
    /// Arguments for package open file extensibility function
    /// </summary>
    public class FileOpenEventArgs : EventArgs {

        /// <summary>
        /// Gets or sets "override stream" for package builder
        /// </summary>
        public Stream Stream { get; set; }

        /// <summary>
        /// Gets or sets filename
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Gets or sets time stamp of source file
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Gets or sets attributes of source file
        /// </summary>
        public FileAttributes FileAttributes { get; set; }

        /// <summary>
        /// Gets or sets size of source file
        /// </summary>
        public long Size { get; set; }
    }
}
