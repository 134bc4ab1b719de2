using UnityEngine;
using UnityEngine.Purchasing;

// Token: 0x0200007D RID: 125
public partial class IAPListenerCom : MonoBehaviour, IStoreListener
{
}
