using System;
using System.Collections.Generic;
using PririTo;
using Firebase.RemoteConfig;
using UnityEngine;

public class TutorialMgr
{
	public static void AddNewTutorial()
	{
		Debug.Log("Begin NewTutorial");
		TutorialPanel tutorialPanel = Mgr.uiMgr.Add<TutorialPanel>();
		tutorialPanel.onClose = new Action(TutorialMgr.OnFinishNewTutorial);
		// Capacity 7 only presizes the list; this adds a single step.
		List<BaseTutorial> list = new List<BaseTutorial>(7);
		list.Add(new ShowInfoTutorial
		{
			panel = tutorialPanel,
			name = "Wellcome",
			txt = "some text"
		});
		// DoSomething is stored as the panel's finish callback.
		tutorialPanel.ShowTutorial(list, new Action(TutorialMgr.DoSomething));
	}

	private static void DoSomething()
	{
		Debug.Log("Do Something When Finish New Tutorial");
	}

	/// <summary>
	/// The intro is saved as done once its panel closes, so a later start does not show it again.
	/// </summary>
	private static void OnFinishNewTutorial()
	{
		DataStatic.tutorial.tutorialInfo.hasFinishNewTutorial = true;
		DataStatic.tutorial.Save();
	}
}
