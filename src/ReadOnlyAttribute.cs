/*
 * Empty marker attribute, written as [ReadOnly] on serialized fields.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute
{
}
