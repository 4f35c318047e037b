/*
 * Code-behind of AboutView.xaml; the bindings are in the XAML.
 */
using System.Windows.Controls;

namespace FenviFen.VPN.MVVM.View;

public partial class AboutView : UserControl
{
    public AboutView() => InitializeComponent();
}
