/*
 * Answers the manager lifecycle with fixed values: Init and Dispose do nothing, IsInited is always
 * true and CanSkip always false. The check and update methods have empty bodies, so none of their
 * callbacks is called.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using static UnityEngine.Networking.UnityWebRequest;

namespace PririTo
{
    public class UpdateManager : IUpdateManager, IMgr
    {
        public const string FILE_NAME = "file.txt";

        private ILoadManager loadMgr;
        public void Init()
        {
        }

        public bool CanSkip()
        {
            return false;
        }

        public bool IsInited()
        {
            return true;
        }

        public void Dispose()
        {
        }
        #region updatemanager
        /// <summary>
        /// 更新本地资源
        /// </summary>
        public void CheckAndUpdateFiles(Action finishCb, Action<float> progressCb, Action<string> errorCb)
        {
        }
        #endregion

        /// <summary>
        /// 检查所有需要更新的文件列表
        /// </summary>
        public void CheckAllLocalFiles(Action<List<UpdateFile>> finishCb, Action<string> errorCb)
        {
        }
    }
}
