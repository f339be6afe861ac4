/*
 * Marker attribute with no members, used on PauseMenu fields as [ReadOnly].
 */
using UnityEngine;
public class ReadOnlyAttribute : PropertyAttribute { }
