/*
 * Plain holder of traffic figures and an address as display-ready strings. Rates default to a dash
 * placeholder; the max values and IPAddress start null.
 */
namespace FenviFen.VPN.MVVM.Model;
public class NetworkInfo
{
    public string CurrentDownload { get; set; } = "- KBps";
    public string MaxDownload { get; set; }
    public string TotalDownload { get; set; } = "- KBps";

    public string CurrentUpload { get; set; } = "- KBps";
    public string MaxUpload { get; set; }
    public string TotalUpload { get; set; } = "- KBps";


    public string IPAddress { get; set; }
}
