/*
 * Declares update work that reports through callbacks: one call lists local UpdateFile entries,
 * the other updates files with progress.
 */
using System;
using System.Collections.Generic;
using PririTo;

public interface IUpdateManager : IMgr {
    void CheckAllLocalFiles(Action<List<UpdateFile>> finishCb, Action<string> errorCb);
    void CheckAndUpdateFiles(Action finishCb, Action<float> progressCb, Action<string> errorCb);
}
