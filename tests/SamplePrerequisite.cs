/*
 * A prerequisite whose own check returns a fixed status described as its name plus " checked", and
 * whose prepare, download and install steps do nothing.
 */
using SharpSetup.Prerequisites.Base;

namespace Tests
{
    /// <summary>
    /// A prerequisite whose own check reports the status it was given.
    /// </summary>
    class SamplePrerequisite : PrerequisiteBase
    {
        readonly string name;
        public PrerequisiteStatus Own;

        public SamplePrerequisite(string id, string name, PrerequisiteStatusType type)
        {
            this.name = name;
            Own = new PrerequisiteStatus { Type = type, Description = name + " checked" };
            Initialize(new PrerequisiteConfiguration { Name = id });
        }

        public override string Name { get { return name; } }
        /// <summary>
        /// The name with " 2.0" appended is what fills the {1} slot of a WillBeInstalled
        /// translation, as CoreTests asserts.
        /// </summary>
        public override string NameToInstall { get { return name + " 2.0"; } }
        public override PrerequisiteStatus GetStatus() { return Own; }
        public override void Prepare() { }
        public override void Download() { }
        public override void Install() { }
    }
}
