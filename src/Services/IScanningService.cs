namespace MultiOneWorkflowGUI.Services
{
    using System;

    /// <summary>
    /// A source of scanned barcodes.
    /// </summary>
    public interface IScanningService
    {
        /// <summary>
        /// Raised with the text of each scanned barcode.
        /// </summary>
        event EventHandler<BarcodeScannedEventArgs> BarcodeScanned;

        /// <summary>
        /// Starts listening for scans.
        /// </summary>
        void Start();
    }
}
