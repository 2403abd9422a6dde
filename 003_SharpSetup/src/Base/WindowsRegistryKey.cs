namespace SharpSetup.Base {
    using System;

    /// <summary>
    /// An open registry key, named in full such as HKEY_LOCAL_MACHINE\SOFTWARE\X. Handle is zero
    /// when the key cannot be opened; Dispose closes it.
    /// </summary>
    internal sealed class WindowsRegistryKey : IDisposable {
        /// <param name="keyName">full key name, starting with its root key</param>
        /// <param name="options">view flag: KEY_WOW64_32KEY, KEY_WOW64_64KEY or 0 for native</param>
        /// <param name="readOnly">opens for reading only</param>
        public WindowsRegistryKey(string keyName, int options, bool readOnly) {
            Handle = UIntPtr.Zero;
            int separator = keyName.IndexOf('\\');
            string rootName = separator < 0 ? keyName : keyName.Substring(0, separator);
            string subKey = separator < 0 ? string.Empty : keyName.Substring(separator + 1);

            UIntPtr root;
            switch (rootName.ToUpperInvariant()) {
                case "HKEY_CLASSES_ROOT": root = NativeMethods.HKEY_CLASSES_ROOT; break;
                case "HKEY_CURRENT_USER": root = NativeMethods.HKEY_CURRENT_USER; break;
                case "HKEY_LOCAL_MACHINE": root = NativeMethods.HKEY_LOCAL_MACHINE; break;
                case "HKEY_USERS": root = NativeMethods.HKEY_USERS; break;
                case "HKEY_CURRENT_CONFIG": root = NativeMethods.HKEY_CURRENT_CONFIG; break;
                default: return;
            }

            int access = (readOnly ? NativeMethods.KEY_READ : NativeMethods.KEY_READ | NativeMethods.KEY_WRITE) | options;
            UIntPtr handle;
            if (NativeMethods.RegOpenKeyEx(root, subKey, 0, access, out handle) == NativeMethods.ERROR_SUCCESS) {
                Handle = handle;
            }
        }

        public UIntPtr Handle { get; private set; }

        public void Dispose() {
            if (Handle != UIntPtr.Zero) {
                NativeMethods.RegCloseKey(Handle);
                Handle = UIntPtr.Zero;
            }
        }
    }
}
