using UnityEngine;
using UnityEngine.Purchasing;

public class GamePayListenerCom : IAPListenerCom
{
}
