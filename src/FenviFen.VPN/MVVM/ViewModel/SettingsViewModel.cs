/*
 * Edits network settings for the tunnel service. On creation it copies NetworkSettings from
 * XRaySettingsService into bindable properties, holding ports as strings for text binding. Each
 * change command opens a ManagerMessageView prefilled with the current value and writes the text
 * the dialog returns into the property; a port takes it only when it is a whole number. It then
 * parses that value and pushes it back through the matching Update call. TUN IP, TUN port and the
 * UDP flag always travel together through UpdateTun, so changing any one of them resends the other
 * two.
 */
using FenviFen.VPN.Helpers;
using FenviFen.VPN.IoC;
using FenviFen.VPN.Services;
using System;
using System.Windows.Input;
using XRay.Net.Models;
using XRay.Net.Services;

namespace FenviFen.VPN.MVVM.ViewModel;
internal class SettingsViewModel : BaseViewModel
{
    public bool ProxyTun { get => _proxyTun; set => SetProperty(ref _proxyTun, value); }
    public bool UdpEnabled { get => _udpEnabled; set => SetProperty(ref _udpEnabled, value); }

    public string TunIp { get => _tunIp; set => SetProperty(ref _tunIp, value); }
    public string TunPort { get => _tunPort; set => SetProperty(ref _tunPort, value); }
    public string ProxyPort { get => _proxyPort; set => SetProperty(ref _proxyPort, value); }
    public string Dns { get => _dns; set => SetProperty(ref _dns, value); }

    public ICommand ProxyTunCommand { get; set; }
    public ICommand UdpEnabledCommand { get; set; }
    public ICommand TunIpCommand { get; set; }
    public ICommand TunPortCommand { get; set; }
    public ICommand ProxyPortCommand { get; set; }
    public ICommand DnsParametersCommand { get; set; }

    private readonly XRayService _xRayService;
    private readonly XRaySettingsService _xRaySettingsService;

    /// <summary>
    /// These defaults are replaced by the stored values during construction.
    /// </summary>
    private bool _proxyTun = true;
    private bool _udpEnabled = true;

    private string _tunIp = "10.0.135.10";
    private string _tunPort = "10802";
    private string _proxyPort = "10801";
    private string _dns = "8.8.8.8";

    public SettingsViewModel()
    {
        _xRayService = Locator.Resolve<XRayService>();
        _xRaySettingsService = Locator.Resolve<XRaySettingsService>();

        // Runs before the commands are built, so the defaults are overwritten before any command
        // can send them to the service.
        Initialization();

        TunIpCommand = new Command(ChangeTunIp);
        TunPortCommand = new Command(ChangeTunPort);
        ProxyPortCommand = new Command(ChangeProxyPort);
        DnsParametersCommand = new Command(ChangeDns);

        // ProxyTun true selects Mode.Tun and false selects Mode.Proxy, read at the moment the
        // command runs.
        ProxyTunCommand = new Command(() => _xRaySettingsService.UpdateMode(ProxyTun ? Mode.Tun : Mode.Proxy));
        // UDP has no update call of its own; it is sent along with the current TUN IP and port, so
        // TunPort must parse as an integer here.
        UdpEnabledCommand = new Command(() => _xRaySettingsService.UpdateTun(TunIp, int.Parse(TunPort), UdpEnabled));
    }

    private void Initialization()
    {
        NetworkSettings networkSettings = _xRaySettingsService.GetNetworkSettings();

        UdpEnabled = networkSettings.IsUdpEnable;
        // Mode is reduced to a bool: Tun maps to true and every other mode maps to false.
        ProxyTun = networkSettings.Mode == Mode.Tun;
        TunPort = networkSettings.TunPort.ToString();
        TunIp = networkSettings.TunIp;
        ProxyPort = networkSettings.ProxyPort.ToString();
        Dns = networkSettings.Dns;
    }

    private void ChangeProxyPort()
    {
        ChangeValue("Proxy Port", ProxyPort, textValue =>
        {
            if (int.TryParse(textValue, out _))
                ProxyPort = textValue;
        });

        // ProxyPort only ever takes a whole number, so the parse holds once ChangeValue returns.
        _xRaySettingsService.UpdateProxyPort(int.Parse(ProxyPort));
    }

    private void ChangeTunPort()
    {
        ChangeValue("TUN Port", TunPort, textValue =>
        {
            if (int.TryParse(textValue, out _))
                TunPort = textValue;
        });

        _xRaySettingsService.UpdateTun(TunIp, int.Parse(TunPort), UdpEnabled);
    }

    private void ChangeTunIp()
    {
        ChangeValue("TUN IP", TunIp, textValue =>
        {
            TunIp = textValue;
        });

        _xRaySettingsService.UpdateTun(TunIp, int.Parse(TunPort), UdpEnabled);
    }

    private void ChangeDns()
    {
        ChangeValue("DNS Parameters", Dns, textValue =>
        {
            Dns = textValue;
        });

        _xRaySettingsService.UpdateDns(Dns);
    }

    private void ChangeValue(string title, string value, Action<string> action)
    {
        ManagerMessageView managerMessageView = new ManagerMessageView(title, value);
        // Each text the dialog returns goes to the caller's setter. The handler is attached before
        // the dialog is shown, so no result is missed.
        managerMessageView.TextValue += textValue =>
        {
            action?.Invoke(textValue);
        };

        managerMessageView.MessageShowDialog();
    }
}
