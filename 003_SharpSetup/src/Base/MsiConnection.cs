namespace SharpSetup.Base {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using SharpSetup.Properties;

    /// <summary>
    /// The connection to the Windows Installer session of the package being installed.
    /// </summary>
    public sealed class MsiConnection {
        static readonly MsiConnection instance = new MsiConnection();

        /// <summary>
        /// Package path and properties set on it, by the key SaveAs was given.
        /// </summary>
        readonly Dictionary<string, KeyValuePair<string, Dictionary<string, string>>> saved = new Dictionary<string, KeyValuePair<string, Dictionary<string, string>>>();
        Dictionary<string, string> setProperties = new Dictionary<string, string>();
        string packagePath;
        uint handle;

        MsiConnection() { }

        public static MsiConnection Instance {
            get { return instance; }
        }

        /// <summary>
        /// Raised after a property has been set on the session.
        /// </summary>
        public event EventHandler<EventArgs> SettingsChanged;

        public bool IsOpened {
            get { return handle != 0; }
        }

        /// <summary>
        /// Opens an installer session for the package; an open session is closed first.
        /// </summary>
        public void Open(string packagePath) {
            Close();
            uint newHandle;
            uint errorCode = NativeMethods.MsiOpenPackage(packagePath, out newHandle);
            if (errorCode != NativeMethods.ERROR_SUCCESS) {
                throw new MsiException(string.Format(CultureInfo.InvariantCulture, "MsiOpenPackage failed: {0}", errorCode));
            }
            handle = newHandle;
            this.packagePath = packagePath;
            setProperties = new Dictionary<string, string>();
        }

        public string GetProperty(string name) {
            checkOpened();
            uint size = 256;
            StringBuilder buffer;
            uint errorCode;
            do {
                // The size is counted in characters; on ERROR_MORE_DATA it holds the length
                // without the terminating NUL.
                size++;
                buffer = new StringBuilder((int)size);
                errorCode = NativeMethods.MsiGetProperty(handle, name, buffer, ref size);
            }
            while (errorCode == NativeMethods.ERROR_MORE_DATA);

            if (errorCode != NativeMethods.ERROR_SUCCESS) {
                throw new MsiException(string.Format(CultureInfo.InvariantCulture, "MsiGetProperty failed: {0}", errorCode));
            }
            return buffer.ToString();
        }

        public void SetProperty(string name, string value) {
            checkOpened();
            uint errorCode = NativeMethods.MsiSetProperty(handle, name, value);
            if (errorCode != NativeMethods.ERROR_SUCCESS) {
                throw new MsiException(string.Format(CultureInfo.InvariantCulture, "MsiSetProperty failed: {0}", errorCode));
            }
            setProperties[name] = value;
            if (SettingsChanged != null) {
                SettingsChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stores the package path and the properties set on the session under the key, then
        /// closes the session.
        /// </summary>
        public void SaveAs(string key) {
            checkOpened();
            saved[key] = new KeyValuePair<string, Dictionary<string, string>>(packagePath, setProperties);
            Close();
        }

        /// <summary>
        /// Reopens the package saved under the key and sets its properties again.
        /// </summary>
        public void OpenSaved(string key) {
            KeyValuePair<string, Dictionary<string, string>> entry = saved[key];
            Open(entry.Key);
            foreach (KeyValuePair<string, string> property in entry.Value) {
                SetProperty(property.Key, property.Value);
            }
        }

        public void Close() {
            if (handle != 0) {
                NativeMethods.MsiCloseHandle(handle);
                handle = 0;
                packagePath = null;
            }
        }

        void checkOpened() {
            if (!IsOpened) {
                throw new MsiException(PrivateResources.DatabaseNotOpened);
            }
        }
    }
}
