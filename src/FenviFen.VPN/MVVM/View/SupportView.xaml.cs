/*
 * Code-behind of SupportView.xaml; the bindings are in the XAML.
 */
using System.Windows.Controls;

namespace FenviFen.VPN.MVVM.View;

public partial class SupportView : UserControl
{
    public SupportView() => InitializeComponent();
}
