namespace ZalraDor.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Boolean to visibility converter
    /// </summary>
    public sealed class AnotherBoolToVisibilityConverter : IValueConverter
    {
        #region Public methods

        /// <summary>
        /// Converts bool value to visibility for converted item.
        /// </summary>
        /// <param name="value">The value to convert, it's the item's state - bool.</param>
        /// <param name="targetType">The target type - Visibility.</param>
        /// <param name="parameter">Not used converter parameter.</param>
        /// <param name="culture">The current culture.</param>
        /// <returns>If <paramref name="value"/> is True - Visible, else - Hidden.</returns>
        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // The value must be a boxed bool. A null throws NullReferenceException, and any other
            // type throws InvalidCastException.
            bool isChanged = (bool)value;

            // False gives Hidden, which keeps the element's layout space, unlike Collapsed.
            return isChanged ? Visibility.Visible : Visibility.Hidden;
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
