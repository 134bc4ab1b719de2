using UnityEngine;
using UnityEngine.Purchasing;

public partial class IAPListenerCom : MonoBehaviour, IStoreListener
{
}
