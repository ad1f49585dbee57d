/*
 * Property attribute that stores a min/max pair. The int constructor fills only the int bounds and
 * the float constructor only the float bounds, leaving the other pair at zero.
 */
using UnityEngine;

public class MyRangeAttribute : PropertyAttribute
{
    private float min_f, max_f;
    private int min_i, max_i;

    public MyRangeAttribute(int arg_min, int arg_max)
    {
        this.min_i = arg_min;
        this.max_i = arg_max;
    }

    public MyRangeAttribute(float arg_min, float arg_max)
    {
        this.min_f = arg_min;
        this.max_f = arg_max;
    }

    public float MinF => min_f;

    public float MaxF => max_f;

    public int MinI => min_i;

    public int MaxI => max_i;
}
