/*
 * Turns a DateTime and a flag into display text. When the flag is false, the time is converted to
 * local time and formatted with the current culture's default pattern, and when it is true a fixed
 * translated string is shown.
 */
using System;
using System.Windows.Data;

using Common.Core;

namespace ZalraDor.MultiConverters
{
    public sealed class DateTimePresenterMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // These casts are not guarded, so an unset or wrongly typed binding value throws here
            // instead of producing null.
            DateTime dt = (DateTime)values[0];
            bool CheckStatus = (bool)values[1];
            if (CheckStatus == false)
            {
                // A Kind of Unspecified is treated as UTC by ToLocalTime, and a Local value is
                // returned unchanged. The ToString call uses the thread culture, not the culture
                // argument.
                DateTime localTime = dt.ToLocalTime();
                return localTime.ToString();
            }
            else
            {
            	return TranslateHelper._("JM92lKHq4ZQjnhqw04R5/w==");
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
