/*
 * Tests the UI manager's screen stack in the shared "game" collection. Screens are added through
 * Mgr.uiMgr and the game is stepped frame by frame until each view loads. The tests then check the
 * screen's layer, canvas sorting order, which screen holds focus after a close, and where the
 * modal mask sits. LayerPanel loads the loading screen's prefab on any chosen eUILayer, so several
 * screens can be stacked, and it counts focus resumes so a test can see which screen got focus
 * back. Each test closes what it opened and steps a frame, so the next test finds the stack as it
 * was.
 */
using PririTo;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>The loading screen, opened on other layers to stack screens.</summary>
    public class LayerPanel : LoadingPanel
    {
        /// <summary>
        /// Incremented by every OnResumeFocus call; the first test expects exactly 1 once the
        /// pop-up above this screen has closed.
        /// </summary>
        public int resumed;

        /// <summary>
        /// All four subclasses load the same "LoadingPanel" config and differ only in the layer
        /// chosen here.
        /// </summary>
        public LayerPanel(eUILayer layer)
        {
            uiLayer = layer;
            InitConfig("LoadingPanel");
        }

        /// <summary>
        /// Only screens off the UI layer count as masked, so UILayerPanel never takes the mask
        /// while the Top, Pop and Guide panels do.
        /// </summary>
        public override bool IsMask() => uiLayer != eUILayer.UI;
        public override void OnResumeFocus() => resumed++;
    }

    public class UILayerPanel : LayerPanel { public UILayerPanel() : base(eUILayer.UI) { } }
    public class TopLayerPanel : LayerPanel { public TopLayerPanel() : base(eUILayer.Top) { } }
    public class PopPanel : LayerPanel { public PopPanel() : base(eUILayer.Pop) { } }
    public class GuideLayerPanel : LayerPanel { public GuideLayerPanel() : base(eUILayer.Guide) { } }

    [Collection("game")]
    public class ScreenTests
    {
        /// <summary>
        /// Add hands the screen back before its view exists, and the assert pins that down.
        /// Stepping until mView is set makes the helper return a screen whose view is loaded.
        /// </summary>
        static T Open<T>() where T : UIObject, new()
        {
            var ui = Mgr.uiMgr.Add<T>();
            Assert.Null(ui.mView);
            Game.StepUntil(() => ui.mView != null);
            return ui;
        }

        [Fact]
        public void AScreenOpensOnItsLayerWithItsViewAndPanelAndClosingGivesFocusBackBelow()
        {
            var loading = Open<LoadingPanel>();
            Assert.Same(loading, Mgr.uiMgr.Get<LoadingPanel>());
            Assert.Same(Mgr.uiMgr.GetUIRoot().transform, loading.transform.parent);
            // The first screen's canvas sorts at 0; the Pop-layer screen below sorts at 10, so
            // screens on higher layers draw over it.
            Assert.Equal(0, loading.gameObject.GetComponent<Canvas>().sortingOrder);
            Assert.NotNull(loading.m_panel.LoadingSliderSld);
            Assert.Equal("LoadingSliderSld", loading.m_panel.LoadingSliderSld.name);
            // Closing a screen hands its layer back to what lay under it, here the main screen.
            Mgr.uiMgr.Close<LoadingPanel>();
            // Its layer goes back to the main screen under it.
            Assert.Same(Mgr.uiMgr.Get<MainPanel>(), Mgr.uiMgr.GetTopLayer());

            var under = Open<UILayerPanel>();
            var pop = Open<PopPanel>();
            Assert.Equal(10, pop.gameObject.GetComponent<Canvas>().sortingOrder);
            Assert.Same(pop, Mgr.uiMgr.GetTopLayer());

            // Close unregisters the screen at once, but Unity destroys its GameObject only at the
            // end of the frame, so one Step must run before the destroyed check, which relies on
            // Unity's overloaded == null.
            Mgr.uiMgr.Close<PopPanel>();
            Game.Step();
            Assert.Null(Mgr.uiMgr.Get<PopPanel>());
            Assert.True(pop.gameObject == null);
            // Focus goes back to the screen below, and its OnResumeFocus runs exactly once.
            Assert.Same(under, Mgr.uiMgr.GetTopLayer());
            Assert.Equal(1, under.resumed);
            // Stepping after the close lets this view be destroyed before the next test starts.
            Mgr.uiMgr.Close(under, true);
            Game.Step();
        }

        [Fact]
        public void TheMaskFollowsTheTopMaskedScreenAndHidesWhenNoneIsLeft()
        {
            var mask = ((UIManager)Mgr.uiMgr).mask;
            // The mask starts hidden because no masked screen is open yet.
            Assert.False(mask.activeSelf);
            var top = Open<TopLayerPanel>();
            var guide = Open<GuideLayerPanel>();
            var pop = Open<PopPanel>();
            Assert.True(mask.activeSelf);
            // Of the three masked screens, the mask lies under the Guide screen, not under the Pop
            // screen opened after it, so it follows layer order rather than opening order.
            Assert.Same(guide.transform, mask.transform.parent);

            // Each close moves the mask down to the next masked screen (Guide, then Pop, then Top)
            // and hides it once none is left.
            Mgr.uiMgr.Close(guide, true);
            Assert.Same(pop.transform, mask.transform.parent);
            Mgr.uiMgr.Close(pop);
            Assert.Same(top.transform, mask.transform.parent);
            Mgr.uiMgr.Close(top);
            Assert.False(mask.activeSelf);

            // The views are gone, the mask is kept for the next modal screen.
            Game.Step();
            pop = Open<PopPanel>();
            Assert.True(mask.activeSelf);
            Assert.Same(pop.transform, mask.transform.parent);

            // Pop-ups on one layer: the newest lies on top and keeps the mask when one under it closes.
            var second = Open<PopPanel>();
            var third = Open<PopPanel>();
            Assert.Same(third.transform, mask.transform.parent);
            // Closing a pop-up below the newest one leaves the mask on the newest; it only moves
            // down when the newest closes.
            Mgr.uiMgr.Close(second);
            Assert.Same(third.transform, mask.transform.parent);
            Mgr.uiMgr.Close(third);
            Assert.Same(pop.transform, mask.transform.parent);
            Mgr.uiMgr.Close(pop);
            Game.Step();
        }

        [Fact]
        public void AClickOnTheMaskClosesTheScreenUnderIt()
        {
            var pop = Open<PopPanel>();
            // The mask's child named Image carries the button that a tap on the dimmed backdrop
            // hits.
            var button = ((UIManager)Mgr.uiMgr).mask.transform.Find("Image").GetComponent<UnityEngine.UI.Button>();
            // The click unregisters the screen under the mask at once; its view is gone only after
            // the next frame.
            button.OnPointerClick(null);
            Assert.Null(Mgr.uiMgr.Get<PopPanel>());
            Game.Step();
            Assert.True(pop.gameObject == null);
        }
    }
}
