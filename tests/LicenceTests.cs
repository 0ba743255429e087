/*
 * Checks the activation dialogs against PrivilegesInterfaceWrapper, whose activation and
 * deactivation always fail. Activating with a key must end in the failed status and announce the
 * change; deactivating while not activated must ask for no confirmation window; and the debug
 * dialog's all-privileges box, even ticked and confirmed, must leave the program not activated.
 */
namespace MultiOneWorkflowGUI.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    using MultiOneWorkflowGUI.Resources;
    using MultiOneWorkflowGUI.ViewModels;

    using PrivilegesWrapper;

    using Xunit;

    /// <summary>
    /// The activation dialog and the activation debug dialog against the licensing layer, which refuses.
    /// </summary>
    public class LicenceTests
    {
        [Fact]
        public void ActivationWithKeyIsRefusedAndTheStatusSaysSo()
        {
            var privileges = new PrivilegesInterfaceWrapper();
            var dialog = new ActivationViewModel(privileges, true);
            var changed = new List<string>();
            dialog.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);
            Assert.Equal(NonLocalizableStrings.ActivationViewModel_NotActivated, dialog.ActivationStatus);

            // The key has surrounding spaces, but the result does not depend on trimming, since
            // the wrapper refuses every key.
            dialog.ActivationKey = " ABCD-1234 ";
            dialog.ActivateCommand.Execute(null);

            Assert.Equal(NonLocalizableStrings.ActivationViewModel_Failed, dialog.ActivationStatus);
            Assert.False(dialog.IsActivated);
            Assert.False(privileges.IsActivated);
            // The status change must be announced, or a bound view would keep showing "not
            // activated".
            Assert.Contains(nameof(ActivationViewModel.ActivationStatus), changed);
        }

        [Fact]
        public void DeactivateDoesNothingWhenNotActivated()
        {
            var dialog = new ActivationViewModel(new PrivilegesInterfaceWrapper(), false);
            bool asked = false;
            dialog.RequireDeactivateWindow += (sender, args) => asked = true;

            // Not activated, so the command must neither raise RequireDeactivateWindow nor change
            // the status.
            dialog.DeactivateCommand.Execute(null);

            Assert.False(asked);
            Assert.Equal(NonLocalizableStrings.ActivationViewModel_NotActivated, dialog.ActivationStatus);
        }

        [Fact]
        public void DebugDialogStartsUntickedAndOkWithTheBoxTickedLeavesTheProgramNotActivated()
        {
            var privileges = new PrivilegesInterfaceWrapper();
            var debug = NewDebugViewModel(privileges);
            Assert.False(debug.AllPrivilegesEnabled);

            debug.AllPrivilegesEnabled = true;
            debug.OkCommand.Execute(null);

            Assert.False(privileges.IsActivated);
            // A new ActivationViewModel over the same wrapper must also report not activated after
            // the debug dialog's OK.
            Assert.False(new ActivationViewModel(privileges, false).IsActivated);
        }

        /// <summary>
        /// Builds the debug dialog's view model as ActivationViewModel does (its constructor is internal).
        /// </summary>
        private static ActivationDebugViewModel NewDebugViewModel(IPrivilegesAdapter privileges)
        {
            // Reflection with NonPublic reaches the internal constructor that takes the adapter;
            // it throws MissingMethodException if no such constructor exists.
            return (ActivationDebugViewModel)Activator.CreateInstance(
                typeof(ActivationDebugViewModel),
                BindingFlags.Instance | BindingFlags.NonPublic,
                null,
                new object[] { privileges },
                null);
        }
    }
}
