/*
 * Serializable entry naming a GameObject and a Type; Unity's serializer does not store System.Type
 * fields.
 */
using System;
using UnityEngine;

[Serializable]
public class ExportModel
{
	public GameObject Gobj;

	public string Name;

	public Type ExpotType;
}
