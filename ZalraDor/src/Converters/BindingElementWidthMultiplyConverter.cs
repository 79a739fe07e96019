namespace ZalraDor.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Binding element width converter - multiplier.
    /// </summary>
    [ValueConversion(typeof(int), typeof(double))]
    public sealed class BindingElementWidthMultiplyConverter : IValueConverter
    {
        #region Public methods

        /// <summary>
        /// Converts int value to another double.
        /// </summary>
        /// <param name="value">The value to multiply.</param>
        /// <param name="targetType">the <paramref name="value">value's</paramref> type - int.</param>
        /// <param name="parameter">Converter parameter - value to multiply.</param>
        /// <param name="culture">The current culture.</param>
        /// <returns>double value</returns>
        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // ToInt32 rounds a double to the nearest integer, with halves going to even. A null
            // value gives 0.
            int inputValue = System.Convert.ToInt32(value);
            // A string parameter is parsed with the thread's current culture, not the culture
            // argument.
            double multiplier = System.Convert.ToDouble(parameter);

            // The fixed 30 is always subtracted after scaling. A value of 200 with parameter 0.5
            // gives 200 × 0.5 − 30 = 70, and a null parameter gives 0 − 30 = -30.
            return inputValue * multiplier - 30;
        }

        /// <summary>
        /// Not supported; returns an exception object instead of a value.
        /// </summary>
        /// <param name="value">This value will never be converted.</param>
        /// <param name="targetType">none</param>
        /// <param name="parameter">none</param>
        /// <param name="culture">none</param>
        /// <returns>An exception object.</returns>
        public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            return new NotSupportedException();
        }

        #endregion
    }
}
