/*
 * Unit tests of core setup pieces: the feature tree, routing of messages to registered listeners,
 * how prerequisite status and visibility defer to hooks registered with the service locator, and
 * the order of prerequisite folders. Tests that register a listener or hooks, or that change the
 * working directory and an environment variable, undo it in finally blocks so later tests see the
 * defaults.
 */
using System;
using System.IO;
using System.Linq;
using SharpSetup.Base;
using SharpSetup.Prerequisites.Base;
using Xunit;

namespace Tests.SharpSetup
{
    public class CoreTests
    {
        [Fact]
        public void FeatureTreeFindsNestedFeaturesAndRefusesASecondParent()
        {
            var root = new Feature("root");
            var child = new Feature("child", "Child");
            var grandchild = new Feature("grandchild");
            // Setting a parent also lists the child under that parent, so the root's Children
            // lookup below reaches grandchild two levels down.
            child.SetParent(root);
            grandchild.SetParent(child);

            Assert.Same(grandchild, root.Children["grandchild"]);
            Assert.Same(root, child.Parent);
            // The Children indexer yields null for an unknown id rather than throwing.
            Assert.Null(root.Children["missing"]);
            // grandchild already has child as its parent, so a second SetParent call throws with
            // the fixed message checked below.
            var error = Assert.Throws<MsiException>(() => grandchild.SetParent(root));
            Assert.Equal("The parent of this feature has already been set.", error.Message);
        }

        /// <summary>
        /// Counts every message it receives and, when Answer is set, writes it into the event's
        /// Result; when Answer is null it leaves the Result as the helper set it.
        /// </summary>
        class Listener : IMessageListener
        {
            public event EventHandler Disposed;
            public MessageResult? Answer;
            public int Asked;
            public void OnMessage(MessageEventArgs e)
            {
                Asked++;
                if (Answer.HasValue) e.Result = Answer.Value;
            }
            /// <summary>
            /// The test below checks that after this call the listener receives no further
            /// messages.
            /// </summary>
            public void Dispose() { Disposed(this, EventArgs.Empty); }
        }

        [Fact]
        public void MessagesReachListenersUntilTheyAreDisposed()
        {
            var listener = new Listener { Answer = MessageResult.No };
            MessageHelper.RegisterListener(listener);
            try
            {
                Assert.Equal(MessageResult.No, MessageHelper.ShowMessage(this, "Continue?", "Setup", MessageType.YesNo));
                // With no answer set, the expected defaults are Yes for YesNo and YesNoCancel, and
                // Ok for a plain message or RetryCancel.
                listener.Answer = null;
                Assert.Equal(MessageResult.Yes, MessageHelper.ShowMessage(this, "Continue?", "Setup", MessageType.YesNo));
                Assert.Equal(MessageResult.Yes, MessageHelper.ShowMessage(this, "Continue?", "Setup", MessageType.YesNoCancel));
                Assert.Equal(MessageResult.Ok, MessageHelper.ShowMessage(this, "Done"));
                Assert.Equal(MessageResult.Ok, MessageHelper.ShowMessage(this, "Retry?", "Setup", MessageType.RetryCancel, MessageIcon.Warning));
            }
            finally
            {
                listener.Dispose();
            }
            // After disposal the listener would answer No if asked, so a Yes result and an
            // unchanged count show that it was no longer called.
            listener.Answer = MessageResult.No;
            int asked = listener.Asked;
            Assert.Equal(MessageResult.Yes, MessageHelper.ShowMessage(this, "Continue?", "Setup", MessageType.YesNo));
            Assert.Equal(asked, listener.Asked);
        }

        /// <summary>
        /// Re-listing IPrerequsiteManagerHooks makes interface calls to QueryVisible reach the new
        /// method below instead of the base one, while QueryStatus is reached through the override.
        /// </summary>
        class Hooks : DefaultPrerequsiteManagerHooks, IPrerequsiteManagerHooks
        {
            public PrerequisiteStatus Status;
            public bool? Visible;
            public override PrerequisiteStatus QueryStatus(IPrerequisite prerequisite) { return Status; }
            public new bool? QueryVisible(IPrerequisite prerequisite) { return Visible; }
        }

        [Fact]
        public void PrerequisiteStatusAndVisibilityComeFromHooksBeforeThePrerequisite()
        {
            var prerequisite = new SamplePrerequisite("sample", "Sample", PrerequisiteStatusType.AlreadyInstalled);
            var configuration = new PrerequisiteConfiguration { Name = "sample" };
            configuration.Translations["sample_WillBeInstalled"] = "{0} is missing, {1} will be installed";
            // Initializing again replaces the constructor's configuration with one that carries a
            // translation for the WillBeInstalled description.
            prerequisite.Initialize(configuration);
            prerequisite.Visible = false;

            // With the default hooks in place, Status is the very object the prerequisite's own
            // check returned.
            Assert.Same(prerequisite.Own, prerequisite.Status);
            Assert.False(prerequisite.Visible);
            Assert.Equal("sample", prerequisite.Id);

            var hooks = new Hooks();
            ServiceLocator.Register<IPrerequsiteManagerHooks>(hooks);
            try
            {
                hooks.Status = new PrerequisiteStatus { Type = PrerequisiteStatusType.CannotBeInstalled, Description = "full" };
                // A hook status that already has a description comes back as the same object.
                Assert.Same(hooks.Status, prerequisite.Status);

                hooks.Status = new PrerequisiteStatus { Type = PrerequisiteStatusType.WillBeInstalled };
                Assert.Equal(PrerequisiteStatusType.WillBeInstalled, prerequisite.Status.Type);
                // A hook status without a description gets one from the translation keyed id + "_"
                // + type, with {0} as Name and {1} as NameToInstall, here "Sample" and "Sample
                // 2.0".
                Assert.Equal("Sample is missing, Sample 2.0 will be installed", prerequisite.Status.Description);

                hooks.Status = new PrerequisiteStatus { Type = PrerequisiteStatusType.MissingNotCritical };
                // With no translation for the key, the key itself becomes the description.
                Assert.Equal("sample_MissingNotCritical", prerequisite.Status.Description);

                hooks.Visible = true;
                Assert.True(prerequisite.Visible);
                // A null hook answer falls back to the prerequisite's own Visible, which was set
                // false above.
                hooks.Visible = null;
                Assert.False(prerequisite.Visible);
            }
            finally
            {
                // Clearing the registration keeps these hooks from reaching later tests.
                ServiceLocator.Register<IPrerequsiteManagerHooks>(null);
            }
        }

        [Fact]
        public void PrerequisiteFoldersComeInOrderWithoutDuplicates()
        {
            string current = Environment.CurrentDirectory;
            string work = Stores.TempFolder();
            string assemblyFolder = Path.GetDirectoryName(typeof(BuildTimeSpecialFolderProvider).Assembly.Location);
            // The variable and the working directory both feed the build-time folder list, so they
            // are restored in finally; tests share one process and run one at a time.
            Environment.SetEnvironmentVariable("SHARPSETUP_PREREQUISITES_DIRECTORY", "/opt/prerequisites");
            Environment.CurrentDirectory = work;
            try
            {
                // Expected order is the environment folder, the working directory, the assembly
                // folder, then the extra folders, each ending in a backslash; "/extra" repeats
                // "/extra\\" and work repeats the working directory, so both drop out.
                var provider = new BuildTimeSpecialFolderProvider(new[] { "/extra", "/extra\\", work, "/other\\" });
                Assert.Equal(new[] { "/opt/prerequisites\\", work + "\\", assemblyFolder + "\\", "/extra\\", "/other\\" },
                    provider.GetPrerequisiteFolders().ToArray());

                // The run-time provider lists only the working directory and the assembly folder,
                // without trailing backslashes and without the environment folder.
                Assert.Equal(new[] { work, assemblyFolder }, new RunTimeSpecialFolderProvider().GetPrerequisiteFolders().ToArray());
            }
            finally
            {
                Environment.CurrentDirectory = current;
                Environment.SetEnvironmentVariable("SHARPSETUP_PREREQUISITES_DIRECTORY", null);
            }
        }
    }
}
