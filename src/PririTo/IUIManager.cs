/*
 * Screen manager contract for opening screens by type or by name, finding and closing them, masks,
 * showing a layer, and the UI camera, root and scale.
 */
using UnityEngine;

namespace PririTo
{
    public interface IUIManager : IMgr
    {
        /// <summary>
        /// The new() constraint lets the manager construct the screen itself.
        /// </summary>
        T Add<T>(bool playSound = true) where T : UIObject, new();
        
        T Get<T>() where T : UIObject;

        void Close<T>(bool playSound = true, bool force = false)
            where T : UIObject;

        /// <summary>
        /// This overload closes one given instance rather than a screen by type.
        /// </summary>
        void Close(UIObject ui, bool force = false, bool isESC = false);

        GameObject Add(string name);

        GameObject Add(string name, int layer);

        void AddMask(UIObject uiObj);

        void CloseMask(UIObject uiObj);

        void ClearAll();

        void ShowUIByeUiLayer(eUILayer uILayer);

        Camera GetUICam();

        GameObject GetUIRoot();
        
        /// <summary>
        /// GetTopLayer returns a screen object, not an eUILayer value.
        /// </summary>
        UIObject GetTopLayer();

        Vector2 GetUIScale();

    }
}
