/*
 * Contract for something a QueueCom holds: it knows its queue, moves with a completion callback,
 * and is told when it leaves.
 */
using System;
using UnityEngine;

public interface IQueueable
{
	QueueCom currentQueue { get; set; }

	void MoveTo(Vector3 p, Action cb);

	void Idle();

	Vector3 GetPos();

	void SetPos(Vector3 p);

	void SetRot(Vector3 r);

	void SetAgentEnable(bool enable);

	void OnExitQueue(QueueCom q);
}
