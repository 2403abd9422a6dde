/*
 * Tests of registry reads and of the installer session. Registry values are written as files under
 * a fresh store folder through Stores and then read back through WindowsRegistry, covering type
 * mismatches, case-insensitive names, missing keys and the 32- and 64-bit views. The session tests
 * open a package built from name=value lines on the shared MsiConnection singleton and close it in
 * finally blocks, because later tests get the same instance.
 */
using System;
using System.Linq;
using SharpSetup.Base;
using SharpSetup.Prerequisites.Base;
using Xunit;

namespace Tests.SharpSetup
{
    /// <summary>
    /// Registry reads and the installer session, on the advapi32 and msi stand-ins.
    /// </summary>
    public class WindowsApiTests
    {
        const string Key = @"HKEY_LOCAL_MACHINE\SOFTWARE\Sample";

        [Fact]
        public void RegistryReadsReturnWhatTheStoreHolds()
        {
            // A new store folder per test keeps values written by earlier tests out of the
            // listings below.
            Stores.NewRegistry();
            // A 303-character value checks that long strings come back whole.
            string longText = new string('x', 300) + "end";
            Stores.RegistryValue("64", Key, "Text", "REG_SZ", Stores.Wide(longText));
            Stores.RegistryValue("64", Key, "Path", "REG_EXPAND_SZ", Stores.Wide("%TEMP%\\setup"));
            // Wide joins the strings with NUL and adds a final NUL, so the empty last entry gives
            // the double-NUL ending of a multi-string; the read drops it and returns two items.
            Stores.RegistryValue("64", Key, "List", "REG_MULTI_SZ", Stores.Wide("first", "second", ""));
            // REG_DWORD holds four little-endian bytes and REG_QWORD eight; GetNumericValue
            // returns both as ulong, here 42 and 2^40 = 1099511627776.
            Stores.RegistryValue("64", Key, "Small", "REG_DWORD", BitConverter.GetBytes(42u));
            Stores.RegistryValue("64", Key, "Large", "REG_QWORD", BitConverter.GetBytes(1UL << 40));
            Stores.RegistryValue("64", Key, "Data", "REG_BINARY", new byte[] { 1, 2, 3 });
            Stores.RegistryValue("64", Key + @"\Child", "Text", "REG_SZ", Stores.Wide("child"));
            Stores.RegistryValue("64", Key + @"\Other", "Text", "REG_SZ", Stores.Wide("other"));

            Assert.Equal(longText, WindowsRegistry.GetStringValue(Key, "Text"));
            // Key and value names match regardless of case, and the expandable string comes back
            // with %TEMP% unexpanded.
            Assert.Equal("%TEMP%\\setup", WindowsRegistry.GetStringValue(@"hkey_local_machine\software\sample", "path"));
            Assert.Equal(new[] { "first", "second" }, WindowsRegistry.GetMultiStringValue(Key, "List"));
            Assert.Equal(42UL, WindowsRegistry.GetNumericValue(Key, "Small"));
            Assert.Equal(1UL << 40, WindowsRegistry.GetNumericValue(Key, "Large"));
            Assert.Equal(new byte[] { 1, 2, 3 }, WindowsRegistry.GetBinaryValue(Key, "Data"));
            // Value and subkey names come back in sorted order, not in the order they were
            // written.
            Assert.Equal(new[] { "Data", "Large", "List", "Path", "Small", "Text" }, WindowsRegistry.ListValues(Key).ToArray());
            Assert.Equal(new[] { "Child", "Other" }, WindowsRegistry.ListSubkeys(Key).ToArray());

            // Each typed getter returns null when the stored type does not fit it, when the value
            // or key is absent, or when the hive name is unknown.
            Assert.Null(WindowsRegistry.GetStringValue(Key, "Small"));
            Assert.Null(WindowsRegistry.GetNumericValue(Key, "Text"));
            Assert.Null(WindowsRegistry.GetBinaryValue(Key, "List"));
            Assert.Null(WindowsRegistry.GetMultiStringValue(Key, "Missing"));
            Assert.Null(WindowsRegistry.GetStringValue(Key + @"\Missing", "Text"));
            // Listing a missing key yields null rather than an empty sequence.
            Assert.Null(WindowsRegistry.ListValues(Key + @"\Missing"));
            Assert.Null(WindowsRegistry.GetStringValue(@"HKEY_NOWHERE\SOFTWARE", "Text"));
        }

        [Fact]
        public void RegistryViewsAreKeptApart()
        {
            Stores.NewRegistry();
            Stores.RegistryValue("64", Key, "Text", "REG_SZ", Stores.Wide("sixty-four"));
            Stores.RegistryValue("32", Key, "Text", "REG_SZ", Stores.Wide("thirty-two"));
            Stores.RegistryValue("32", Key, "Only32", "REG_DWORD", BitConverter.GetBytes(32u));

            // Read32 and Read64 each read one view; ReadNative and PreferNative follow the process
            // bitness, taken from IntPtr.Size, when the value exists in the native view.
            Assert.Equal("thirty-two", WindowsRegistry.GetStringValue(Key, "Text", WindowsRegistryReadType.Read32));
            Assert.Equal("sixty-four", WindowsRegistry.GetStringValue(Key, "Text", WindowsRegistryReadType.Read64));
            string native = IntPtr.Size == 8 ? "sixty-four" : "thirty-two";
            Assert.Equal(native, WindowsRegistry.GetStringValue(Key, "Text", WindowsRegistryReadType.ReadNative));
            Assert.Equal(native, WindowsRegistry.GetStringValue(Key, "Text", WindowsRegistryReadType.PreferNative));
            // Only32 exists only in the 32-bit view, so PreferNative finds it whatever the
            // bitness, while Read64 returns null.
            Assert.Equal(32UL, WindowsRegistry.GetNumericValue(Key, "Only32", WindowsRegistryReadType.PreferNative));
            Assert.Null(WindowsRegistry.GetNumericValue(Key, "Only32", WindowsRegistryReadType.Read64));
        }

        [Fact]
        public void InstallerSessionReadsAndSetsPackageProperties()
        {
            var connection = MsiConnection.Instance;
            // Closing first puts the singleton in a known state whatever an earlier test left
            // open.
            connection.Close();
            Assert.False(connection.IsOpened);
            string longValue = new string('v', 400);
            // A 400-character property checks that long values are read whole.
            connection.Open(Stores.Package("ProductName=Sample", "Long=" + longValue));
            int changes = 0;
            EventHandler<EventArgs> changed = (sender, e) => changes++;
            connection.SettingsChanged += changed;
            try
            {
                Assert.True(connection.IsOpened);
                Assert.Equal("Sample", connection.GetProperty("ProductName"));
                Assert.Equal(longValue, connection.GetProperty("Long"));
                // An unknown property reads as an empty string, not null and not an exception.
                Assert.Equal("", connection.GetProperty("Missing"));

                // Setting a property raises SettingsChanged exactly once, and the new value reads
                // back at once.
                connection.SetProperty("INSTALLDIR", "/opt/sample");
                Assert.Equal(1, changes);
                Assert.Equal("/opt/sample", connection.GetProperty("INSTALLDIR"));
            }
            finally
            {
                // Unsubscribing before Close keeps this handler off the shared singleton for later
                // tests.
                connection.SettingsChanged -= changed;
                connection.Close();
            }
            Assert.False(connection.IsOpened);
            // Once the session is closed, reads throw MsiException, and opening a path that does
            // not exist throws and leaves the session closed.
            Assert.Throws<MsiException>(() => connection.GetProperty("ProductName"));
            Assert.Throws<MsiException>(() => connection.Open("/nonexistent/package.msi"));
            Assert.False(connection.IsOpened);
        }

        [Fact]
        public void InstallHooksCloseAndReopenTheSession()
        {
            var connection = MsiConnection.Instance;
            connection.Open(Stores.Package("ProductName=Sample"));
            connection.SetProperty("INSTALLDIR", "/opt/sample");
            // With nothing registered, the locator resolves the default hooks.
            var hooks = ServiceLocator.Resolve<IPrerequsiteManagerHooks>();
            Assert.IsType<DefaultPrerequsiteManagerHooks>(hooks);

            // PreInstall closes the session and PostInstall reopens it; both the package property
            // and the INSTALLDIR value set at run time read back afterwards.
            hooks.PreInstall();
            Assert.False(connection.IsOpened);
            hooks.PostInstall();
            try
            {
                Assert.True(connection.IsOpened);
                Assert.Equal("Sample", connection.GetProperty("ProductName"));
                Assert.Equal("/opt/sample", connection.GetProperty("INSTALLDIR"));
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
