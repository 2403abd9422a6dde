namespace SharpSetup.Base {
    using System.Diagnostics.CodeAnalysis;
    using System;

    /// <summary>
    /// Product information class
    /// </summary>
    public class ProductInformation {

        /// <summary>
        /// Gets or sets product code
        /// </summary>
        public Guid ProductCode {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets product version
        /// </summary>
        public Version Version {
            get;
            set;
        }
    }
}
