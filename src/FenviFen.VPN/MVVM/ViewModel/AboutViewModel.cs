/*
 * Backs the About view. Opens web pages for the main window's website command the same way the
 * support view does.
 */
namespace FenviFen.VPN.MVVM.ViewModel;

internal class AboutViewModel : BaseViewModel
{
    public void OpenWebSite(string url) => SupportViewModel.OpenWebSite(url);
}
