/*
 * Lets a setup UI pick an IIS site, application path, IP address, port and host header, and writes
 * the choice into installer properties. When the administration assembly is present, the
 * constructor reads the server's sites and local addresses, picks a free default port and
 * subscribes to its own change notifications; otherwise it disables every control. Choosing a site
 * switches between two modes: an existing site allows only an application name and shows its
 * binding's port and host, while a new site allows IP, port and host, restored from the values
 * last entered. Each edit records its value and posts one deferred write of six properties, named
 * from ModelPropertyPrefix, to the current synchronization context.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Microsoft.Web.Administration;
using SharpSetup.Base;
using SharpSetup.Utilities;
using System;


namespace SharpSetup.UI.ViewModels
{
    internal class IisApplicationSelectorViewModel : INotifyPropertyChanged
    {
        string _CurrentSiteName;
        bool _SiteNameEnabled;

        public BindingList<string> AvailableSiteNames { get; set; }

        public string CurrentSiteName
        {
            get { return _CurrentSiteName; }

            set { this.SetField(ref _CurrentSiteName, value, "CurrentSiteName"); }
        }

        public bool SiteNameEnabled
        {
            get { return _SiteNameEnabled; }
            set { this.SetField(ref _SiteNameEnabled, value, "SiteNameEnabled"); }
        }

        string _ApplicationName;
        bool _ApplicationNameEnabled;

        public string ApplicationName
        {
            get { return _ApplicationName; }
            set { this.SetField(ref _ApplicationName, value, "ApplicationName"); }
        }

        public bool ApplicationNameEnabled
        {
            get { return _ApplicationNameEnabled; }
            set { this.SetField(ref _ApplicationNameEnabled, value, "ApplicationNameEnabled"); }
        }

        string _CurrentIpAddress;
        bool _IpAddressEnabled;

        public BindingList<string> AvailableIpAddresses { get; set; }

        public string CurrentIpAddress
        {
            get { return _CurrentIpAddress; }
            set { this.SetField(ref _CurrentIpAddress, value, "CurrentIpAddress"); }
        }

        public bool IpAddressEnabled
        {
            get { return _IpAddressEnabled; }
            set { this.SetField(ref _IpAddressEnabled, value, "IpAddressEnabled"); }
        }

        int _PortNumber;
        bool _PortNumberError;
        bool _PortNumberEnabled;

        public int PortNumber
        {
            get { return _PortNumber; }
            // Clamps into 0..65535 before comparing, so 70000 stores 65535 and -5 stores 0; a
            // value that clamps to the current one raises no change.
            set { this.SetField(ref _PortNumber, Math.Max(0, Math.Min(value, 65535)), "PortNumber"); }
        }

        public bool PortNumberError
        {
            get { return _PortNumberError; }
            set { this.SetField(ref _PortNumberError, value, "PortNumberError"); }
        }

        public bool PortNumberEnabled
        {
            get { return _PortNumberEnabled; }
            set { this.SetField(ref _PortNumberEnabled, value, "PortNumberEnabled"); }
        }

        string _Hostname;
        bool _HostnameEnabled;

        public string Hostname
        {
            get { return _Hostname; }
            set { this.SetField(ref _Hostname, value, "Hostname"); }
        }

        public bool HostnameEnabled
        {
            get { return _HostnameEnabled; }
            set { this.SetField(ref _HostnameEnabled, value, "HostnameEnabled"); }
        }

        public bool IsExistingSite
        {
            get
            {
                // Queries the server's site names on every read with case-sensitive string
                // equality, so an empty name or one not among them counts as a new site.
                return iisManager.Sites.Select(site => site.Name).Contains(CurrentSiteName);
            }
        }

        public string ModelApplicationName
        {
            get
            {
                // Removes every slash, not just the leading one, so "/WebApplication" gives
                // "WebApplication".
                return ApplicationName.Replace("/", "");
            }
            set
            {
                // Suppression makes the ApplicationName handler return early, so no write is
                // queued and lastVirtualDirectory is set directly instead. For example, "/my/app"
                // becomes "myapp" and is stored as "/myapp".
                suppressUpdate = true;
                string virtualDirectory = value.Replace("/", "");
                lastVirtualDirectory = "/" + virtualDirectory;
                ApplicationName = lastVirtualDirectory;
                suppressUpdate = false;
            }
        }

        public bool ModelWarnOnBlockedPort { get; set; }

        public string ModelPropertyPrefix { get; set; }

        string _ModelSiteName;
        public string ModelSiteName
        {
            get { return _ModelSiteName; }
            set
            {
                _ModelSiteName = value;
                // A null or empty name falls back to the first site on the server, or to an empty
                // string when there are none, which then counts as a new site.
                CurrentSiteName = (!string.IsNullOrEmpty(value)) ? value : (AvailableSiteNames.FirstOrDefault() ?? "");
            }
        }

        /// <summary>
        /// Ports that set PortNumberError while ModelWarnOnBlockedPort is on, and that are skipped
        /// when the default port is chosen.
        /// </summary>
        readonly int[] blockedPorts = new int[] { 1, 7, 9, 11, 13, 15, 17, 19, 20, 21, 22, 23, 25, 37, 42, 43, 53, 77, 79, 87, 95, 101, 102, 103, 104, 109,  110, 111, 113, 115, 117, 119, 
                                        123, 135, 139, 143, 179, 389, 465, 512, 513, 514, 515, 526, 530, 531, 532, 540, 556, 563, 587, 601, 636, 993, 995, 2049, 4045, 6000 };

        /// <summary>
        /// Host header and address last entered in new-site mode, restored when switching from an
        /// existing site back to a new one.
        /// </summary>
        string lastHostname = "";
        string lastAddress = "";

        ServerManager iisManager;
        /// <summary>
        /// Last port entered, or the free default port found by Initialize; restored whenever a new
        /// site is selected.
        /// </summary>
        int lastPort;
        /// <summary>
        /// Application path last set, restored whenever an existing site is selected.
        /// </summary>
        string lastVirtualDirectory;
        /// <summary>
        /// While true, the handlers for application name, host, address and port return without
        /// recording the value or queuing a write.
        /// </summary>
        bool suppressUpdate;

        public IisApplicationSelectorViewModel()
        {
            // Without the assembly no ServerManager is created and the handler is never
            // subscribed, so the lists stay null and only the disabled flags are set.
            if (CheckDependencies())
                Initialize();
            else
            {
                this.SiteNameEnabled = false;
                this.ApplicationNameEnabled = false;
                this.IpAddressEnabled = false;
                this.PortNumberEnabled = false;
                this.HostnameEnabled = false;
            }
        }

        static bool CheckDependencies()
        {
            return SetupHelper.CheckAssemblyExists("Microsoft.Web.Administration, Version=7.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
        }

        void Initialize()
        {
            // Subscribed before any property is set, so the assignments below already run the
            // handler; setting ModelSiteName selects the first site and loads its binding.
            this.PropertyChanged += new PropertyChangedEventHandler(IisApplicationSelectorViewModel_PropertyChanged);

            iisManager = new ServerManager();

            SiteNameEnabled = true;

            AvailableSiteNames = new BindingList<string>(iisManager.Sites.Cast<Site>().Select(site => site.Name).ToArray());

            // ModelSiteName runs the site-mode switch first; ModelApplicationName then supplies
            // the path restored for existing sites.
            ModelSiteName = "";
            ModelWarnOnBlockedPort = true;
            ModelPropertyPrefix = "WEBSITE";
            ModelApplicationName = "WebApplication";

            // Starts with "*" and adds each unicast address of every interface; Union drops
            // duplicates, and ordering by AddressFamily puts InterNetwork (IPv4) before
            // InterNetworkV6.
            AvailableIpAddresses = new BindingList<string>(new string[] { "*" }.Union(NetworkInterface.GetAllNetworkInterfaces()
                                                                                         .SelectMany(netInterface => netInterface.GetIPProperties().UnicastAddresses)
                                                                                         .Select(addr => addr.Address)
                                                                                         .OrderBy(addr => addr.AddressFamily)
                                                                                         .Select(addr => addr.ToString())).ToArray());

            // Takes the port part of each http binding's "ip:port:host" string and adds the
            // blocked list, so the default skips both.
            var bindingPorts = iisManager.Sites.SelectMany(s => s.Bindings)
                                .Where(b => b.Protocol == "http")
                                .Select(b => int.Parse(b.BindingInformation.Split(":".ToCharArray())[1])).Union(blockedPorts);
            // Picks the lowest port from 80 up that is neither bound nor blocked: if sites use 80
            // and 81, 82 is chosen. If none is free, lastPort keeps its default of 0.
            for (int port = 80; port <= 65535; port++)
                if (!bindingPorts.Contains(port))
                {
                    lastPort = port;
                    break;
                }

            // Checks the port currently held, which the site switch above may already have read
            // from an existing site's binding.
            AdjustPortControl();

            // Selects "*", which the list always starts with.
            CurrentIpAddress = AvailableIpAddresses.First();

            // Normally the same value ModelSiteName chose, so SetField raises no event here.
            CurrentSiteName = AvailableSiteNames.FirstOrDefault() ?? "";

            // An existing site keeps the port and host header read from its binding above; a new
            // site gets the free default port, which is only known from here on.
            if (!IsExistingSite)
            {
                PortNumber = lastPort;
                Hostname = "";
            }
        }

        /// <summary>
        /// Reacts to the view model's own changes. A site change reconfigures the form; any other
        /// watched change made outside suppression is remembered as the latest entry and queues a
        /// write.
        /// </summary>
        void IisApplicationSelectorViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "CurrentSiteName":

                    bool isExistingSite = iisManager.Sites.Select(s => s.Name).Contains(CurrentSiteName);

                    // An existing site only gets a new application, so its binding fields lock; a
                    // new site is created at the root, so its application name locks.
                    IpAddressEnabled = !isExistingSite;
                    PortNumberEnabled = !isExistingSite;
                    HostnameEnabled = !isExistingSite;
                    ApplicationNameEnabled = isExistingSite;

                    // Keeps the assignments below from being recorded as user entries; the single
                    // UpdateProperties call at the end queues the write instead.
                    suppressUpdate = true;

                    if (isExistingSite)
                    {
                        Site site = iisManager.Sites.Single(s => s.Name == this.CurrentSiteName);
                        ApplicationName = this.lastVirtualDirectory;
                        // Binding information reads "ip:port:host". For example, "*:8080:" gives
                        // port 8080 and an empty host header. The first http binding is used, or
                        // the first https binding of a site that has no http binding.
                        var binding = site.Bindings.FirstOrDefault(b => b.Protocol == "http") ?? site.Bindings.First(b => b.Protocol == "https");
                        PortNumber = int.Parse(binding.BindingInformation.Split(":".ToCharArray())[1]);
                        Hostname = binding.BindingInformation.Split(":".ToCharArray())[2];
                    }
                    else
                    {
                        // A new site uses the root path, which UpdatePropertiesInternal writes as
                        // an empty application name.
                        ApplicationName = "/";
                        PortNumber = this.lastPort;
                        Hostname = this.lastHostname;
                        CurrentIpAddress = this.lastAddress;
                    }
                    suppressUpdate = false;

                    UpdateProperties();
                    break;

                case "ApplicationName":

                    if (this.suppressUpdate)
                        return;

                    this.lastVirtualDirectory = this.ApplicationName;
                    UpdateProperties();
                    break;

                case "Hostname":

                    if (this.suppressUpdate)
                        return;

                    this.lastHostname = this.Hostname;
                    UpdateProperties();
                    break;

                case "CurrentIpAddress":

                    if (this.suppressUpdate)
                        return;

                    this.lastAddress = this.CurrentIpAddress;
                    UpdateProperties();
                    break;

                case "PortNumber":

                    if (this.suppressUpdate)
                        return;

                    this.lastPort = this.PortNumber;
                    // Only port changes made outside suppression recheck the blocked list here.
                    AdjustPortControl();
                    UpdateProperties();
                    break;
            }
        }

        /// <summary>
        /// True while a posted write has not run yet, so several changes in one pass produce a
        /// single write.
        /// </summary>
        bool alreadyQueued = false;

        void UpdateProperties()
        {
            if (!alreadyQueued)
            {
                alreadyQueued = true;
                // Post queues the callback on the calling thread's synchronization context, so the
                // write runs after the current change and any changes it triggers.
                System.Threading.SynchronizationContext.Current.Post(new System.Threading.SendOrPostCallback(UpdatePropertiesInternal), null);
            }
        }

        void UpdatePropertiesInternal(object q)
        {
            // Cleared first, so a later change queues a new write even when this one writes
            // nothing.
            alreadyQueued = false;

            // With no open installer connection the values are dropped; the next change queues
            // another attempt.
            if (!MsiConnection.Instance.IsOpened)
                return;

            // Strips one leading slash: "/WebApplication" gives "WebApplication" and "/" gives an
            // empty name.
            string appName = ApplicationName.StartsWith("/") ? ApplicationName.Substring(1) : ApplicationName;

            MsiConnection.Instance.SetProperty(ModelPropertyPrefix + "_APPLICATIONNAME", appName);
            MsiConnection.Instance.SetProperty(ModelPropertyPrefix + "_SITENAME", CurrentSiteName);
            // Tells the installer whether to add an application under an existing site or to
            // create a whole site.
            MsiConnection.Instance.SetProperty(ModelPropertyPrefix + "_CREATE", this.IsExistingSite ? "WEBAPP" : "WEBSITE");
            MsiConnection.Instance.SetProperty(ModelPropertyPrefix + "_PORT", this.PortNumber.ToString());
            MsiConnection.Instance.SetProperty(ModelPropertyPrefix + "_HEADER", this.Hostname);
            MsiConnection.Instance.SetProperty(ModelPropertyPrefix + "_IP", this.CurrentIpAddress);
        }

        void AdjustPortControl()
        {
            // For example, port 25 sets the flag while warnings are on, and port 8080 clears it.
            PortNumberError = ModelWarnOnBlockedPort && blockedPorts.Contains(PortNumber);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void SetField<T>(ref T field, T value, string propertyName)
        {
            // Equal values raise nothing, so setting a property to its current value never runs
            // the change handler.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                RaisePropertyChanged(propertyName);
            }
        }
    }
}
