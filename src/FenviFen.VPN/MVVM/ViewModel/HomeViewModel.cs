/*
 * Backs the Home view: the saved profiles with the selected one, and the traffic figures, taken
 * from MonitoringNetworksService every second by a thread-pool timer. The add command opens the
 * load dialog and then reloads the profiles. ChangeStateConnection disconnects a live link, or
 * connects the profile it is given, and then raises ChangeConnection for the main window.
 */
using FenviFen.VPN.Helpers;
using FenviFen.VPN.IoC;
using FenviFen.VPN.MVVM.Model;
using FenviFen.VPN.MVVM.View;
using FenviFen.VPN.Services;
using FenviFen.VPN.Services.Network;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Input;
using XRay.Net.Services;

namespace FenviFen.VPN.MVVM.ViewModel;

internal class HomeViewModel : BaseViewModel
{
    public event Action ChangeConnection;

    public List<Profile> Profiles { get => _profiles; set => SetProperty(ref _profiles, value); }
    public Profile SelectedProfile { get => _selectedProfile; set => SetProperty(ref _selectedProfile, value); }
    public NetworkInfo NetworkInfo { get => _networkInfo; set => SetProperty(ref _networkInfo, value); }

    public ICommand AddProfileCommand { get; }

    private readonly XRayService _xRayService;
    private readonly ProfileService _profileService;
    private readonly MonitoringNetworksService _monitoringNetworksService;
    private readonly Timer _networkTimer;

    private List<Profile> _profiles;
    private Profile _selectedProfile;
    private NetworkInfo _networkInfo = new NetworkInfo();

    public HomeViewModel()
    {
        _xRayService = Locator.Resolve<XRayService>();
        _profileService = Locator.Resolve<ProfileService>();
        _monitoringNetworksService = Locator.Resolve<MonitoringNetworksService>();

        Profiles = _profileService.GetProfiles();
        AddProfileCommand = new Command(AddProfile);

        _networkTimer = new Timer(_ => NetworkInfo = _monitoringNetworksService.GetNetworkInfo(), null, 0, 1000);
    }

    public void ChangeStateConnection(object parameter)
    {
        if (_xRayService.IsConnected())
        {
            _xRayService.Disconnect();
        }
        else if (parameter is Profile profile)
        {
            _xRayService.Connect(profile.Url);
        }

        ChangeConnection?.Invoke();
    }

    private void AddProfile()
    {
        new LoadConfigView().ShowDialog();
        Profiles = _profileService.GetProfiles();
    }
}
