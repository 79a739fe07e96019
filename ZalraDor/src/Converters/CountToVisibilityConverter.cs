namespace ZalraDor.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Items count to visibility converter
    /// </summary>
    public sealed class CountToVisibilityConverter : IValueConverter
    {
        #region Public methods

        /// <summary>
        /// Converts items count to visibility.
        /// </summary>
        /// <param name="value">The value to convert, it's the items count - uint.</param>
        /// <param name="targetType">The target type - Visibility.</param>
        /// <param name="parameter">Not used converter parameter.</param>
        /// <param name="culture">The current culture.</param>
        /// <returns>If the count is zero - Collapsed visibility, else - Visible.</returns>
        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // The value must be a boxed uint. A boxed int, such as a collection's Count, throws
            // InvalidCastException, and a null throws NullReferenceException.
            uint count = (uint)value;

            // For a uint, <= 0 matches only zero. Collapsed removes the element from layout, so an
            // empty list leaves no gap.
            return count <= 0 ? Visibility.Collapsed : Visibility.Visible;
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
