/*
 * Page view model whose constructor, when the storage is at the control-center step, has a
 * protocol selection service set the selected protocol.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.Services;

namespace MultiOneWorkflowGUI.ViewModels
{
    public class PrepareSystemViewModel : ViewModel
    {
        public PrepareSystemViewModel(WorkflowStorage storage)
            : base(storage)
        {
            if (storage.CurrentStep == Step.ControlCenter)
            {
                ProtocolSelectionService protocolSelectionService = new ProtocolSelectionService();
                protocolSelectionService.SetSelectedProtocol(storage);
            }
        }
    }
}
