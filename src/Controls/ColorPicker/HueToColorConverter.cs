/*
 * Lets a binding turn a hue number into a colour: Convert passes the hue to
 * ColorUtils.ConvertHsvToRgb with the other two arguments fixed at 1. Conversion runs one way
 * only.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Effects;

#pragma warning disable 1591
namespace Drabera.Controls.ColorPicker
{
    public class HueToColorConverter : IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            // The unboxing cast needs a boxed double; an int or string hue throws
            // InvalidCastException.
            double hue = (double)value;
            return ColorUtils.ConvertHsvToRgb(hue, 1, 1);
           
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any binding that writes back through this converter ends here.
            throw new NotImplementedException();
        }


    }
}
