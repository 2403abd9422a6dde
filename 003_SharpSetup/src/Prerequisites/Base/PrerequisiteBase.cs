namespace SharpSetup.Prerequisites.Base {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Microsoft.Win32;
    using System.Xml.Serialization;
    using SharpSetup.Utilities;
    using SharpSetup.Base;
    using System.Xml.XPath;
    using System.ComponentModel;

    /// <summary>
    /// Base class for prerequisites. It derives from MarshalByRefObject so instances can be used
    /// across application domains.
    /// </summary>
    public abstract class PrerequisiteBase : MarshalByRefObject, IPrerequisite {
        int sortOrder;
        
        /// <summary>
        /// Default constructor
        /// </summary>
        protected PrerequisiteBase() { }

        /// <summary>
        /// Gets or sets prerequisite configuration 
        /// </summary>
        protected PrerequisiteConfiguration Configuration { get; set; }

        /// <summary>
        /// Intializes the pre-requisite
        /// </summary>
        /// <param name="pc">pre-requisite configuration node</param>
        public virtual void Initialize(PrerequisiteConfiguration pc) {
            this.Configuration = pc;
        }

        /// <summary>
        /// Gets value indicating overall status of intialization routine
        /// </summary>
        [XmlIgnore()]
        [Browsable(false)]
        public virtual bool InitializationStatus {
            get { return true; }
        }

        /// <summary>
        /// Gets the id of pre-requisite
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public virtual string Id {
            // Throws until Initialize has set Configuration.
            get { return Configuration.Name; }
        }

        /// <summary>
        /// Gets name of prerequisite to install
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public virtual string NameToInstall {
            get { return Name; }
        }

        /// <summary>
        /// Gets other files configuration
        /// </summary>
        [XmlIgnore()]
        [Browsable(false)]
        public virtual string DefaultFileConfiguration {
            get { return "<files xmlns=\"http://sharpsetup.eu/schemas/prerequisite/2011\" />"; }
        }

        [XmlIgnore()]
        [Browsable(false)]
        public virtual IDictionary<string, string> TranslatableStrings {
            // A new empty dictionary is returned on each call, so changes a caller makes to it are
            // lost.
            get { return new Dictionary<string, string>(); }
        }

        #region Generic stuff with default values
        /// <summary>
        /// Gets or sets the sort order of prerequisite
        /// </summary>
        [DefaultValue(0)]
        [Description("Order of appearance in prerequisite list control")]
        public virtual int SortOrder {
            get { return sortOrder; }
            set { sortOrder = value; }
        }
        #endregion

        #region IPrerequisite Members

        [Browsable(false)]
        public abstract string Name { get; }

        [Browsable(false)]
        public PrerequisiteStatus Status {
            // The registered hooks are consulted on every read. A hook status that has a
            // description is returned as-is. A hook status with only a type is given a translated
            // description. Null falls back to GetStatus.
            get {
                // Query central repository for status
                var status = ServiceLocator.Resolve<IPrerequsiteManagerHooks>().QueryStatus(this);

                // Resolve it if found in repository
                if (status != null)
                {
                    if (status.Description != null)
                        return status; // return full result
                    return FromType(status.Type); // return simple result
                }

                // fallback
                return GetStatus();
            }
        }

        protected PrerequisiteStatus FromType(PrerequisiteStatusType type) {
            return new PrerequisiteStatus {
                Type = type,
                Description = string.Format(Configuration.GetTranslationOrDefault(Id + "_" + type.ToString()), this.Name, this.NameToInstall)
            };
        }

        /// <summary>
        /// Prepares phase of pre-requisite
        /// </summary>
        public abstract void Prepare();
        /// <summary>
        /// Retrieves the data needed for installing prerequisite
        /// </summary>
        public abstract void Download();
        /// <summary>
        /// Installs the prerequisite
        /// </summary>
        public abstract void Install();

        /// <summary>
        /// Protected implementation of getting status
        /// </summary>
        /// <returns>pre-requisite status</returns>
        public abstract PrerequisiteStatus GetStatus();

        private bool visible = true;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="PrerequisiteBase"/> is visible.
        /// </summary>
        /// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        [DefaultValue(true)]
        [Description("Specifies whether this prerequisite should be shown in prerequisite list control")]
        public bool Visible {
            // A hook value overrides the setter, so assigning Visible may have no visible effect
            // while a hook answers.
            get {
                // Query central repository for visibility
                bool? visibility = ServiceLocator.Resolve<IPrerequsiteManagerHooks>().QueryVisible(this);

                // Resolve it if found in repository
                if(visibility.HasValue)
                    return visibility.Value;

                // fallback
                return visible;
            }
            set {
                visible = value;
            }
        }
        #endregion
    }
}
