/*
 * Lets the user pick a SQL Server instance and an authentication mode, keeping all state in a
 * SqlServerSelectorViewModel that the child controls are bound to on Load. PropertyPrefix and
 * TestCommand pass straight through to the view model, and the read-only properties give callers
 * the chosen server and credentials. The Test button asks the view model to test the connection
 * and shows the message it returns in a message box. IsConnectionDataValid runs validation on
 * demand when the view model holds no result yet.
 */
using System;
using System.Windows.Forms;

namespace SharpSetup.UI.Controls
{
    using ViewModels;
    using System.ComponentModel;

    public partial class SqlServerSelector : UserControl
    {
        /// <summary>
        /// Created in the constructor before the property setters run, since those setters write
        /// into it.
        /// </summary>
        private SqlServerSelectorViewModel ViewModel;
        const string TestCommandDefaultValue = "select 0 as result";
        const string PropertyPrefixDefaultValue = "SQL";

        public SqlServerSelector()
        {
            InitializeComponent();
            ViewModel = new SqlServerSelectorViewModel();
            // The defaults go through the properties so they reach the view model, and they equal
            // the DefaultValue attributes, so the designer skips serializing values left
            // unchanged.
            TestCommand = TestCommandDefaultValue;
            PropertyPrefix = PropertyPrefixDefaultValue;
        }

        void SqlServerSelector_Load( object sender, EventArgs e )
        {
            // Must run before binding so AvailableServers is filled when DataSource reads it.
            ViewModel.Load();
                     
            cbServer.DataSource = ViewModel.AvailableServers;
            // OnPropertyChanged writes each edit or selection into the view model at once instead
            // of waiting for validation.
            cbServer.DataBindings.Add( new Binding( "Text", ViewModel, "CurrentServer", false, DataSourceUpdateMode.OnPropertyChanged ) );
            rbWindowsAuthentication.DataBindings.Add( new Binding( "Checked", ViewModel, "WindowsAuthentication", false, DataSourceUpdateMode.OnPropertyChanged ) );
            // The SQL button is bound to the negation of WindowsAuthentication, so one flag drives
            // both radio buttons.
            rbSqlAuthentication.DataBindings.Add( new WinForms.Base.FunctionBinding<Boolean,Boolean>( "Checked", ViewModel, "WindowsAuthentication", v => !v) );
            tbUsername.DataBindings.Add( new Binding( "Text", ViewModel, "Username", false, DataSourceUpdateMode.OnPropertyChanged ) );
            // Enabled is only read: a form disabled under a modal box must not write it back.
            tbUsername.DataBindings.Add( new Binding( "Enabled", ViewModel, "UsernameEnabled", false, DataSourceUpdateMode.Never ) );
            lblUsername.DataBindings.Add( new Binding( "Enabled", ViewModel, "UsernameEnabled", false, DataSourceUpdateMode.Never ) );
            tbPassword.DataBindings.Add( new Binding( "Text", ViewModel, "Password", false, DataSourceUpdateMode.OnPropertyChanged ) );
            tbPassword.DataBindings.Add( new Binding( "Enabled", ViewModel, "PasswordEnabled", false, DataSourceUpdateMode.Never ) );
            lblPassword.DataBindings.Add( new Binding( "Enabled", ViewModel, "PasswordEnabled", false, DataSourceUpdateMode.Never ) );
            // Mono refreshes a control bound to a plain object only on a <Property>Changed event,
            // not on PropertyChanged, so each change is read into the bindings of that property.
            ViewModel.PropertyChanged += ( s, e2 ) =>
            {
                foreach ( Binding binding in BindingContext[ViewModel].Bindings )
                    if ( binding.BindingMemberInfo.BindingField == e2.PropertyName ) binding.ReadValue();
            };
            // Checked only at Load: the Test button is hidden when TestCommand is null or empty,
            // and later changes to TestCommand do not show or hide it.
            btnTest.Visible = !String.IsNullOrEmpty(TestCommand);
        }

        /// <summary>
        /// Checks whether the needed properties are set and loaded properly.
        /// </summary>
        public int ValidateConnectionData()
        {
            return ViewModel.ValidateConnectionData();
        }

        private void btnTest_Click( object sender, EventArgs e )
        {
            // The callback gets a message and an error flag. The flag picks the Error icon over
            // the Information icon.
            this.ViewModel.TestConnection( ( msg, error ) =>
            {
                MessageBoxHelper.Show( this, 
                                        msg,
                                        Properties.Resources.SqlServerSelector_DialogCaption,
                                        MessageBoxButtons.OK,
                                        error ? MessageBoxIcon.Error : MessageBoxIcon.Information,
                                        MessageBoxDefaultButton.Button1
                                      );
            } );
        }

        [DefaultValue( PropertyPrefixDefaultValue )]
        [Category( "SharpSetup" )]
        public string PropertyPrefix
        {
            // Kept only in the view model; the control stores no copy.
            get { return ViewModel.ModelPropertyPrefix; }
            set { ViewModel.ModelPropertyPrefix = value; }
        }

        /// <summary>
        /// Gets or sets command used to connect to database.
        /// </summary>
        [DefaultValue( TestCommandDefaultValue )]
        [Category( "SharpSetup" )]
        [Description( "Command used to verify whether configuration is valid. By default only checks connection, but you may want to check for permissions." )]
        [Browsable( true )]
        public String TestCommand
        {
            get { return ViewModel.ModelTestCommand; }
            set { ViewModel.ModelTestCommand = value; }
        }

        [Browsable( false )]
        public String ServerName
        {
            get
            {
                return ViewModel.CurrentServer;
            }
        }

        [Browsable( false )]
        public Boolean UseWindowsAuthentication
        {
            get
            {
                return ViewModel.WindowsAuthentication;
            }
        }

        [Browsable( false )]
        public Boolean UseSqlAuthentication
        {
            get
            {
                return !ViewModel.WindowsAuthentication;
            }
        }

        [Browsable( false )]
        public String Username
        {
            get
            {
                // Under Windows authentication this returns null even if the text box holds text,
                // so callers need not check the mode first.
                if ( !UseSqlAuthentication ) return null;
                return ViewModel.Username;
            }
        }

        [Browsable( false )]
        public String Password
        {
            get
            {
                // Same rule as Username: null unless SQL authentication is chosen.
                if ( !UseSqlAuthentication ) return null;
                return ViewModel.Password;
            }
        }

        [Browsable( false )]
        public Boolean IsConnectionDataValid
        {
            get
            {
                // A known result is returned without validating again. Otherwise validation runs,
                // any exception it throws is ignored, and the result is read from
                // ConnectionSuccessful afterwards.
                Boolean? result = ViewModel.ConnectionSuccessful;
                if(result == null)
                    try
                    {
                        this.ValidateConnectionData();
                    }
                    catch(Exception){}
                return ViewModel.ConnectionSuccessful.Value;
            }
        }
    }
}
