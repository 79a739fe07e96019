namespace ZalraDor.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// DateTime to presentable time converter
    /// </summary>
    public sealed class DateTimePresenterConverter : IValueConverter
    {
        #region Public methods

        /// <summary>
        /// Converts <seealso cref="DateTime"/> to presentable time info
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">Not used converter parameter.</param>
        /// <param name="parameter">Converter parameter - bool</param>
        /// <param name="culture">The current culture.</param>
        /// <returns>presentable <seealso cref="DateTime"/> as <seealso cref="String"/></returns>
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // The value must be a boxed DateTime. A null throws NullReferenceException.
            DateTime time = (DateTime)value;

            // The parameter must be a boxed bool. Plain text written in markup arrives as a string
            // and throws InvalidCastException, and a missing parameter throws
            // NullReferenceException.
            bool isBannersInfo = (bool)parameter;

            if (!isBannersInfo)
            {
                // ToLocalTime treats an Unspecified kind as UTC and leaves a Local kind unchanged.
                DateTime localTime = time.ToLocalTime();
                // The date is formatted with the current culture rather than the culture argument,
                // and the time of day is dropped.
                return localTime.ToShortDateString();
            }

            // A true parameter always shows N.A., whatever the time.
            return "N.A.";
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
            throw new NotSupportedException();
        }

        #endregion
    }
}
