using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A queue of one-shot callbacks, each due at its own offset from startTime. They run in list
/// order, with at most one per Update.
/// </summary>
public class FLM : LinkedList<FLMTask>
{
	public bool finished = false;
	
	private Action onFinishCb = null;
	
    private float startTime;
    private LinkedListNode<FLMTask> currentTask = null;
    private LinkedListNode<FLMTask> lastTask = null;
    
    public void Add(float sec, Action cb)
    {
        // The first Add starts the clock. Example: a task added 2s after the start with sec 3
        // fires once more than 5s have passed.
        if (startTime <= 0f)
            Start();

        var task = new FLMTask();
        task.cb = cb;
        task.needTimer = sec;
        task.checkTimer = Time.time - startTime;
        task.endTime = sec + task.checkTimer;

        // With no task pending, the new task goes to the head and becomes both the current and the
        // last task.
        if(currentTask == null)
        {            
            AddFirst(task);
            currentTask = First;
            lastTask = First;
        }
        else
        {
            AddAfter(lastTask, task);
            lastTask = lastTask.Next;
        }
    }

    /// <summary>
    /// Only the first task with this callback is removed. The cursors move past it if they pointed
    /// at it.
    /// </summary>
    public void Remove(Action cb)
    {
        var node = First;
        while (node != null)
        {
            if (node.Value.cb == cb)
            {
                if (currentTask == node)
                    currentTask = node.Next;
                
                if (lastTask == node)
                    lastTask = node.Previous;

                Remove(node);

                break;
            }

            node = node.Next;
        }
    }
	
	public void SetFinishCb(Action cb)
	{
		// If the queue has already finished, the callback runs at once and the flag is reset,
		// instead of the callback being stored.
		if(finished)
		{
			cb();
			finished = false;
		}
		else
			onFinishCb = cb;
	}

    /// <summary>
    /// The new delay is counted from the task's original add offset. A current task that is already
    /// overdue fires at once and is dropped. Any other task is reinserted before the first task
    /// that ends later; the queue then runs from its head and adds after its tail.
    /// </summary>
    public void ModifySec(Action cb, float sec)
    {
        var node = First;
        while (node != null)
        {
            if (node.Value.cb == cb)
            {
                node.Value.needTimer = sec;
                node.Value.endTime = node.Value.checkTimer + sec;
                if(currentTask == node)
                {
                	if(Time.time - startTime > node.Value.endTime)
	                {
                    	node.Value.cb();
                    	currentTask = currentTask.Next;
                    	node.Value.cb = null;
                    	Remove(node);
                	}
                }
                else
                {
                    Remove(node);

                    var curr = First;
                    while (curr != null)
                    {
                        if (curr.Value.endTime > node.Value.endTime)
                        {
                            AddBefore(curr, node);
                            node = null;
                            break;
                        }

                        curr = curr.Next;
                    }

                    if (node != null)
                    {
                        AddLast(node);
                    }

                    currentTask = First;
                    lastTask = Last;
                }
                break;
            }

            node = node.Next;
        }
    }



    public void Start()
    {
        startTime = Time.time;
    }

    public void Update()
    {
        if (currentTask != null)
        {
            // Only one overdue task fires per call, even when several are overdue. A fired task
            // leaves the list.
            if (Time.time - startTime > currentTask.Value.endTime)
            {
                var fired = currentTask;
                currentTask.Value.cb();
                currentTask = currentTask.Next;
                Remove(fired);
            }
        }

        // Finishing needs no task pending and more than 1 second since the start. The list is then
        // emptied, and the callback runs once.
        if(onFinishCb != null && currentTask == null && Time.time - startTime > 1f)
		{
			onFinishCb();
			onFinishCb = null;
			Dispose();
			finished = true;
		}
    }

    public void Dispose()
    {
        var node = First;
        while (node != null)
        {
            Remove(node);
            node = First;
        }
    }
    
}
