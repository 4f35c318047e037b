/*
 * Code-behind of MainWindow.xaml; the bindings are in the XAML.
 */
using System.Windows;

namespace FenviFen.VPN.MVVM.View;

public partial class MainWindow : Window
{
    public MainWindow() => InitializeComponent();
}
