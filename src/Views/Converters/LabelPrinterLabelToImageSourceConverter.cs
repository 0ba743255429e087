namespace MultiOneWorkflowGUI.Views.Converters
{
    using System;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;

    using MultiOneWorkflowCore;

    /// <summary>
    /// Converter class to transformat the label printer selection labels into a image source/bitmap image so it can be displayed in the UI.
    /// </summary>
    public class LabelPrinterLabelToImageSourceConverter : IValueConverter
    {
        #region Methods

        /// <summary>
        /// Convert a value to an image source.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">A parameter used for the conversion.</param>
        /// <param name="culture">The culture info.</param>
        /// <returns>An image source.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only string values produce a preview; any other value, including null, ends with
            // null and the bound image stays empty.
            if (value is string)
            {
                var data = LabelDataHandling.GetLabelDataFromResource(value.ToString());
                var bitmap = LabelPrinters.GetLabelPreview(data);
                if (bitmap != null)
                {
                    // The stream is disposed when the using block ends, so the image has to be
                    // fully read before it is returned.
                    using (var memory = new MemoryStream())
                    {
                        bitmap.Save(memory, ImageFormat.Png);
                        // Saving leaves the position at the end of the stream; rewinding is needed
                        // or the decoder would read nothing.
                        memory.Position = 0;
                        var bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        bitmapImage.StreamSource = memory;
                        // OnLoad makes EndInit read all pixels into memory at once, so disposing
                        // the stream afterwards does not break the image.
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.EndInit();
                        return bitmapImage;
                    }
                }
            }

            // Reached for non-string input and when no preview bitmap could be made.
            return null;
        }

        /// <summary>
        /// No implemenetaion of ConvertBack, this class is a OneWay converter.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">A parameter used for the conversion.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Dosen't return anything.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The preview is display-only, so binding it back to a source is rejected.
            throw new NotSupportedException("LabelPrinterLabelToImageSourceConverter is a OneWay converter.");
        }

        #endregion
    }
}
