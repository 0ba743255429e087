/*
 * Error page that lists the unmapped features held in storage. Each feature whose long name plus
 * extension is also on the read device gets an asterisk. When any feature is marked, a closing
 * note is added and the status text gets smaller.
 */
using System.Linq;
using System.Text;
using System.Windows.Controls;
using Languages;
using Languages.Resources;
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.ViewModels;
using Utility;

namespace MultiOneWorkflowGUI.Services.Views
{
    internal class FeatureMismatchErrorView : WizardPageBaseView
    {
        #region Constructors

        public FeatureMismatchErrorView(WorkflowStorage storage) : base(storage)
        {
        }

        #endregion

        #region Override WizardPageBaseView members

        internal override UserControl UserControl
        {
            get
            {
                StringBuilder text = new StringBuilder();

                // Set to true once any listed feature is found on the read device. It decides both
                // the closing note and the font size.
                bool hasMatch = false;
                
                text.AppendFormat(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.FeatureMismatchErrorView_FeatureDifferenceMessage));
                

                int i = 0;
                foreach (var info in Storage.UnmappedFeatures)
                {
                    // The pre-increment puts the separator before every entry except the first,
                    // giving A, B, C.
                    if(++i != 1)
                        text.Append(", ");

                    // The short name is the format string and the extension is its argument, so
                    // the extension appears only where the name contains a {0} placeholder.
                    text.AppendFormat(FeatureSet.GetShortNameByFeatureId(info.ViewModel.FeatureId), info.FeatureSettings.FeatureIdExtension);

                    // Features are compared by long name and extension joined into one string.
                    // SingleOrDefault throws if more than one device feature matches.
                    var match = Storage.ReadDevice.Features.SingleOrDefault(a => string.Format("{0}{1}", FeatureSet.GetLongNameByFeatureId(a.FeatureId), a.FeatureIdExtension) == string.Format("{0}{1}", info.Feature.LongName, info.FeatureSettings.FeatureIdExtension));

                    if (match != null)
                    {
                        text.Append("*");
                        hasMatch = true;
                    }
                }

                // Example: unmapped X and Y, where only Y is on the device, give "X, Y*", then the
                // note on a new line, and size 15 instead of 20.
                int fontsize = 20;

                if (hasMatch)
                {
                    text.AppendFormat(System.Environment.NewLine);
                    text.AppendFormat(WorkflowStrings.FeatureMismatchErrorView_FeatureDifferenceMessageEnd);

                    fontsize = 15;
                }

                GenericViewModel viewModel = new GenericViewModel(Storage, ViewFeedbackType.Negative, text.ToString());

                var view = GetErrorTemplateViewWithRetry(viewModel, viewModel.RetryCommand);

                view.TbStatus.FontSize = fontsize;
                return view;
            }
        }


        internal override bool CancelBatchVisible => true;

        internal override bool FileLocationVisible => true;

        internal override bool FinishBatchVisible => false;

        #endregion
    }
}
