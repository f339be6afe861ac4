/*
 * Enum choosing between array sort and LINQ for autocomplete searching.
 */
namespace UnityEngine.UI.Extensions
{
    public enum AutoCompleteSearchType
    {
        ArraySort,
        Linq
    }
}
