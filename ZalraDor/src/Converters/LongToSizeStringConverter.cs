namespace ZalraDor.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using App;

    /// <summary>
    /// Item size converter
    /// </summary>
    public sealed class LongToSizeStringConverter : IValueConverter
    {
        #region Public methods

        /// <summary>
        /// Converts <seealso cref="Int64"/> to size formatted <seealso cref="String"/>
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">Not used converter parameter.</param>
        /// <param name="parameter">Not used converter parameter.</param>
        /// <param name="culture">The current culture.</param>
        /// <returns>size formatted <seealso cref="String"/></returns>
        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // The value must be a boxed long. A boxed int throws InvalidCastException, and a null
            // throws NullReferenceException.
            long size = (long)value;

            // This uses the thread's current culture rather than the culture argument passed in by
            // the binding.
            return ByteSizeFormatter.FormatByteSize(size, CultureInfo.CurrentCulture, true, false);
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="value">This value will never be converted.</param>
        /// <param name="targetType">none</param>
        /// <param name="parameter">none</param>
        /// <param name="culture">none</param>
        /// <returns>none</returns>
        public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Bindings using this converter must be one-way, because a write-back throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
