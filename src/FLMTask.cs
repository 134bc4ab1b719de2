using System;

/// <summary>
/// Pairs a time in seconds with a callback. Neither field is checked here.
/// </summary>
public class FLMTask
{
	public float second;

	public Action callback;
}
