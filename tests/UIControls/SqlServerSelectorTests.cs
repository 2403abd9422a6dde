/*
 * Tests of the SQL server selector against a Python server process. They cover connection tests
 * with SQL and Windows logins, how the chosen server and login are stored in session properties
 * and restored by a new selector, and how installed instances from the registry fill the server
 * list. Controls are found by name, and the connection test runs on the private view model so that
 * no message box opens.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SharpSetup.Base;
using SharpSetup.UI.Controls;
using SharpSetup.UI.ViewModels;
using Xunit;

namespace Tests.UIControls
{
    public class SqlServerSelectorTests
    {
        static T Find<T>(Control selector, string name) where T : Control
        {
            return (T)selector.Controls.Find(name, true).Single();
        }

        static SqlServerSelector Show(Form form)
        {
            var selector = new SqlServerSelector();
            form.Controls.Add(selector);
            form.Show();
            return selector;
        }

        /// <summary>What the Test button shows, without its message box.</summary>
        static Tuple<string, bool> Test(SqlServerSelector selector)
        {
            // ViewModel is a private instance field read by reflection; TestConnection reports a
            // message and an error flag through the callback, and both are captured here.
            var model = (SqlServerSelectorViewModel)typeof(SqlServerSelector).GetField("ViewModel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(selector);
            Tuple<string, bool> reported = null;
            model.TestConnection((message, error) => reported = Tuple.Create(message, error));
            return reported;
        }

        static void ChooseSqlLogin(Control selector, string server, string user, string password)
        {
            Find<ComboBox>(selector, "cbServer").Text = server;
            // Clicking the SQL authentication option enables the user and password boxes before
            // they are filled.
            Find<RadioButton>(selector, "rbSqlAuthentication").PerformClick();
            Find<TextBox>(selector, "tbUsername").Text = user;
            Find<TextBox>(selector, "tbPassword").Text = password;
        }

        [Fact]
        public void TestConnectionReportsTheServersAnswer()
        {
            MsiConnection.Instance.Close();
            // A fresh, empty registry store gives the selector no installed instances to list.
            Stores.NewRegistry();
            using (var server = new SqlServerStandIn("sa", "secret"))
            using (var form = new Form())
            {
                var selector = Show(form);
                // The server text uses the host,port form with the port the script printed.
                ChooseSqlLogin(selector, "127.0.0.1," + server.Port, "sa", "secret");
                Assert.False(selector.UseWindowsAuthentication);
                Assert.True(Find<RadioButton>(selector, "rbSqlAuthentication").Checked);
                var logins = new[] { "tbUsername", "lblUsername", "tbPassword", "lblPassword" };
                Assert.All(logins, name => Assert.True(Find<Control>(selector, name).Enabled, name));
                // A modal message box disables the form while it is open.
                form.Enabled = false;
                form.Enabled = true;
                // After the form is disabled and enabled again, the login controls are still
                // enabled while SQL authentication is chosen.
                Assert.All(logins, name => Assert.True(Find<Control>(selector, name).Enabled, name));

                Assert.Equal(Tuple.Create("Connection succeeded", false), Test(selector));
                // ValidateConnectionData returns 0 after a successful test, and
                // IsConnectionDataValid follows the result of the last test.
                Assert.Equal(0, selector.ValidateConnectionData());
                Assert.True(selector.IsConnectionDataValid);

                // A wrong password yields an error whose message starts with a fixed prefix and
                // includes the server's login failure text.
                Find<TextBox>(selector, "tbPassword").Text = "wrong";
                var failure = Test(selector);
                Assert.True(failure.Item2);
                Assert.StartsWith("Failed to connect to database. Reason: ", failure.Item1);
                Assert.Contains("Login failed for user 'sa'.", failure.Item1);
                Assert.False(selector.IsConnectionDataValid);

                // Switching to Windows authentication clears Username and Password and disables
                // the login controls, and a connection test then reports an error.
                Find<RadioButton>(selector, "rbWindowsAuthentication").PerformClick();
                Assert.True(selector.UseWindowsAuthentication);
                Assert.False(Find<RadioButton>(selector, "rbSqlAuthentication").Checked);
                Assert.Null(selector.Username);
                Assert.Null(selector.Password);
                Assert.All(logins, name => Assert.False(Find<Control>(selector, name).Enabled, name));
                Assert.True(Test(selector).Item2);
                Assert.False(selector.IsConnectionDataValid);
            }
        }

        [Fact]
        public void ChoicesLandInTheSessionPropertiesAndComeBackFromThem()
        {
            var connection = MsiConnection.Instance;
            Stores.NewRegistry();
            connection.Open(Stores.Package("ProductName=Sample"));
            try
            {
                using (var form = new Form())
                {
                    var selector = Show(form);
                    // With nothing stored in the session, a new selector starts on Windows
                    // authentication.
                    Assert.True(selector.UseWindowsAuthentication);
                    ChooseSqlLogin(selector, "db.example,1433", "app", "pw");
                }
                // Once the first selector's form is disposed, its choices read back from the
                // session, with SQL_WINDOWSAUTHENTICATION set to "0" for a SQL login.
                Assert.Equal("db.example,1433", connection.GetProperty("SQL_SERVER"));
                Assert.Equal("0", connection.GetProperty("SQL_WINDOWSAUTHENTICATION"));
                Assert.Equal("app", connection.GetProperty("SQL_USERNAME"));
                Assert.Equal("pw", connection.GetProperty("SQL_PASSWORD"));

                using (var form = new Form())
                {
                    var selector = Show(form);
                    // A second selector fills its controls from those properties and enables the
                    // login boxes.
                    Assert.Equal("db.example,1433", Find<ComboBox>(selector, "cbServer").Text);
                    Assert.True(Find<RadioButton>(selector, "rbSqlAuthentication").Checked);
                    Assert.Equal("app", selector.Username);
                    Assert.Equal("pw", Find<TextBox>(selector, "tbPassword").Text);
                    Assert.True(Find<TextBox>(selector, "tbUsername").Enabled);
                }
            }
            finally
            {
                connection.Close();
            }
        }

        [Fact]
        public void ServerBoxListsTheInstancesInTheRegistry()
        {
            MsiConnection.Instance.Close();
            Stores.NewRegistry();
            // The value is written to the view that matches the process bitness.
            Stores.RegistryValue(IntPtr.Size == 8 ? "64" : "32", @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Microsoft SQL Server",
                "InstalledInstances", "REG_MULTI_SZ", Stores.Wide("MSSQLSERVER", "SQLEXPRESS", ""));
            using (var form = new Form())
            {
                var selector = Show(form);
                var servers = Find<ComboBox>(selector, "cbServer");
                string machine = Environment.MachineName;
                // MSSQLSERVER, the default instance, appears as the bare machine name and a named
                // instance as machine\name; the first entry becomes the selected server.
                Assert.Equal(new[] { machine, machine + "\\SQLEXPRESS" }, servers.Items.Cast<string>().ToArray());
                Assert.Equal(machine, selector.ServerName);
                Assert.True(selector.UseWindowsAuthentication);
            }
        }
    }
}
