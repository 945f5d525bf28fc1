/*
 * One-way WPF converter that negates a boolean for a boolean target property.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixtelin.Welbevia.DiagnoticsTool.Step6.Views
{
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InverseBooleanConverter : IValueConverter
    {
        public Object Convert(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Any other target type throws, for example when binding to Visibility.
            if (targetType != typeof(bool))
                throw new InvalidOperationException("The target must be a boolean");

            // A null or non-bool value makes the cast throw.
            return !(bool)value;
        }

        /// <summary>
        /// Converting back is unsupported, so the converter cannot serve two-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {

            throw new NotSupportedException();
        }

    }
}
