/*
 * The client's jobs through its own view models and services, as Locator joins them: navigation,
 * connecting through the TUN service, importing a profile, storing network settings, and the
 * traffic figures on Home with their formatting.
 */
using FenviFen.VPN.Extensions;
using FenviFen.VPN.Interfaces;
using FenviFen.VPN.IoC;
using FenviFen.VPN.MVVM.Model;
using FenviFen.VPN.MVVM.ViewModel;
using FenviFen.VPN.Services;
using FenviFen.VPN.Services.QRCode;
using System.Globalization;
using XRay.Net.Models;
using XRay.Net.Services;

namespace FenviFen.Tests;

public class ClientTests
{
    /// <summary>
    /// The fragment "My/Server" holds a '/', which cannot stand in a file name, so the apply test
    /// expects the profile to be saved as "My_Server"; the vless scheme, host and port pass
    /// LoadUrlConfig's checks.
    /// </summary>
    private const string Link = "vless://id@example.com:443?type=tcp#My/Server";

    /// <summary>
    /// Records the call to Close, so the apply test can see the dialog being closed without opening
    /// a window.
    /// </summary>
    private sealed class Closeable : ICloseable
    {
        public bool IsClosed { get; private set; }
        public void Close() => IsClosed = true;
    }

    private static void UseTun(int port)
    {
        XRaySettingsService settings = Locator.Resolve<XRaySettingsService>();
        settings.UpdateMode(Mode.Tun);
        settings.UpdateTun("10.0.135.10", port, true);
    }

    [Fact]
    public void NavigationShowsItsViewAndMarksOnlyItsItem()
    {
        var main = new MainViewModel();
        // The order is Home, Settings, About, Support, Donate; IsDonate is expected false after
        // every command.
        bool[] Marks() => new[] { main.IsHomeVm, main.IsSettingsVm, main.IsAboutVm, main.IsSuppotVm, main.IsDonate };

        main.SettingsViewCommand.Execute(null);
        Assert.Same(main.SettingsVm, main.CurrentView);
        Assert.Equal(new[] { false, true, false, false, false }, Marks());

        main.AboutViewCommand.Execute(null);
        Assert.Same(main.AboutVm, main.CurrentView);
        Assert.Equal(new[] { false, false, true, false, false }, Marks());

        main.SupportViewCommand.Execute(null);
        Assert.Same(main.SupportVm, main.CurrentView);
        Assert.Equal(new[] { false, false, false, true, false }, Marks());

        main.HomeViewCommand.Execute(null);
        Assert.Same(main.HomeVm, main.CurrentView);
        Assert.Equal(new[] { true, false, false, false, false }, Marks());
    }

    [Fact]
    public void ChangeStateConnectsThroughTunServiceAndDisconnects()
    {
        // The constructor returns only after the process prints its listening line, so Connect
        // cannot race the listener.
        using var service = new TunService();
        UseTun(service.Port);
        var main = new MainViewModel();
        var profile = new Profile { Url = new Uri(Link) };

        main.ChangeStateCommand.Execute(profile);
        Assert.True(main.ConnectionState);
        Assert.False(main.DisconnectionState);

        // The second call sees a live link and disconnects, whatever profile is passed.
        main.ChangeStateCommand.Execute(profile);
        Assert.False(main.ConnectionState);
        Assert.True(main.DisconnectionState);
    }

    [Fact]
    public void ChangeStateStaysDisconnectedWithoutTunService()
    {
        // The port was free when checked and its listener is stopped, so the connection is refused
        // and Connect catches the SocketException.
        UseTun(TunService.FreePort());
        var main = new MainViewModel();

        main.ChangeStateCommand.Execute(new Profile { Url = new Uri(Link) });

        Assert.False(main.ConnectionState);
        Assert.True(main.DisconnectionState);
    }

    [Fact]
    public void ApplySavesProfileUnderValidNameAndCloses()
    {
        var load = new LoadConfigViewModel { UrlData = Link };
        var window = new Closeable();

        load.ApplyCommand.Execute(window);

        // Profiles share one directory across tests, so only one profile named "My_Server" is
        // required; saving again replaces its file.
        Profile saved = Assert.Single(Locator.Resolve<ProfileService>().GetProfiles(), p => p.Name == "My_Server");
        Assert.Equal(Link, saved.Url.OriginalString);
        Assert.True(window.IsClosed);
    }

    [Fact]
    public void QRCodeImageDecodesToItsLink()
    {
        var qrCode = Locator.Resolve<QRCodeService>();

        Assert.Equal(Link, qrCode.ReadQRCodeZXing(Path.Combine(AppContext.BaseDirectory, "Data", "profile-qr.png")));
        // The assembly is a DLL, not an image, so SKBitmap.Decode returns null and the reader
        // returns an empty string.
        Assert.Empty(qrCode.ReadQRCodeZXing(typeof(QRCodeService).Assembly.Location));
    }

    [Fact]
    public void SettingsCommandsStoreModeAndUdp()
    {
        var settings = new SettingsViewModel();

        // Writing false and then true means each pass changes the stored value, and a fresh view
        // model must read it back.
        foreach (bool value in new[] { false, true })
        {
            settings.ProxyTun = value;
            settings.ProxyTunCommand.Execute(null);
            settings.UdpEnabled = value;
            settings.UdpEnabledCommand.Execute(null);

            var shown = new SettingsViewModel();
            Assert.Equal(value, shown.ProxyTun);
            Assert.Equal(value, shown.UdpEnabled);
        }
    }

    [Fact]
    public void HomeShowsFormattedTrafficFigures()
    {
        var home = new HomeViewModel();

        // The timer fires its first tick at once; this waits up to 50 × 100 ms = 5 s for
        // MaxDownload to be filled. On the first sample no time has passed, so both speeds are 0.
        for (int i = 0; i < 50 && home.NetworkInfo.MaxDownload is null; i++)
            Thread.Sleep(100);

        NetworkInfo info = home.NetworkInfo;
        foreach (string speed in new[] { info.CurrentDownload, info.MaxDownload, info.CurrentUpload, info.MaxUpload })
            Assert.Matches(@"^\d+([.,]\d)? [KMGTP]?Bps$", speed);
        foreach (string total in new[] { info.TotalDownload, info.TotalUpload })
            Assert.Matches(@"^\d+([.,]\d)? [KMGTP]?B$", total);
    }

    [Fact]
    public void ConvertByteSpeedKeepsTheSuffixBelowAtAndAboveOneUnit()
    {
        // Fixes '.' as the decimal point, so the expected strings match.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

        Assert.Equal("500 Bps", 500L.ConvertByteSpeed("Bps"));
        // Units step by 1000: 1000 gives "1.0 KBps" and 2,500,000 gives "2.5 MBps", while 500
        // stays whole with no prefix.
        Assert.Equal("1.0 KBps", 1000L.ConvertByteSpeed("Bps"));
        Assert.Equal("1.5 KBps", 1500L.ConvertByteSpeed("Bps"));
        Assert.Equal("2.5 MBps", 2500000L.ConvertByteSpeed("Bps"));
    }
}
