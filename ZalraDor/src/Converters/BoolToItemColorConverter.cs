namespace ZalraDor.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// The item color converter, based on object's active state.
    /// </summary>
    public sealed class BoolToItemColorConverter : IValueConverter
    {
        #region Public methods

        /// <summary>
        /// Converts the object's state to an item color.
        /// </summary>
        /// <param name="value">The value to convert, it's the item's state - bool.</param>
        /// <param name="targetType">The target type - color string.</param>
        /// <param name="parameter">Not used converter parameter.</param>
        /// <param name="culture">The current culture.</param>
        /// <returns>If <paramref name="value"/> is True - blue color, else - yellow color.</returns>
        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // The value must be a boxed bool. A null throws NullReferenceException, and any other
            // type throws InvalidCastException.
            bool isActive = (bool)value;

            // True takes the first colour. Both strings use the #AARRGGBB form with alpha FF,
            // which is fully opaque, and they are returned as strings rather than brushes.
            return isActive ? "#FF0CB0E8" : "#FFFFDC00";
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
