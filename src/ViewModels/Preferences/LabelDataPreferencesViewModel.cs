/*
 * Copies the label data settings out of WorkflowStorage in the constructor, lets the view edit
 * them, and writes them back in StorePreferences. Storage always receives every value. The
 * settings file receives the selected printer and label only while printing is enabled, and empty
 * strings otherwise. Auto-properties raise no change notification, so only values set through the
 * notifying setters or the explicit calls in ChangeLabelDataLocation reach bound controls when
 * changed from code.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MultiOneWorkflowGUI.Commands;
using MultiOneWorkflowGUI.Models;
using MultiOneWorkflowGUI.Resources;
using Languages.Resources;

namespace MultiOneWorkflowGUI.ViewModels.Preferences
{
    class LabelDataPreferencesViewModel : PreferencesTabItemGenericViewModel
    {
        private bool _labelDataEnabled;
        private bool _labelDataEnablePrinter;
        string _labelDataSelectedLabel;

        public LabelDataPreferencesViewModel(MultiOneWorkflowCore.WorkflowStorage storage)
            :base(storage)
        {
            // The field is set directly, so no LabelDataEnabled notification is raised here,
            // unlike the setters used on the following lines.
            _labelDataEnabled = Storage.LabelDataEnabled;
            LabelDataLocation = Storage.LabelDataLocation;
            LabelPrintingSpecificData = Storage.LabelPrintingSpecificData;
            LabelPrintingIncludeUniqueIdOfDevice = Storage.LabelPrintingIncludeUniqueIdOfDevice;
            LabelDataEnablePrinter = Storage.LabelPrintingEnablePrinter;
            LabelDataSelectedPrinter = Storage.LabelPrintingSelectedPrinter;
            LabelDataSelectedLabel = Storage.LabelPrintingSelectedLabel;
        }

        public ICommand OpenLabelDataLocationDialogCommand
        {
            get
            {
                // Each read returns a new RelayCommand, and the command parameter is ignored.
                return new RelayCommand(parameter =>
                {
                    ChangeLabelDataLocation();
                });
            }
        }

        /// <summary>
        /// Raises a notification on every set, even when the value is unchanged.
        /// </summary>
        public bool LabelDataEnabled
        {
            get
            {
                return _labelDataEnabled;
            }
            set
            {
                _labelDataEnabled = value;
                InvokePropertyChanged("LabelDataEnabled");
            }
        }

        /// <summary>
        /// As an auto-property it raises no notification of its own, which is why
        /// ChangeLabelDataLocation raises one after changing it.
        /// </summary>
        public string LabelDataLocation { get; set; }

        public bool LabelPrintingSpecificData { get; set; }

        public bool LabelPrintingIncludeUniqueIdOfDevice { get; set; }

        /// <summary>
        /// Notifies on every set, like LabelDataEnabled.
        /// </summary>
        public bool LabelDataEnablePrinter
        {
            get
            {
                return _labelDataEnablePrinter;
            }
            set
            {
                _labelDataEnablePrinter = value;
                InvokePropertyChanged("LabelDataEnablePrinter");

            }
        }

        public string LabelDataSelectedPrinter { get; set; }

        public List<string> LabelDataPrinters { get; set; }

        /// <summary>
        /// The notification is raised only for a non-null value, an empty string included.
        /// </summary>
        public string LabelDataSelectedLabel {  
            get { 
                return _labelDataSelectedLabel;
            }
            set{
                _labelDataSelectedLabel = value;
                if (_labelDataSelectedLabel != null)
                {
                    InvokePropertyChanged("LabelDataSelectedLabel");
                }
            }
        }
        
        public List<string> LabelDataLabels { get; set; }

        internal override void StorePreferences()
        {
            // Storage is updated first and unconditionally, including printer and label, whatever
            // LabelDataEnablePrinter is.
            Storage.LabelDataEnabled = _labelDataEnabled;
            Storage.LabelDataLocation = LabelDataLocation;
            Storage.LabelPrintingSpecificData = LabelPrintingSpecificData;
            Storage.LabelPrintingIncludeUniqueIdOfDevice = LabelPrintingIncludeUniqueIdOfDevice;
            Storage.LabelPrintingEnablePrinter = LabelDataEnablePrinter;
            Storage.LabelPrintingSelectedPrinter = LabelDataSelectedPrinter;
            Storage.LabelPrintingSelectedLabel = LabelDataSelectedLabel;

            WorkflowSettingsManager.Settings.LabelDataEnabled = _labelDataEnabled;
            WorkflowSettingsManager.Settings.LabelDataLocation = LabelDataLocation;
            WorkflowSettingsManager.Settings.LabelPrintingSpecificData = LabelPrintingSpecificData;
            WorkflowSettingsManager.Settings.LabelPrintingIncludeUniqueIdOfDevice = LabelPrintingIncludeUniqueIdOfDevice;
            WorkflowSettingsManager.Settings.LabelPrintingEnablePrinter = LabelDataEnablePrinter;

            // Example: printing disabled with printer "P1" and label "L1" selected leaves both in
            // storage but writes empty strings for them into the settings file.
            if (LabelDataEnablePrinter)
            {
                WorkflowSettingsManager.Settings.LabelPrintingSelectedPrinter = LabelDataSelectedPrinter;
                WorkflowSettingsManager.Settings.LabelPrintingSelectedLabel = LabelDataSelectedLabel;
            }
            else
            {
                WorkflowSettingsManager.Settings.LabelPrintingSelectedPrinter = string.Empty;
                WorkflowSettingsManager.Settings.LabelPrintingSelectedLabel = string.Empty;
            }
        }

        private void ChangeLabelDataLocation()
        {
           // The dialog opens at the current location, and the using block disposes of it once it
           // closes.
           using (System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog())
			{
                folderDialog.SelectedPath = LabelDataLocation;
                folderDialog.ShowNewFolderButton = true;

                // The location changes only on OK, so cancelling keeps the old path.
                if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    LabelDataLocation = folderDialog.SelectedPath;
                }			    
			}
            // Both notifications are raised whether the dialog was accepted or cancelled.
            InvokePropertyChanged("LabelDataLocation");
            InvokePropertyChanged("SpecificDataIsEnabled");
        }
    }
}
