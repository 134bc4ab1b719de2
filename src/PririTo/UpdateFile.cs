using System;
using System.Security.Cryptography;
using UnityEngine;

namespace PririTo
{
    public class UpdateFile
    {
        private string localPath;
        private string webPath;
        private ILoadManager loadMgr;
        public void UpdateLocalFile(Action callback, Action<float> progressCb, Action<string> errCb)
        {
            // Fetches the load manager from Mgr. None of the three callbacks is called here.
            loadMgr = Mgr.loadMgr;
        }
    }
}
