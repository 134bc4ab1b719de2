/*
 * Plain holder of a status string and a message string; nothing here checks either one.
 */
using UnityEngine;

public class EmfData
{
	public string status;

	public string message;
}
