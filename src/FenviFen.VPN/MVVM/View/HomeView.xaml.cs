/*
 * Code-behind of HomeView.xaml; the bindings are in the XAML.
 */
using System.Windows.Controls;

namespace FenviFen.VPN.MVVM.View;

public partial class HomeView : UserControl
{
    public HomeView() => InitializeComponent();
}
