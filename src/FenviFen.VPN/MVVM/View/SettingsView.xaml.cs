/*
 * Code-behind of SettingsView.xaml; the bindings are in the XAML.
 */
using System.Windows.Controls;

namespace FenviFen.VPN.MVVM.View;

public partial class SettingsView : UserControl
{
    public SettingsView() => InitializeComponent();
}
