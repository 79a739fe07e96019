/*
 * Maps the main window's state and a bound key string to a WPF Visibility. values[0] must be a
 * MainWndwStates and values[1] a string, which is compared with three fixed translated keys. In
 * each of the three handled states exactly one key yields Visible and the other two yield
 * Collapsed. An unknown key, an unhandled state or bad input yields null.
 */
using System;
using System.Windows.Data;
using System.Windows;

using Common.Core;
using ZalraDor.Presenters;

namespace ZalraDor.MultiConverters
{
    public sealed class AppStateToVisibilityMultiConverter : IMultiValueConverter
    {
        /// <summary>
        /// Example: with AtLeastOneConnected, the first key gives Visible and the second and third
        /// give Collapsed. With ConnectingDevice, only the third key gives Visible.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                MainWndwStates mainAppState = (MainWndwStates)values[0];
                var param = (string)values[1];
                switch (mainAppState)
                {
                    case MainWndwStates.NoOneConnected:
                        if (param == TranslateHelper._("tKK+wM0Nc0He3wGhMwSruQ=="))
                        {
                        	return Visibility.Collapsed;
                        }
                        if (param == TranslateHelper._("pwIfeewJsgrD3QCjo/ghLA=="))
                        {
                        	return Visibility.Visible;
                        }
                        if (param == TranslateHelper._("PIdZ8EvqO/yTCDGHMvqIkQ=="))
                        {
                        	return Visibility.Collapsed;
                        }
                        // Leaving the switch through break means the key matched none of the
                        // three, which ends at the final return null.
                        break;
                    case MainWndwStates.ConnectingDevice:
                    	if (param == TranslateHelper._("tKK+wM0Nc0He3wGhMwSruQ=="))
                        {
                        	return Visibility.Collapsed;
                        }
                        if (param == TranslateHelper._("pwIfeewJsgrD3QCjo/ghLA=="))
                        {
                        	return Visibility.Collapsed;
                        }
                        if (param == TranslateHelper._("PIdZ8EvqO/yTCDGHMvqIkQ=="))
                        {
                        	return Visibility.Visible;
                        }
                        break;
                    case MainWndwStates.AtLeastOneConnected:
                    	if (param == TranslateHelper._("tKK+wM0Nc0He3wGhMwSruQ=="))
                        {
                        	return Visibility.Visible;
                        }
                        if (param == TranslateHelper._("pwIfeewJsgrD3QCjo/ghLA=="))
                        {
                        	return Visibility.Collapsed;
                        }
                        if (param == TranslateHelper._("PIdZ8EvqO/yTCDGHMvqIkQ=="))
                        {
                        	return Visibility.Collapsed;
                        }
                        break;
                    default:
                        return null;
                }
            }
            catch (Exception)
            { }

            return null;
        }

        /// <summary>
        /// The binding is one-way only; writing back throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
