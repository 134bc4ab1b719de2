using UnityEngine;

/// <summary>
/// A queue that IQueueable agents wait in (IQueueable.currentQueue, OnExitQueue).
/// </summary>
public class QueueCom : MonoBehaviour
{
}
