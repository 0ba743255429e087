namespace MultiOneWorkflowGUI.Views.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;

    /// <summary>
    /// Converter to aggregate multiple strings to one string.
    /// </summary>
    [ValueConversion(typeof(string[]), typeof(string))]
    public class MultiStringToStringConverter : IMultiValueConverter
    {
        #region Methods

        /// <summary>
        /// Convert a value to a string.
        /// </summary>
        /// <param name="values">The values to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">A parameter used for the conversion.</param>
        /// <param name="culture">The culture info.</param>
        /// <returns>A string.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Each value is cast to string, so a non-string value such as
            // DependencyProperty.UnsetValue throws here; null entries add nothing. For "AB", null,
            // "C" the result is "ABC", with no separator.
            return values.Cast<string>()
                         .Aggregate(string.Empty, (current, input) => current + input);
        }

        /// <summary>
        /// No implemenetaion of ConvertBack, this class is a OneWay converter.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetTypes">The target types.</param>
        /// <param name="parameter">A parameter used for the conversion.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Dosen't return anything.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The joined text cannot be split back into its parts, so two-way bindings are
            // rejected.
            throw new NotSupportedException("MultiStringToStringConverter is a OneWay converter.");
        }

        #endregion
    }
}
