/*
 * Negates a bool in both directions, so it also works for two-way bindings. A value that is not a
 * bool makes the cast throw.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace TabManager.ViewModel
{
    /// <summary>
    /// 取反
    /// </summary>
    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? false : true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? false : true;
        }
    }
}
