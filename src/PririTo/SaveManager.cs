using Newtonsoft.Json;
using UnityEngine;

namespace PririTo
{
    /// <summary>
    /// Saves data as JSON in PlayerPrefs, one entry under the name of each eKeys key, and writes
    /// PlayerPrefs out at once.
    /// </summary>
    public class SaveManager : IMgr
    {
        public virtual void Init()
        {
        }

        public void Save(eKeys key, object data)
        {
            PlayerPrefs.SetString(key.ToString(), JsonConvert.SerializeObject(data));
            PlayerPrefs.Save();
        }

        /// <summary>
        /// The production lines' machines are the chapters' and are saved with the player.
        /// </summary>
        public static void SaveAllProductionLineItemData()
        {
            DataStatic.player.Save();
        }

        public bool IsInited()
        {
            return true;
        }

        public bool CanSkip()
        {
            return false;
        }

        public void Dispose()
        {
        }
    }
}
