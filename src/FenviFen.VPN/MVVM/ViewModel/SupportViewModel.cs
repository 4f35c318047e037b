/*
 * Opens support web pages: the command hands its string parameter to explorer to open. If starting
 * the process fails, the exception message is shown in a message box.
 */
using FenviFen.VPN.Helpers;
using System;
using System.Diagnostics;
using System.Windows;

namespace FenviFen.VPN.MVVM.ViewModel;
internal class SupportViewModel : BaseViewModel
{
    public CommandType<string> WebSiteCommand { get; set; }

    public SupportViewModel() => WebSiteCommand = new CommandType<string>(OpenWebSite);

    internal static void OpenWebSite(string url)
    {
        try
        {
            Process.Start("explorer", url)?.Dispose();
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }
}
