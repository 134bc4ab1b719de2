/*
 * Pairs an AdditionType with a float amount, both set only privately.
 */
using UnityEngine;

public class AdditionInfo
{
    public AdditionType AdditionType { get; private set; }

    public float Addition { get; private set; }
}
