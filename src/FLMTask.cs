using System;

/// <summary>
/// Pairs a time in seconds with a callback. Neither field is checked here. checkTimer is when it
/// was added and endTime when it is due, both counted from the queue's start.
/// </summary>
public class FLMTask
{
	public float needTimer;

	public Action cb;

	public float checkTimer;

	public float endTime;
}
