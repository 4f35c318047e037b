/*
 * Drives the main window's navigation. Four child view models are created once and kept for the
 * window's life. Each navigation command sets CurrentView to one of them, clears every Is* flag
 * and then sets exactly one, which the view binds to mark the selected item. The website command
 * opens a page through AboutVm and marks the donate item without changing CurrentView. Connection
 * state flows the other way: HomeVm raises ChangeConnection, and the handler reads the live state
 * from XRayService and sets ConnectionState and DisconnectionState as opposites.
 */
using FenviFen.VPN.Helpers;
using FenviFen.VPN.IoC;
using System.Windows;
using System.Windows.Input;
using XRay.Net.Services;

namespace FenviFen.VPN.MVVM.ViewModel
{
    class MainViewModel : BaseViewModel
    {
        public bool _isSettingsVm;
        private bool _isAboutVm;
        private bool _isSupportVm;
        private bool _isDonate;

        /// <summary>
        /// Holds whichever child view model is shown. It is typed as object so any of the four can
        /// be assigned.
        /// </summary>
        private object _currentView;
        private bool _connectionState;
        /// <summary>
        /// Home starts selected to match CurrentView = HomeVm in the constructor.
        /// </summary>
        private bool _isHomeVm = true;
        /// <summary>
        /// Starts true while _connectionState starts false, so the two flags are opposites before
        /// any connection event arrives.
        /// </summary>
        private bool _disconnectionState = true;

        private readonly XRayService _xRayService;

        public Command HomeViewCommand { get; set; }
        public Command AboutViewCommand { get; set; }
        public Command SettingsViewCommand { get; set; }
        public Command SupportViewCommand { get; set; }
        public ICommand ExitCommand { get; }

        public HomeViewModel HomeVm { get; set; }
        public AboutViewModel AboutVm { get; set; }
        public SupportViewModel SupportVm { get; set; }
        public SettingsViewModel SettingsVm { get; set; }

        public bool IsHomeVm { get => _isHomeVm; set => SetProperty(ref _isHomeVm, value); }
        public bool IsSettingsVm { get => _isSettingsVm; set => SetProperty(ref _isSettingsVm, value); }
        public bool IsAboutVm { get => _isAboutVm; set => SetProperty(ref _isAboutVm, value); }
        public bool IsSuppotVm { get => _isSupportVm; set => SetProperty(ref _isSupportVm, value); }
        public bool IsDonate { get => _isDonate; set => SetProperty(ref _isDonate, value); }

        public object CurrentView
        {
            get => _currentView;
            set
            {
                _currentView = value;
                // An empty property name tells WPF binding that every property changed, so all
                // bindings on this object refresh on a view switch.
                OnPropertyChanged("");
            }
        }

        public bool ConnectionState { get => _connectionState; set => SetProperty(ref _connectionState, value); }
        public bool DisconnectionState { get => _disconnectionState; set => SetProperty(ref _disconnectionState, value); }

        public CommandType<string> WebSiteCommand { get; set; }
        public ICommand ChangeStateCommand { get; }

        public MainViewModel()
        {
            HomeVm = new HomeViewModel();
            // The handler ignores event data and asks XRayService directly for the current state.
            HomeVm.ChangeConnection += SetPropertyConnection;

            AboutVm = new AboutViewModel();
            SettingsVm = new SettingsViewModel();
            SupportVm = new SupportViewModel();

            _xRayService = Locator.Resolve<XRayService>();

            CurrentView = HomeVm;

            HomeViewCommand = new Command(x =>
            {
                CurrentView = HomeVm;
                // Clearing every flag before setting the chosen one leaves exactly one item
                // selected; reversing the order would leave none selected.
                IsCheckedDisable();
                IsHomeVm = true;
            });

            AboutViewCommand = new Command(x =>
            {
                CurrentView = AboutVm;
                IsCheckedDisable();
                IsAboutVm = true;
            });

            SettingsViewCommand = new Command(x =>
            {
                CurrentView = SettingsVm;
                IsCheckedDisable();
                IsSettingsVm = true;
            });

            SupportViewCommand = new Command(x =>
            {
                CurrentView = SupportVm;
                IsCheckedDisable();
                IsSuppotVm = true;
            });

            WebSiteCommand = new CommandType<string>(url =>
            {
                AboutVm.OpenWebSite(url);
                IsCheckedDisable();
                IsDonate = true;
            });

            ExitCommand = new Command(_ => Application.Current.Shutdown());

            ChangeStateCommand = new Command(x =>
            {
                // The command parameter is passed to HomeVm unchanged.
                HomeVm.ChangeStateConnection(x);
            });
        }

        private void SetPropertyConnection()
        {
            // The state is read once so both flags come from the same reading; for example, true
            // gives ConnectionState true and DisconnectionState false.
            bool isConnected = _xRayService.IsConnected();
            ConnectionState = isConnected;
            DisconnectionState = !isConnected;
        }

        private void IsCheckedDisable()
        {
            IsHomeVm = false;
            IsAboutVm = false;
            IsSettingsVm = false;
            IsSuppotVm = false;
            IsDonate = false;
        }
    }
}
