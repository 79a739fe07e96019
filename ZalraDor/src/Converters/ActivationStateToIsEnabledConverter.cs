namespace ZalraDor.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    using ZalraDor.Presenters;

    /// <summary>
    /// The activation button's enabled state converter, based on view state's inner.
    /// </summary>
    public sealed class ActivationStateToIsEnabledConverter : IValueConverter
    {
        #region Public methods

        /// <summary>
        /// Converts the activation state to the button's enabled state.
        /// </summary>
        /// <param name="value">The value to convert, it's the item's activation state.</param>
        /// <param name="targetType">The target type - bool.</param>
        /// <param name="parameter">Not used converter parameter.</param>
        /// <param name="culture">The current culture.</param>
        /// <returns>If the item is being activated - disabled, else - enabled.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing needs a boxed ActivationStates. A null throws NullReferenceException, and
            // any other type, including a plain int, throws InvalidCastException.
            ActivationStates activationState = (ActivationStates)value;

            // Only Activation gives false. Every other state falls to default and enables the
            // button, including any value added to the enum later.
            switch (activationState)
            {
                case ActivationStates.Activation:
                    return false;
                default:
                    return true;
            }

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
