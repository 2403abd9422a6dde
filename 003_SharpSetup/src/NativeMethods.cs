/*
 * Declares the Win32 registry functions, the Windows Installer session functions, and the
 * constants that callers compare results with or combine into arguments. The functions that take
 * strings bind to their W entry points with CharSet.Unicode, so strings cross as UTF-16. These
 * functions report errors as return codes rather than exceptions. Callers check them against
 * ERROR_SUCCESS, and ERROR_MORE_DATA drives the retry loop in MsiConnection.GetProperty.
 */
namespace SharpSetup {
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Windows API declarations: the registry functions of advapi32.dll, the Windows Installer
    /// functions of msi.dll and the message box flags.
    /// </summary>
    internal static class NativeMethods {
        /// <summary>
        /// Both the registry and the installer functions return these codes. ERROR_MORE_DATA means
        /// the buffer was too small and the size argument now holds the length that is needed.
        /// </summary>
        internal const int ERROR_SUCCESS = 0;
        internal const int ERROR_FILE_NOT_FOUND = 2;
        internal const int ERROR_MORE_DATA = 234;
        internal const int ERROR_NO_MORE_ITEMS = 259;

        /// <summary>
        /// Registry value types, as reported through lpType by RegQueryValueEx.
        /// </summary>
        internal const int REG_SZ = 1;
        internal const int REG_EXPAND_SZ = 2;
        internal const int REG_BINARY = 3;
        internal const int REG_DWORD = 4;
        internal const int REG_MULTI_SZ = 7;
        internal const int REG_QWORD = 11;

        /// <summary>
        /// Access masks for RegOpenKeyEx. WindowsRegistryKey ORs one of the WOW64 flags into
        /// KEY_READ, or into KEY_READ | KEY_WRITE, to pick the 32-bit or 64-bit view.
        /// </summary>
        internal const int KEY_READ = 0x20019;
        internal const int KEY_WRITE = 0x20006;
        internal const int KEY_WOW64_64KEY = 0x0100;
        internal const int KEY_WOW64_32KEY = 0x0200;

        /// <summary>
        /// Predefined root handles. WindowsRegistryKey maps the first segment of a key name, such
        /// as HKEY_LOCAL_MACHINE, to one of these.
        /// </summary>
        internal static readonly UIntPtr HKEY_CLASSES_ROOT = new UIntPtr(0x80000000u);
        internal static readonly UIntPtr HKEY_CURRENT_USER = new UIntPtr(0x80000001u);
        internal static readonly UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);
        internal static readonly UIntPtr HKEY_USERS = new UIntPtr(0x80000003u);
        internal static readonly UIntPtr HKEY_CURRENT_CONFIG = new UIntPtr(0x80000005u);

        /// <summary>
        /// Masks that split a message box style value into its button bits and its icon bits.
        /// </summary>
        internal const uint MB_TYPEMASK = 0x0000000Fu;
        internal const uint MB_ICONMASK = 0x000000F0u;

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RegOpenKeyExW")]
        internal static extern int RegOpenKeyEx(UIntPtr hKey, string subKey, int ulOptions, int samDesired, out UIntPtr hkResult);

        /// <summary>
        /// The three overloads of this entry point differ only in the data buffer. lpcbData is
        /// counted in bytes in every case, including the char and StringBuilder forms.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RegQueryValueExW")]
        internal static extern int RegQueryValueEx(UIntPtr hKey, string lpValueName, int lpReserved, out uint lpType, StringBuilder lpData, ref uint lpcbData);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RegQueryValueExW")]
        internal static extern int RegQueryValueEx(UIntPtr hKey, string lpValueName, int lpReserved, out uint lpType, [Out] char[] lpData, ref uint lpcbData);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RegQueryValueExW")]
        internal static extern int RegQueryValueEx(UIntPtr hKey, string lpValueName, int lpReserved, out uint lpType, [Out] byte[] lpData, ref uint lpcbData);

        /// <summary>
        /// Unlike RegEnumKeyEx, this returns uint. lpcValueName is counted in characters.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RegEnumValueW")]
        internal static extern uint RegEnumValue(UIntPtr hKey, uint dwIndex, StringBuilder lpValueName, ref uint lpcValueName, IntPtr lpReserved, IntPtr lpType, IntPtr lpData, IntPtr lpcbData);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RegEnumKeyExW")]
        internal static extern int RegEnumKeyEx(UIntPtr hKey, uint dwIndex, StringBuilder lpName, ref uint lpcName, IntPtr lpReserved, IntPtr lpClass, IntPtr lpcClass, out long lpftLastWriteTime);

        [DllImport("advapi32.dll", EntryPoint = "RegCloseKey")]
        internal static extern int RegCloseKey(UIntPtr hKey);

        /// <summary>
        /// Installer handles are 32-bit values here, held as uint by MsiConnection, where zero
        /// means no session is open.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Unicode, EntryPoint = "MsiOpenPackageW")]
        internal static extern uint MsiOpenPackage(string szPackagePath, out uint hProduct);

        [DllImport("msi.dll", CharSet = CharSet.Unicode, EntryPoint = "MsiGetPropertyW")]
        internal static extern uint MsiGetProperty(uint hInstall, string szName, StringBuilder szValueBuf, ref uint pchValueBuf);

        [DllImport("msi.dll", CharSet = CharSet.Unicode, EntryPoint = "MsiSetPropertyW")]
        internal static extern uint MsiSetProperty(uint hInstall, string szName, string szValue);

        [DllImport("msi.dll", EntryPoint = "MsiCloseHandle")]
        internal static extern uint MsiCloseHandle(uint hAny);
    }
}
