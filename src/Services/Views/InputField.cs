/*
 * Holds a label paired with a default value. Both are set by the constructor and stay writable
 * afterwards.
 */
namespace MultiOneWorkflowGUI.Services.Views
{
    public class InputField
    {
        #region Constructors

        public InputField(string label, string defaultValue)
        {
            Label = label;
            DefaultValue = defaultValue;
        }

        #endregion

        #region Properties

        public string Label { get; set; }
        public string DefaultValue { get; set; }

        #endregion
    }
}
