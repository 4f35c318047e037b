/*
 * The client's application class; App.xaml names the main window to start with.
 */
using System.Windows;

namespace FenviFen.VPN;

public partial class App : Application
{
}
