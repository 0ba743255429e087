/*
 * Resolves the connection settings for a workflow and copies them into WorkflowStorage. Settings
 * saved in the settings file are passed to the communication manager as a starting point, or null
 * when no protocol was saved. The manager's answer becomes the stored protocol, interface and
 * port. The connection settings dialog is then shown modally when the choice is ambiguous.
 */
using MultiOneWorkflowCore;
using MultiOneWorkflowGUI.Models;
using MultiOneWorkflowGUI.ViewModels;
using MultiOneWorkflowGUI.Views;
using System;
using System.Collections.Generic;
using System.Windows;
using CommLayerInterface;

namespace MultiOneWorkflowGUI.Services
{
    class ProtocolSelectionService
    {
        internal void SetSelectedProtocol(WorkflowStorage storage)
        {
            Tuple<CommType, string, string> connectionSettings = null; // First replace the empty settings with any settings from the settings file

            if (WorkflowSettingsManager.Settings.SelectedProtocol != CommType.None)
            {
                connectionSettings = new Tuple<CommType, string, string>(
                    WorkflowSettingsManager.Settings.SelectedProtocol,
                    WorkflowSettingsManager.Settings.SelectedInterface,
                    WorkflowSettingsManager.Settings.SelectedPort);
            }

            // The returned tuple is used as is, and its three items map in order to protocol,
            // interface and port.
            Tuple<CommType, string, string> newConnectionSettings = storage.CommunicationManager.GetConnectionSettings(connectionSettings);
            storage.CommunicationType = newConnectionSettings.Item1;
            storage.SelectedInterface = newConnectionSettings.Item2;
            storage.SelectedPort = newConnectionSettings.Item3;

            ICommHandler commHandler = storage.CommunicationManager.GetCommunicationHandler(newConnectionSettings.Item1);
            List<CommType> availableCommTypes = storage.CommunicationManager.GetConnectedInterfaces();
            
            // Because && binds tighter than ||, the dialog opens in two cases: the saved port is
            // not found and more than one port is connected, or no protocol was saved and more
            // than one interface type is connected. The port lookup uses the values from the
            // settings file, not the ones just resolved.
            if (!commHandler.FindSelectedPort(WorkflowSettingsManager.Settings.SelectedPort, WorkflowSettingsManager.Settings.SelectedInterface) && commHandler.GetConnectedPorts().Length > 1
                || WorkflowSettingsManager.Settings.SelectedProtocol == CommType.None && availableCommTypes.Count > 1)
            {
                ShowConnectionSettingsWindow(storage);
            }
        }

        private static void ShowConnectionSettingsWindow(WorkflowStorage storage)
        {
            var connectionSettingsViewModel = new ConnectionSettingsViewModel(storage);
            var connectionSettingsView = new ConnectionSettingsView();

            connectionSettingsViewModel.SaveExceptionHappened += connectionSettingsView.ShowMessageBox;
            // RequestClose is a static event, so the handler is removed again once the dialog is
            // closed.
            EventHandler closeHandler = (s, e) => connectionSettingsView.Close();
            ConnectionSettingsViewModel.RequestClose += closeHandler;

            connectionSettingsView.Owner = Application.Current.MainWindow;
            connectionSettingsView.DataContext = connectionSettingsViewModel;
            // ShowDialog blocks until the window closes, so the unsubscribe below runs only after
            // the dialog is gone.
            connectionSettingsView.ShowDialog();
            ConnectionSettingsViewModel.RequestClose -= closeHandler;
        }

    }
}
