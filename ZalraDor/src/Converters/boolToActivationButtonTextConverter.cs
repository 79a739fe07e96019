namespace ZalraDor.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// The activation button text from item's state converter.
    /// </summary>
    public sealed class boolToActivationButtonTextConverter : IValueConverter
    {
        #region Public methods

        /// <summary>
        /// Converts the item's activation state to the button's text.
        /// </summary>
        /// <param name="value">The value to convert, it's the item's state - bool.</param>
        /// <param name="targetType">The target type - string.</param>
        /// <param name="parameter">Not used converter parameter.</param>
        /// <param name="culture">The current culture.</param>
        /// <returns>If the item is active - Deactivate, else - Activate.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed bool. A null throws NullReferenceException, and any other
            // type throws InvalidCastException.
            bool activationState = (bool)value;

            // The text names the action a click would take, which is the opposite of the current
            // state, so an inactive item shows Activate.
            if (activationState == false)
            {
                return "Activate";
            }

            // Both texts are fixed English literals and ignore the culture argument.
            return "Deactivate";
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
