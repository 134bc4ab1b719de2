using UnityEngine;

// Token: 0x020000A0 RID: 160
public class NetWorkHttp : MonoBehaviour
{
}
