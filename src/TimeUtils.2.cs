using UnityEngine;

// Token: 0x020000BF RID: 191
public class TimeUtils
{
}
