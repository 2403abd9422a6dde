/*
 * Holds the state of the SQL Server selector and keeps it in step with the installer session. Load
 * fills the server list from the registry and reads four session properties. After that, each
 * change to the server, authentication, user name or password raises PropertyChanged. The class's
 * own handler then clears the last test result, sets the enabled flags and writes all four values
 * back to the session. ValidateConnectionData and TestConnection try the current values against a
 * live server.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Globalization;
using SharpSetup.Base;
using SharpSetup.Properties;

namespace SharpSetup.UI.ViewModels
{
    /// <summary>
    /// State of the SQL Server selector: the servers installed on this machine, the chosen server
    /// and login, and the outcome of the last connection test. Changes are written to the
    /// installer session's properties named with ModelPropertyPrefix.
    /// </summary>
    internal class SqlServerSelectorViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields, written only through SetField so that a change is announced.
        /// </summary>
        string _CurrentServer;
        bool _WindowsAuthentication;
        string _Username;
        string _Password;
        bool _UsernameEnabled;
        bool _PasswordEnabled;

        /// <summary>
        /// Load replaces this list with a new instance and announces no change for it, so bindings
        /// must read the property again after Load.
        /// </summary>
        public BindingList<string> AvailableServers { get; set; }

        public string CurrentServer
        {
            get { return _CurrentServer; }
            set { this.SetField(ref _CurrentServer, value, "CurrentServer"); }
        }

        public bool WindowsAuthentication
        {
            get { return _WindowsAuthentication; }
            set { this.SetField(ref _WindowsAuthentication, value, "WindowsAuthentication"); }
        }

        public string Username
        {
            get { return _Username; }
            set { this.SetField(ref _Username, value, "Username"); }
        }

        public string Password
        {
            get { return _Password; }
            set { this.SetField(ref _Password, value, "Password"); }
        }

        public bool UsernameEnabled
        {
            get { return _UsernameEnabled; }
            set { this.SetField(ref _UsernameEnabled, value, "UsernameEnabled"); }
        }

        public bool PasswordEnabled
        {
            get { return _PasswordEnabled; }
            set { this.SetField(ref _PasswordEnabled, value, "PasswordEnabled"); }
        }

        /// <summary>
        /// Outcome of the last ValidateConnectionData; null until the current values are tested.
        /// </summary>
        public bool? ConnectionSuccessful { get; set; }

        /// <summary>
        /// Start of the session property names: with the prefix DB, the values go to DB_SERVER,
        /// DB_WINDOWSAUTHENTICATION, DB_USERNAME and DB_PASSWORD.
        /// </summary>
        public string ModelPropertyPrefix { get; set; }

        /// <summary>
        /// SQL text run by ValidateConnectionData; the first column of its first row becomes the
        /// int result.
        /// </summary>
        public string ModelTestCommand { get; set; }

        public SqlServerSelectorViewModel()
        {
            AvailableServers = new BindingList<string>();
            // The model handles its own PropertyChanged, and that handler is where edits reach the
            // session.
            this.PropertyChanged += new PropertyChangedEventHandler(SqlServerSelectorViewModel_PropertyChanged);
        }

        /// <summary>
        /// Lists the instances installed on this machine and takes the current values from the
        /// installer session, or else the first server and Windows authentication.
        /// </summary>
        public void Load()
        {
            var servers = new List<string>();
            // PreferNative falls back to the other registry view. A null result, when the value is
            // absent, leaves the list empty.
            string[] instances = WindowsRegistry.GetMultiStringValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server", "InstalledInstances", WindowsRegistryReadType.PreferNative);
            if (instances != null)
            {
                // On machine PC1, the instance SQLEXPRESS becomes "PC1\SQLEXPRESS" and MSSQLSERVER
                // becomes plain "PC1".
                foreach (string instance in instances)
                {
                    // The default instance is reached by the machine name alone.
                    servers.Add(instance == "MSSQLSERVER" ? Environment.MachineName : Environment.MachineName + "\\" + instance);
                }
            }
            AvailableServers = new BindingList<string>(servers);

            string server = null, windowsAuthentication = null, username = null, password = null;
            // Without an open session, all four values stay null and the defaults below apply.
            if (MsiConnection.Instance.IsOpened)
            {
                server = MsiConnection.Instance.GetProperty(ModelPropertyPrefix + "_SERVER");
                windowsAuthentication = MsiConnection.Instance.GetProperty(ModelPropertyPrefix + "_WINDOWSAUTHENTICATION");
                username = MsiConnection.Instance.GetProperty(ModelPropertyPrefix + "_USERNAME");
                password = MsiConnection.Instance.GetProperty(ModelPropertyPrefix + "_PASSWORD");
            }
            // A stored server wins; otherwise the first listed instance is used, or an empty
            // string when none is installed.
            CurrentServer = !string.IsNullOrEmpty(server) ? server : (servers.Count > 0 ? servers[0] : "");
            // An empty value or "1" means Windows authentication; "0" or any other text gives
            // false.
            WindowsAuthentication = string.IsNullOrEmpty(windowsAuthentication) || windowsAuthentication == "1";
            Username = username;
            Password = password;
            // The handler already sets these flags, but it only runs when a watched value actually
            // changed, so they are set here as well.
            UsernameEnabled = PasswordEnabled = !WindowsAuthentication;
        }

        void SqlServerSelectorViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the four connection values act here. The enabled flags raise PropertyChanged
            // too but fall through, so setting them from this handler does not recurse.
            switch (e.PropertyName)
            {
                case "CurrentServer":
                case "WindowsAuthentication":
                case "Username":
                case "Password":
                    // A changed value invalidates the last test until ValidateConnectionData runs
                    // again.
                    ConnectionSuccessful = null;
                    UsernameEnabled = !WindowsAuthentication;
                    PasswordEnabled = !WindowsAuthentication;
                    // Writes all four values, not only the one that changed.
                    UpdateProperties();
                    break;
            }
        }

        void UpdateProperties()
        {
            // Without an open session, edits stay in the model only.
            if (!MsiConnection.Instance.IsOpened)
                return;

            // Null is written as an empty string, which Load treats as not set for the server and
            // authentication.
            MsiConnection.Instance.SetProperty(ModelPropertyPrefix + "_SERVER", CurrentServer ?? "");
            MsiConnection.Instance.SetProperty(ModelPropertyPrefix + "_WINDOWSAUTHENTICATION", WindowsAuthentication ? "1" : "0");
            MsiConnection.Instance.SetProperty(ModelPropertyPrefix + "_USERNAME", Username ?? "");
            MsiConnection.Instance.SetProperty(ModelPropertyPrefix + "_PASSWORD", Password ?? "");
        }

        /// <summary>
        /// Connects with the current values and runs ModelTestCommand, returning its scalar result.
        /// Sets ConnectionSuccessful and lets a failure go on to the caller.
        /// </summary>
        public int ValidateConnectionData()
        {
            var builder = new SqlConnectionStringBuilder();
            builder.DataSource = CurrentServer;
            // With Windows authentication, the user name and password are left out of the
            // connection string.
            if (WindowsAuthentication)
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = Username ?? "";
                builder.Password = Password ?? "";
            }

            try
            {
                int result;
                using (var connection = new SqlConnection(builder.ConnectionString))
                using (var command = new SqlCommand(ModelTestCommand, connection))
                {
                    connection.Open();
                    // ExecuteScalar gives the first column of the first row. Convert.ToInt32 turns
                    // null (no rows) into 0 and throws for values it cannot convert, such as
                    // DBNull.
                    result = Convert.ToInt32(command.ExecuteScalar(), CultureInfo.InvariantCulture);
                }
                // Reached only when opening, running and converting have all succeeded.
                ConnectionSuccessful = true;
                return result;
            }
            catch
            {
                // Any failure marks the test as failed and is rethrown with its stack trace
                // intact.
                ConnectionSuccessful = false;
                throw;
            }
        }

        /// <summary>
        /// Tests the connection and reports the outcome text, with true for a failure.
        /// </summary>
        public void TestConnection(Action<string, bool> report)
        {
            try
            {
                // The returned value is ignored here; only whether the call threw matters.
                ValidateConnectionData();
            }
            catch (Exception e)
            {
                // The exception message fills the resource's format placeholder, and true tells
                // the caller this is a failure.
                report(string.Format(CultureInfo.CurrentCulture, Resources.SqlServerSelector_ConnectionError, e.Message), true);
                return;
            }
            report(Resources.SqlServerSelector_ConnectionSuccessful, false);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void SetField<T>(ref T field, T value, string propertyName)
        {
            // Equal values raise nothing, so assigning the same server again neither clears
            // ConnectionSuccessful nor writes to the session.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                RaisePropertyChanged(propertyName);
            }
        }
    }
}
