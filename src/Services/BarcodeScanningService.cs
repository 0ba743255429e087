/*
 * Buffers text input that reaches any WPF window and, on a carriage return, raises BarcodeScanned
 * with the buffered text (sender null), then clears the buffer. Start must run before any input is
 * collected; every call to it clears the buffer, and only the first call registers the handler.
 */
using System.Windows;
using System.Windows.Input;

namespace MultiOneWorkflowGUI.Services
{
    public class BarcodeScannedEventArgs : System.EventArgs
    {
        public BarcodeScannedEventArgs(string result)
        {
            Result = result;
        }

        public string Result { get; private set; }
    }

    public class BarcodeScanningService : IScanningService
    {
        public event System.EventHandler<BarcodeScannedEventArgs> BarcodeScanned;

        private string _scanResult;
        /// <summary>
        /// Guards the registration, because a WPF class handler cannot be removed and registering
        /// it again would run it twice per input.
        /// </summary>
        private bool _started;

        public void Start()
        {
            _scanResult = string.Empty;

            if (!_started)
            {
                _started = true;
                EventManager.RegisterClassHandler(typeof(Window), UIElement.TextInputEvent, new TextCompositionEventHandler(TextInputReceived));
            }
        }

        private void TextInputReceived(object sender, TextCompositionEventArgs textCompositionEventArgs)
        {
            var command = textCompositionEventArgs.Text;

            // Example: inputs "A", "B", "7", "\r" raise the event with "AB7"; a lone "\r" raises
            // it with an empty string.
            if (command == "\r")
            {
                if (BarcodeScanned != null)
                {
                    BarcodeScanned(null, new BarcodeScannedEventArgs(_scanResult));
                }
                _scanResult = string.Empty;
            }
            else
            {
                _scanResult += command;
            }
        }
    }
}
