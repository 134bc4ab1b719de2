/*
 * Builds a persistent screen-space camera canvas with one sorting canvas per layer, then opens,
 * tracks and closes screens on it. Add<T> puts a screen into opened and into its layer slot of
 * m_currentUI at once. Its view loads asynchronously through the cache manager and is parented
 * under uiRoot with a sort order of five times its layer. Close runs an optional close animation
 * and then CloseUI, which refills the slot from opened, resumes the top remaining screen and
 * releases the asset. One shared mask object follows the highest masked screen through maskUIs,
 * and Init must run before any Add because it builds uiRoot and fills the slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PririTo
{
    public class UIManager : IUIManager, IMgr, IUICallBack
    {
        /// <summary>
        /// One slot per eUILayer value, filled with null by Init; each holds the newest open screen
        /// of that layer or null, and GetTopLayer reads the slots from the highest index down.
        /// </summary>
        public List<UIObject> m_currentUI = new List<UIObject>();
        public const float ANIM_SEC = 0.3f;
        private IAssetManager assetMgr;
        private ICacheManager cacheMgr;
        public GameObject root;
        public GameObject uiRoot;
        /// <summary>
        /// Read from uiRoot's RectTransform size when CreateRoot builds it; SetRectFullScreen and
        /// CreateMask copy it into sizeDelta.
        /// </summary>
        public Vector2 UIScale;
        /// <summary>
        /// After Init this is the single mask instance; AddMask, MoveMaskToUI and CloseMask
        /// reparent this one object rather than making one per screen.
        /// </summary>
        public GameObject mask;
        public eUIType uiType;
        public eUIMatchType matchType;

        public Camera uiCam;
        /// <summary>
        /// GetLayer multiplies this by 5 to give the sort order that Add(string) uses.
        /// </summary>
        private int currentUILayer;

        private RectTransform uiRootRect;

        /// <summary>
        /// Kept in descending layer order, and among equal layers a newer entry goes before older
        /// ones, as its view lies above theirs.
        /// </summary>
        public List<UIObject> maskUIs = new List<UIObject>();

        /// <summary>
        /// Every screen opened and not yet closed, whether or not it still holds its layer.
        /// </summary>
        private readonly List<UIObject> opened = new List<UIObject>();

        /// <summary>
        /// The views of the screens that show ads, while they are open.
        /// </summary>
        public static readonly List<Transform> adViews = new List<Transform>();

        /// <summary>
        /// Null and a view already listed are skipped, so each view appears at most once in this
        /// static list shared by every manager.
        /// </summary>
        public static void AddADView(Transform view)
        {
            if (view != null && !adViews.Contains(view))
            {
                adViews.Add(view);
            }
        }

        public static void RemoveADView(Transform view)
        {
            adViews.Remove(view);
        }

        /// <summary>
        /// Shows or hides a part of a screen with its animation (none plays here), then calls cb.
        /// </summary>
        public static void Show(GameObject go, bool show, object anim, Action cb)
        {
            go.SetActive(show);
            cb?.Invoke();
        }

        /// <summary>
        /// Screens with a negative layer never get the mask. The mask goes to the top masked screen,
        /// whatever the order of opening. Example: layers [5,3] plus a layer 4 screen gives [5,4,3].
        /// </summary>
        public void AddMask(UIObject uiObj)
        {
            int layer = (int)uiObj.uiLayer;
            if (layer < 0)
            {
                return;
            }
            if (maskUIs == null)
            {
                maskUIs = new List<UIObject>();
            }
            // The mask is first put on the new view, and the call at the end moves it to the head
            // of the list. The two differ when a higher layer is already masked.
            mask.SetActive(true);
            mask.transform.SetParent(uiObj.mView.transform);
            mask.GetComponent<RectTransform>().localPosition = Vector3.zero;
            mask.GetComponent<RectTransform>().localScale = Vector3.one;
            int idx = 0;
            for (; idx < maskUIs.Count; idx++)
            {
                var item = maskUIs[idx];
                int _layer = (int)item.uiLayer;
                // Scanning from the head, the new screen goes before the first entry whose layer
                // is not above its own. With [5,3,3], a new layer 3 screen lands at index 1, ahead
                // of the older 3s.
                if (layer >= _layer)
                {
                    break;
                }
            }
            maskUIs.Insert(idx, uiObj);
            MoveMaskToUI(maskUIs[0]);
        }
        private void MoveMaskToUI(UIObject _ui)
        {
            if (_ui == null)
            {
                return;
            }
            // A screen whose view has not loaded yet leaves the mask where it is.
            if (mask == null || mask.transform == null || _ui.mView == null || _ui.mView.transform == null)
            {
                return;
            }
            mask.transform.SetParent(_ui.mView.transform);
            mask.GetComponent<RectTransform>().localPosition = Vector3.zero;
            mask.GetComponent<RectTransform>().localScale = Vector3.one;
        }

        /// <summary>
        /// When no masked screen remains, the mask is hidden rather than destroyed so AddMask can
        /// reuse it. Otherwise it moves to the first remaining entry, the highest layer.
        /// </summary>
        public void CloseMask(UIObject uiObj)
        {
            if (maskUIs == null || maskUIs.Count < 0)
            {
                return;
            }
            maskUIs.Remove(uiObj);
            int count = maskUIs.Count;
            if (count <= 0)
            {
                // Back under uiRoot, so it outlives the view it sat on.
                mask.SetActive(false);
                mask.transform.SetParent(uiRoot.transform, false);
                return;
            }
            UIObject ui = maskUIs[0];
            MoveMaskToUI(ui);
        }

        public void Init()
        {
            assetMgr = Mgr.assetMgr;
            cacheMgr = Mgr.cacheMgr;

            // The root, its layer canvases and uiRoot must exist before CreateMask parents the
            // mask under uiRoot.
            CreateUGUIRoot();
            // The shared mask is made from the Mask view, under uiRoot and hidden until a modal
            // screen opens.
            mask = assetMgr.LoadFromResource<GameObject>(eAssetType.UI, "Mask");
            // CreateMask instantiates the loaded asset, so the field ends up holding the hidden
            // copy under uiRoot, not the asset itself.
            mask = CreateMask((int)eUILayer.Pop);
            // Add<T>, GetTopLayer and the show and hide methods index this list by layer, so it
            // needs one entry per layer before any of them runs.
            for (int i = 0; i < (int)eUILayer.Length; ++i)
            {
                m_currentUI.Add(null);
            }
        }

        public bool IsInited()
        {
            // uiRoot is set while Init builds the hierarchy, so this is false until Init has run.
            return uiRoot != null;
        }

        public void ShowUIByeUiLayer(eUILayer uILayer)
        {
            // Only the slot holder is shown; older screens on the same layer keep their state.
            UIObject uIObject = m_currentUI[(int)uILayer];
            if (uIObject != null)
            {
                uIObject.mView.gameObject.SetActive(true);
            }
        }
        public bool CanSkip()
        {
            return false;
        }
        /// <summary>
        /// The screens still open close with the manager, so none keeps listening after it.
        /// </summary>
        public void Dispose()
        {
            // A copy is iterated so the list can change while screens close without breaking the
            // loop; whatever remains is then emptied.
            foreach (UIObject ui in opened.ToArray())
            {
                ui.Close();
            }
            opened.Clear();
        }
        public Camera GetUICam()
        {
            return uiCam;
        }

        public GameObject GetUIRoot()
        {
            return uiRoot;
        }

        private void CreateUGUIRoot()
        {
            // A leftover root is looked up before this one takes the same name.
            var uiroot = "UIRoot";
            var r = GameObject.Find(uiroot);
            if (r != null)
                GameObject.Destroy(r);

            root = new GameObject();
            root.name = uiroot;

            // The camera is made first because CreateCanvas assigns uiCam as the canvas's world
            // camera.
            uiCam = CreateUGUICamera(this.root);
            Canvas canvas = CreateCanvas(this.root);
            CreateCanvasScaler(this.root);

            CreateRoot(this.root);
            CreateGraphicRay(this.root);
            CreateEventSystem(this.root);

            // Keeps the whole hierarchy, including camera and event system, across scene loads.
            GameObject.DontDestroyOnLoad(this.root);
        }

        private Canvas CreateCanvas(GameObject r)
        {
            var canvas = r.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.pixelPerfect = false;
            canvas.worldCamera = this.uiCam;
            // Base order 5; the layer canvases under uiRoot override sorting with their own
            // orders.
            canvas.sortingOrder = 5;
            return canvas;
        }

        private Camera CreateUGUICamera(GameObject r)
        {
            GameObject camera = new GameObject();
            camera.name = "UI Camera";
            camera.transform.SetParent(r.transform, false);

            Camera cam = camera.GetComponent<Camera>();
            if (cam == null)
            {
                cam = camera.AddComponent<Camera>();
            }
            cam.clearFlags = CameraClearFlags.SolidColor;
            cam.backgroundColor = Color.black;
            // Renders only objects on the UI layer.
            cam.cullingMask = LayerMask.GetMask("UI");
            cam.orthographic = true;
            cam.transform.position = new Vector3(0, 0, -10);

            // Size 7.8 holds for a 16:10 or 3:2 screen and grows for other aspects; the check
            // accepts aspects from 1.599 so float error at 16:10 takes the first branch. At 16:9
            // (1.778) the size is 7.8 × 1.778 / 1.6 ≈ 8.67; at 4:3 (1.333) it is 7.8 × 1.5 / 1.333
            // ≈ 8.78.
            float standardCamSize = 7.8f;
            if (DeviceUtil.screenAspect >= 1.6f - 0.001f) // 16:10
            {
                standardCamSize *= DeviceUtil.screenAspect / (16.0f / 10.0f);
            }
            else // 3:2
            {
                standardCamSize *= (3.0f / 2.0f) / DeviceUtil.screenAspect; // (3:2) / (1920:1080)
            }

            cam.nearClipPlane = 0.13f;
            cam.farClipPlane = 22.0f;
            cam.depth = 1;
            cam.orthographicSize = standardCamSize;

            return cam;
        }

        private void CreateCanvasScaler(GameObject root)
        {
            // The Canvas added just before gave the root a RectTransform, so this lookup finds
            // one.
            RectTransform rectTransform = root.GetComponent<RectTransform>();
            rectTransform.localPosition = Vector3.zero;

            CanvasScaler scaler = root.AddComponent<CanvasScaler>();
            scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            // Scales from a 1920×1080 design, weighing width and height equally.
            scaler.referenceResolution = new Vector2(1920, 1080);
            scaler.matchWidthOrHeight = 0.5f;

            // When CreateUGUIRoot calls this, uiRoot is not built yet, so this block does nothing
            // there.
            if (uiRoot != null)
            {
                rectTransform = uiRoot.GetComponent<RectTransform>();
                rectTransform.localPosition = Vector3.zero;
            }
        }

        private void CreateRoot(GameObject r)
        {
            uiRoot = new GameObject();
            uiRoot.AddComponent<RectTransform>();
            uiRoot.name = "UIRoot";
            uiRoot.transform.SetParent(r.transform, false);

            for (int i = 0; i < (int)eUILayer.Length; ++i)
            {
                // Each layer gets a full-screen child canvas named after its enum value, with sort
                // order 5 × (index + 1): index 0 gives 5, index 2 gives 15.
                var L = new GameObject(String.Format("Layer{0}", (eUILayer)i));
                L.transform.SetParent(uiRoot.transform, false);
                Canvas canvas = L.AddComponent<Canvas>();
                canvas.overrideSorting = true;
                canvas.sortingOrder = 5 * (i + 1);
                L.AddComponent<GraphicRaycaster>();

                SetRectFullScreen(L.GetComponent<RectTransform>());
            }
            this.uiRootRect = uiRoot.GetComponent<RectTransform>();
            this.UIScale = uiRootRect.sizeDelta;

            RectTransform rectTransform = uiRoot.GetComponent<RectTransform>();
            rectTransform.localPosition = Vector3.zero;
            rectTransform.localScale = Vector3.one;
        }

        private void CreateGraphicRay(GameObject r)
        {
            // Lets the root canvas receive pointer events from the EventSystem made next.
            r.AddComponent<GraphicRaycaster>();
        }

        private void CreateEventSystem(GameObject r)
        {
            GameObject go = new GameObject("EventSystem");
            var eventSystem = go.AddComponent<EventSystem>();
            // Mouse, keyboard and touch input reach the UI through this module.
            go.AddComponent<StandaloneInputModule>();

            go.transform.SetParent(r.transform, false);
        }

        public virtual T Add<T>(bool playSound = true) where T : UIObject, new()
        {
            // The screen is tracked before its view exists, so Get<T> and Close work on it while
            // the view is still loading. mView stays null until the callback runs.
            var ret = new T();
            opened.Add(ret);

            cacheMgr.LoadAssetAsync(ret.mViewPath, (asset) =>
            {
                // A screen closed before its view came gets none.
                if (!opened.Contains(ret))
                {
                    return;
                }
                var prefab = asset as GameObject;

                var go = GameObject.Instantiate(prefab);
                // Sort order is 5 × layer, so a layer 3 view gets 15.
                AddCanvas(go, (int)ret.uiLayer);
                go.transform.SetParent(this.uiRoot.transform, false);
                ret.mView = go.GetComponent<UIView>();

                // Init runs only after mView is set, and the mask is added only after Init.
                ret.Init();
                if (ret.IsMask())
                {
                    AddMask(ret);
                }
            });

            // The slot is taken at once, before the view loads, so the new screen becomes its
            // layer's holder and GetTopLayer returns it right away.
            if (ret.uiLayer >= 0)
            {
                m_currentUI[(int)ret.uiLayer] = ret;
                return ret;
            }

            return ret;
        }

        private void AddCanvas(GameObject go, int layer)
        {
            int correctLayer = 0;
            correctLayer += layer * 5;

            Canvas canvas = go.GetComponent<Canvas>();
            // A view without its own Canvas gets one, plus a raycaster so it still takes clicks
            // under its override order.
            if (canvas == null)
            {
                canvas = go.AddComponent<Canvas>();
                go.AddComponent<GraphicRaycaster>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = correctLayer;
            canvas.sortingLayerName = "UI";
        }

        public GameObject CreateMask(int layer)
        {
            var go = GameObject.Instantiate(mask);
            go.SetActive(false);
            // Parented with worldPositionStays false and kept hidden until AddMask activates it.
            go.transform.SetParent(this.uiRoot.transform, false);
            go.name = String.Format("Mask_{0}", layer);
            RectTransform rect = go.GetComponent<RectTransform>();
            rect.sizeDelta = this.UIScale;
            rect.localPosition = Vector3.zero;
            SetRectFullScreen(rect);

            // Only a child named Image with a Button makes the mask clickable, and its click event
            // is replaced, not added to.
            Transform panel = go.transform.Find("Image");
            if (panel != null)
            {
                panel.localScale = Vector3.one;
                var button = panel.GetComponent<Button>();
                if (button != null)
                {
                    var bevent = new ButtonClickEvent();
                    bevent.AddListener((g) =>
                    {
                        // The callback is fetched at click time and gets the clicked object with
                        // force false, so a close animation can play. UIManager.OnClose closes the
                        // screen whose view contains that object.
                        var cb = cacheMgr.GetUICallBack();
                        if (cb != null)
                        {
                            cb.OnClose(g, false);
                        }
                    });
                    button.onClick = bevent;
                }
            }
            return go;
        }

        private void SetRectFullScreen(RectTransform rectTrans)
        {
            // Centre anchors with sizeDelta equal to UIScale fix the rect at that size around the
            // parent's centre instead of stretching it with the parent.
            rectTrans.anchorMax = new Vector2(0.5f, 0.5f);
            rectTrans.anchorMin = new Vector2(0.5f, 0.5f);
            rectTrans.sizeDelta = UIScale;
            rectTrans.anchoredPosition = new Vector2(0.0f, 0.0f);
            rectTrans.localScale = Vector3.one;
        }

        /// <summary>
        /// Any open screen of the type, the newest first, whether or not it holds its layer.
        /// </summary>
        public T Get<T>() where T : UIObject
        {
            return opened.FindLast(ui => ui is T) as T;
        }

        public virtual void Close<T>(bool playSound = true, bool force = false) where T : UIObject
        {
            // Only the newest open screen of the type is closed; nothing happens when none is
            // open.
            var ui = Get<T>();
            if (ui != null)
            {
                Close(ui, force);
            }
        }

        /// <summary>
        /// A click on the mask closes the screen the mask sits on.
        /// </summary>
        public void OnClose(GameObject g, bool force)
        {
            // Slots are scanned from layer index 0 up, and the first screen whose view is or
            // contains g closes; IsChildOf is true for the view itself.
            foreach (var ui in m_currentUI)
            {
                if (ui != null && ui.mView != null && g != null && g.transform.IsChildOf(ui.mView.transform))
                {
                    Close(ui, force);
                    return;
                }
            }
        }

        public void Close(UIObject ui, bool force = false, bool isESC = false)
        {
            // A forced close skips the animation.
            if (force)
            {
                CloseUI(ui, force);
                return;
            }

            var anim = UIAnimationStyle.GetUIAnimation(ui.uiAnim);
            // An ESC close, or a screen style without an animation, closes at once; otherwise
            // CloseUI runs only when the animation's callback fires.
            if (anim != null && isESC == false)
            {
                anim.Close(ui.mView.gameObject, () =>
                {
                    CloseUI(ui, force);
                });
            }
            else
            {
                CloseUI(ui, force);
            }
        }

        /// <summary>
        /// The slot goes back first to the newest screen still open on its layer (or empties), so
        /// GetTopLayer finds the next screen below and resumes its focus. Then the asset is
        /// released unless the view is inner, and the mask is moved or hidden last. Negative
        /// layers never had a slot.
        /// </summary>
        public void CloseUI(UIObject ui, bool force = false)
        {
            opened.Remove(ui);
            if ((int)ui.uiLayer >= 0)
            {
                // With A then B opened on layer 3, closing B puts A back in the slot, and closing
                // A then leaves null.
                m_currentUI[(int)ui.uiLayer] = opened.FindLast(o => o.uiLayer == ui.uiLayer);
            }
            ui.OnUIClose(force);

            UIObject top = GetTopLayer();
            if (top != null)
            {
                top.m_ui_logic.OnResumeFocus();
            }

            if (ui.GetIsInner() == false)
            {
                this.cacheMgr.UnLoadResource(ui.mViewPath);
            }

            if (ui.IsMask())
            {
                CloseMask(ui);
            }
        }

        public GameObject Add(string name)
        {
            // Returns null when the resource is missing; otherwise an instance under uiRoot sorted
            // at GetLayer's order. Unlike Add<T>, nothing goes into opened or the layer slots.
            GameObject go = assetMgr.LoadFromResource<GameObject>(eAssetType.UI, name);
            if (go == null)
            {
                return null;
            }

            var ret = GameObject.Instantiate(go);
            AddToRoot(ret, GetLayer());
            return ret;
        }

        public GameObject Add(string name, int layer)
        {
            // Here the layer is used directly as the sort order, not multiplied by 5.
            GameObject go = assetMgr.LoadFromResource<GameObject>(eAssetType.UI, name);
            if (go == null)
            {
                return null;
            }

            var ret = GameObject.Instantiate(go);
            AddToRoot(ret, layer);
            return ret;
        }

        private void AddToRoot(GameObject ui, int layer)
        {
            ui.transform.SetParent(this.uiRoot.transform, false);

            Canvas canvas = ui.GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = ui.AddComponent<Canvas>();
                ui.AddComponent<GraphicRaycaster>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = layer;
            canvas.sortingLayerName = "UI";
        }

        private int GetLayer()
        {
            int layerOrder = 0;
            layerOrder += (currentUILayer * 5);
            return layerOrder;
        }

        public void ClearAll()
        {
            // Hides each slot holder's view without closing it; opened, the slots and the mask
            // stay as they are.
            for (int i = 0; i < (int)eUILayer.Length; ++i)
            {
                HideUIByeUiLayer((eUILayer)i);
            }
        }

        private void HideUIByeUiLayer(eUILayer uILayer)
        {
            UIObject uIObject = m_currentUI[(int)uILayer];
            if (uIObject != null)
            {
                uIObject.mView.gameObject.SetActive(false);
            }
        }

        public UIObject GetTopLayer()
        {
            // The highest layer index with a holder wins; the result is null when every slot is
            // empty.
            for (int i = m_currentUI.Count - 1; i > -1; --i)
            {
                var item = m_currentUI[i];
                if (item != null)
                {
                    return item;
                }
            }
            return null;
        }

        public Vector2 GetUIScale()
        {
            return UIScale;
        }
    }
}
