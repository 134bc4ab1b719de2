/*
 * Declares how scenes are changed: by a SceneData, one scene name or a list of names, each with
 * optional progress and finish callbacks, plus a check for whether a load is running.
 */
using System;
using System.Collections.Generic;

public interface ISceneManager : IMgr {
    void ChangeScene(SceneData scene, Action<float> progressCb = null, Action finishCb = null, float minSec = 0);
    void ChangeScene(string scene, Action<float> progressCb = null, Action finishCb = null, float minSec = 0);
    void ChangeScene(List<string> scene, Action<float> progressCb = null, Action finishCb = null, float minSec = 0);
    bool IsLoadingScene();
}
