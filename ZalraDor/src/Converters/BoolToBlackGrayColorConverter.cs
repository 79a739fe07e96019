namespace ZalraDor.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// The text color converter, based on object's active state.
    /// </summary>
    public sealed class BoolToBlackGrayColorConverter : IValueConverter
    {
        #region Public methods

        /// <summary>
        /// Converts the object's state to a text color.
        /// </summary>
        /// <param name="value">The value to convert, it's the item's state - bool.</param>
        /// <param name="targetType">The target type - color string.</param>
        /// <param name="parameter">Not used converter parameter.</param>
        /// <param name="culture">The current culture.</param>
        /// <returns>If the item is active - black color, else - gray.</returns>
        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // The value must be a boxed bool. A null throws NullReferenceException, and any other
            // type throws InvalidCastException.
            bool isActive = (bool)value;

            // True takes the first colour. The result is a colour string rather than a Brush or
            // Color, so the bound property has to accept or convert a string.
            return isActive ? "#434648" : "#5A5A5A";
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
