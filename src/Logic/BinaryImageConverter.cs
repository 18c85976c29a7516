/*
 * WPF binding converters. One turns a raw byte array into a bitmap for display and cannot convert
 * back. The other maps a boolean to Visible or Hidden, with an optional inversion flag passed as
 * the converter parameter, and maps Visibility back to a boolean the same way.
 */
namespace Drabera.Logic
{
    using System;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;
    using System.IO;
    using System.Windows;
    using System.Runtime.CompilerServices;
	using System.Windows.Controls;
	using System.Collections.Generic;

    public class BinaryImageConverter : IValueConverter
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Exact type check: any other value, including null, yields null, so the binding shows
            // no image.
            if(value != null && value.GetType() == typeof(byte[]))
            {
                var bytes = (byte[])value;
                var image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = new MemoryStream(bytes);
                image.EndInit();
                return image;
            }
            return null;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public sealed class ParametricBooleanToVisibilityConverter : IValueConverter
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool val = false;
            // Null or any non-boolean value leaves val false, which maps to Hidden.
            if(value is bool)
            {
                val = (bool)value;
            }
            else if(value is bool?)
            {
                var nullable = (bool?)value;
                val = nullable.GetValueOrDefault();
            }
            
            if(parameter != null)
            {
               // The parameter must be a string that Boolean.Parse accepts; "True" inverts the
               // result, so true with "True" gives Hidden, while any other text throws
               // FormatException.
               if(Boolean.Parse((String)parameter))
               {
                  val = !val;
               }
            }
            
            if(val)
            {    
                return Visibility.Visible;
            }
            else
            {
                // Hidden keeps the element's layout space, unlike Collapsed.
                return Visibility.Hidden;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Visible counts as true; Hidden, Collapsed or a non-Visibility value give false
            // before the optional inversion.
            bool result = value is Visibility && (Visibility)value == Visibility.Visible;
            if(parameter != null)
            {
               //If we had inverted the value when Convert, invert it back here. 
               if(Boolean.Parse(parameter.ToString()))
               {
                  result = !result;
               }
            }
            return result;
        }
    }
}
