/*
 * Binding converter that returns half the bound double, so a height of 40 gives a radius of 20 and
 * fully rounds the ends. The bound value must be a boxed double, or the cast throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace FenviFen.VPN.Helpers;
public class HeightToRadiusConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return (double)value / 2;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return new NotImplementedException();
    }
}
