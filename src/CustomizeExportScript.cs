/*
 * Unity component holding a list of ExportModel entries and one UIScriptType value.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomizeExportScript : MonoBehaviour
{
	public List<ExportModel> ECompent;

	public UIScriptType EType;
}
