/*
 * Shows the loading window and runs the LoadEvent coroutine. DoComplected fires OnComplected with
 * the load type and, when autoCloseUI is set, hides the window one frame later.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : SingerObject<LoadingManager>
{
	public enum LoadType
	{
		EnterGame
	}

	public Action<LoadType> OnComplected;
	public IEnumerator LoadEvent;
	LoadType curType;

	public bool autoCloseUI = true;

	public LoadingManager()
	{
	}
	public void StartLoading(LoadType _type)
	{
		LoadingWindow.inst.Show();
		SetLoadingProgress(0);
		curType = _type;
        // LoadEvent must be assigned before this call.
        SingerMonoObject<ThreadAsynManager>.inst.StartCoroutine(LoadEvent);
	}

	public void SetLoadingProgress(int percent)
	{
		LoadingWindow.inst.SetProgress(percent);
	}

	public void DoComplected()
	{
		UtilsEvent.Excute(OnComplected, curType);
		// With autoCloseUI false, the window stays open for the caller to hide.
		if (autoCloseUI)
		{
			SingerMonoObject<ThreadAsynManager>.inst.StartCoroutine(waitToHide());
		}
	}

	IEnumerator waitToHide()
	{
		// Waits one frame after the callbacks before hiding.
		yield return null;
		LoadingWindow.inst.Hide();
	}
}
