/*
 * Dialog of ManagerMessageView: OK closes it with a true result; Cancel closes it with false.
 */
using System.Windows;

namespace FenviFen.VPN.MVVM.View;

public partial class MessageView : Window
{
    public MessageView() => InitializeComponent();

    private void OkClick(object sender, RoutedEventArgs e) => DialogResult = true;
}
