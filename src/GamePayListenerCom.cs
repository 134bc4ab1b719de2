using UnityEngine;
using UnityEngine.Purchasing;

// Token: 0x0200007A RID: 122
public class GamePayListenerCom : IAPListenerCom
{
}
