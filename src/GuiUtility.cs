namespace MultiOneWorkflowGUI
{
    using System.Windows;

    using CommLayerInterface;

    using MultiOneWorkflowGUI.Resources;

    /// <summary>
    /// GuiUtility class.
    /// </summary>
    class GuiUtility
    {
        /// <summary>
        /// Transformes the protocol string to a displayable string.
        /// </summary>
        /// <param name="protocol">The protocol.</param>
        /// <returns>The displayable protocol string.</returns>
        internal static string GetDisplayableProtocolString(CommType protocol)
        {
            // Protocols without a mapped string fall back to the enum member's own name, so a new
            // CommType value still displays something rather than failing.
            switch (protocol)
            {
                case CommType.Dali:
                    return NonLocalizableStrings.GuiUtility_Protocols_Dali;
                case CommType.ZigBee:
                    return NonLocalizableStrings.GuiUtility_Protocols_Zigbee;
                case CommType.ArtNet:
                    return NonLocalizableStrings.GuiUtility_Protocols_ArtNet;
                case CommType.NFC:
                    return NonLocalizableStrings.GuiUtility_Protocols_Nfc;
                default:
                    return protocol.ToString();
            }
        }
    }
}
