using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// Interface for Items provided by IBoxSelectable interface.
    /// </summary>
    public interface IBoxSelectable
    {
        /// <summary>
        /// Getter/Setter for the Selected state.
        /// </summary>
        bool selected { get;set; }

        /// <summary>
        /// Getter/Setter for the PreSelected state.
        /// </summary>
        bool preSelected { get; set; }
        /// <summary>
        /// Getter for the Transform of the widget.
        /// </summary>
        Transform transform { get; }
    }
}
