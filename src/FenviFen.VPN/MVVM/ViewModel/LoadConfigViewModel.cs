/*
 * Imports a connection profile from a QR code image or a .xray file. The load command opens a file
 * picker on its own STA thread; a .png or .jpg pick is decoded, and a .xray pick is read, into a
 * URL string held in UrlData. The apply
 * command parses that string into profile info, saves a Profile built from it and closes the
 * window. UrlData is the only state passed from the load step to the apply step, so apply works on
 * whatever text it holds, whether decoded or typed in. The three services are resolved from
 * Locator when the view model is constructed.
 */
using FenviFen.VPN.Helpers;
using FenviFen.VPN.Interfaces;
using FenviFen.VPN.IoC;
using FenviFen.VPN.MVVM.Model;
using FenviFen.VPN.Services;
using FenviFen.VPN.Services.QRCode;
using Microsoft.Win32;
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using XRay.Net.Models;
using XRay.Net.Services;
using XRay.Net.Utilities;

namespace FenviFen.VPN.MVVM.ViewModel;

public class LoadConfigViewModel : BaseViewModel
{
    public string UrlData
    {
        get => _urlData;
        set => SetProperty(ref _urlData, value);
    }

    public ICommand ExitCommand { get; }
    public ICommand LoadConfigCommand { get; }
    public CommandType<ICloseable> CloseWindowCommand { get; private set; }
    public CommandType<ICloseable> ApplyCommand { get; private set; }

    private readonly QRCodeService _qrCodeService;
    private readonly ProfileService _profileService;
    private readonly XRaySettingsService _xRaySettingsService;

    /// <summary>
    /// Backing field for UrlData. It starts empty, so running apply before any load passes an empty
    /// string to LoadUrlConfig.
    /// </summary>
    public string _urlData = string.Empty;

    public LoadConfigViewModel()
    {
        _qrCodeService = Locator.Resolve<QRCodeService>();
        _profileService = Locator.Resolve<ProfileService>();
        _xRaySettingsService = Locator.Resolve<XRaySettingsService>();

        LoadConfigCommand = new Command(LoadConfig);
        ApplyCommand = new CommandType<ICloseable>(ApplyLoadConfig);
        CloseWindowCommand = new CommandType<ICloseable>(CloseWindow);
        ExitCommand = new Command(_ => Application.Current.Shutdown());
    }

    private void LoadConfig()
    {
        // The Win32 file dialog needs a single-threaded apartment, so a new thread is created and
        // marked STA before Start; the calling thread is not blocked while the dialog is open.
        Thread thread = new Thread(ShowOpenFileDialog);

        thread.SetApartmentState(ApartmentState.STA); 
        thread.Start();
    }

    public void ShowOpenFileDialog() 
    {
        OpenFileDialog openFileDialog = new OpenFileDialog()
        {
            Multiselect = false,
            Title = "Import profile configurations",
            Filter = "QR Code profile (*.png)|*.png|" +
                "QR Code profile (*.jpg)|*.jpg|" +
                "Import profile (*.xray)|*.xray|" +
                "All files (*.*)|*.*",
            InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)
        };

        if (openFileDialog.ShowDialog() is true)
        {
            // The extension is lowercased so that "Code.PNG" still matches the ".png" case.
            string fileExtension = Path.GetExtension(openFileDialog.FileName).ToLowerInvariant();

            switch (fileExtension)
            {
                case ".xray":
                    UrlData = File.ReadAllText(openFileDialog.FileName);
                    break;
                // Image picks are decoded; any other extension leaves UrlData as it was.
                case ".png" or ".jpg": 
                    ShowConfig(openFileDialog.FileName);
                    break;
                default: 
                    break;
            }
        }
    }

    /// <summary>
    /// The decoded text replaces UrlData through the property setter, so SetProperty raises the
    /// change for the bound field.
    /// </summary>
    private void ShowConfig(string fileName) => UrlData = _qrCodeService.ReadQRCodeZXing(fileName);

    private void ApplyLoadConfig(ICloseable closeable)
    {
        InfoProfile infoProfile = _xRaySettingsService.LoadUrlConfig(UrlData);

        // Returning here means a failed parse never reaches the Uri constructor or SaveProfile.
        if (infoProfile.IsLoad is false)
        {
            ErrorShowDialog("Error configuration", "Load correct configuration!");
            return;
        }

        Profile profile = new Profile()
        {
            Name = FileUtility.GetValidFileName(infoProfile.Name),
            Url = new Uri(UrlData)
        };

        _profileService.SaveProfile(profile);

        // Null-conditional call: if the command gets no window parameter, the profile is still
        // saved and nothing is closed.
        closeable?.Close();
    }
    
    private void ErrorShowDialog(string title, string value)
    {
        new ManagerMessageView(title, value).MessageShowDialog();
    }

    private void CloseWindow(ICloseable closeable) => closeable?.Close();
}
