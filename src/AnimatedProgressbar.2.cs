using UnityEngine;
using UnityEngine.UI;

// Token: 0x020000CC RID: 204
[DisallowMultipleComponent]
public class AnimatedProgressbar : MonoBehaviour
{
}
