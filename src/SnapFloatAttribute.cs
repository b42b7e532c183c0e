/*
 * Attribute carrying a step and a min to max range, 0 to 1 by default.
 */
using UnityEngine;

public class SnapFloatAttribute : PropertyAttribute
{
    public readonly float step, min, max;

    public SnapFloatAttribute(float step, float min = 0f, float max = 1f)
    {
        this.step = step;
        this.min = min;
        this.max = max;
    }
}
