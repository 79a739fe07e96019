namespace ZalraDor.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Binding element width converter - subtractor.
    /// </summary>
    [ValueConversion(typeof(int), typeof(int))]
    public sealed class BindingElementWidthMinusConverter : IValueConverter
    {
        #region Public methods

        /// <summary>
        /// Converts int value to another int.
        /// </summary>
        /// <param name="value">The value to subtract.</param>
        /// <param name="targetType">the <paramref name="value">value's</paramref> type - int.</param>
        /// <param name="parameter">Converter parameter - value to subtract.</param>
        /// <param name="culture">The current culture.</param>
        /// <returns>int value</returns>
        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // ToInt32 rounds a double to the nearest integer, with halves going to even, so 120.5
            // becomes 120 and 121.5 becomes 122. A null value gives 0.
            int origin = System.Convert.ToInt32(value);
            // A string parameter from markup is parsed with the current culture. Non-numeric text
            // throws FormatException.
            int subtractor = System.Convert.ToInt32(parameter);

            // There is no lower bound, so a width of 20 with parameter 30 gives -10.
            return (origin - subtractor);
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
