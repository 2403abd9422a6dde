namespace SharpSetup.Packaging {
    using System;
    using System.IO;

    /// <summary>
    /// Arguments for package close file extensibility function
    /// </summary>
    public class FileCloseEventArgs : EventArgs {

        /// <summary>
        /// Carries the stream produced when a package file is closed. Handlers may replace it.
        /// </summary>
        public FileCloseEventArgs(Stream stream) {
            Stream = stream;
        }
        
        /// <summary>
        /// Gets or sets stream for package provide override
        /// </summary>
        public Stream Stream { get; set; }
    }
}
