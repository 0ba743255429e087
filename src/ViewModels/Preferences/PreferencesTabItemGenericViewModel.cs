/*
 * Base for preference tab view models: it keeps the shared WorkflowStorage in Storage, starts with
 * RestartRequired false, and leaves StorePreferences to each tab to copy its edits back.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.Commands;
using MultiOneWorkflowGUI.Models;
using MultiOneWorkflowGUI.Resources;
using Languages.Resources;

namespace MultiOneWorkflowGUI.ViewModels.Preferences
{
    public abstract class PreferencesTabItemGenericViewModel : ViewModel
    {
        internal bool RestartRequired { get; set; }

        protected PreferencesTabItemGenericViewModel(MultiOneWorkflowCore.WorkflowStorage storage)
        {
            Storage = storage;
            RestartRequired = false;
        }

        internal abstract void StorePreferences();
    }
}
