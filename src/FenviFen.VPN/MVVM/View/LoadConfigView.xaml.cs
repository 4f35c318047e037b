/*
 * Profile import dialog. Window's own Close implements ICloseable, so the view model can close it.
 */
using FenviFen.VPN.Interfaces;
using System.Windows;

namespace FenviFen.VPN.MVVM.View;

public partial class LoadConfigView : Window, ICloseable
{
    public LoadConfigView() => InitializeComponent();
}
