using UnityEngine;

// Token: 0x0200024A RID: 586
public class AdditionInfo
{
    /// <summary>
    /// Private setters, so only AdditionInfo itself can change the type or amount.
    /// </summary>
    public AdditionType AdditionType { get; private set; }

    public float Addition { get; private set; }
}
