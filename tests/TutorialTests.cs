/*
 * Tests the tutorial and guide panels inside the shared game: panels are opened through Mgr.uiMgr,
 * frames are stepped until their views load, and taps are simulated by calling every
 * IPointerClickHandler on a widget. Several tests change saved tutorial state or Time.timeScale
 * and put it back in finally blocks, because one game instance carries state across the whole
 * collection. Open builds a panel from ShowInfoTutorial steps and waits for its view; Close
 * removes it and lets one frame pass so the destroyed objects are gone before anything else opens.
 */
using System.Collections.Generic;
using DG.Tweening;
using PririTo;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class TutorialTests
    {
        readonly Game game;

        public TutorialTests(Game game)
        {
            this.game = game;
        }

        static void Tap(Component widget)
        {
            // The event argument is null, so a click handler reached this way must not read its
            // event data.
            foreach (var handler in widget.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(null);
        }

        static TutorialPanel Open(params string[] texts)
        {
            var panel = Mgr.uiMgr.Add<TutorialPanel>();
            var steps = new List<BaseTutorial>();
            // Each text serves as both the step's name and its text.
            foreach (var txt in texts) steps.Add(new ShowInfoTutorial { panel = panel, name = txt, txt = txt });
            panel.ShowTutorial(steps, null);
            // m_panel is filled only once the view has loaded, one or more frames after
            // ShowTutorial, and callers use it right away.
            Game.StepUntil(() => panel.m_panel != null);
            return panel;
        }

        static void Close(TutorialPanel panel)
        {
            Mgr.uiMgr.Close(panel);
            // One frame lets the closed panel's objects be destroyed.
            Game.Step();
        }

        [Fact]
        public void ANewPlayersGameStartsWithTheIntroWhichATapFinishesForGood()
        {
            // Clearing the finished flag and saving it before the restart makes the restarted game
            // treat the player as new, so it opens the intro panel on its own.
            var tutorial = DataStatic.tutorial.tutorialInfo;
            tutorial.hasFinishNewTutorial = false;
            DataStatic.tutorial.Save();
            game.Restart();
            var panel = Mgr.uiMgr.Get<TutorialPanel>();
            // Waiting for the typing animation to finish means InfoTxt.text holds the whole step
            // text.
            Game.StepUntil(() => panel.m_panel != null && panel.m_panel.InfoTxt.isFinishTxtAnim);
            var view = panel.m_panel;
            Assert.Equal("some text", view.InfoTxt.text);
            Assert.True(view.TalkContainer.transform.GetChild(4).gameObject.activeSelf);
            Assert.True(view.BGImg.gameObject.activeSelf);
            Assert.True(view.HandGo.activeSelf);
            Assert.True(view.TapToContinueBtn.gameObject.activeSelf);

            // With a single step, the tap closes the panel within the same call and marks the
            // intro finished at that point.
            Tap(view.TapToContinueBtn);
            Assert.Null(Mgr.uiMgr.Get<TutorialPanel>());
            Assert.True(DataStatic.tutorial.tutorialInfo.hasFinishNewTutorial);
            Game.Step();
        }

        [Fact]
        public void TheContinueTapMovesToTheNextStepAndPastTheLastThePanelFinishesAndCloses()
        {
            int finished = 0, closed = 0;
            var panel = Mgr.uiMgr.Add<TutorialPanel>();
            // Counting closes and finishes shows that each callback runs exactly once.
            panel.onClose = () => closed++;
            panel.ShowTutorial(new List<BaseTutorial>
            {
                new ShowInfoTutorial { panel = panel, txt = "first" },
                new ShowInfoTutorial { panel = panel, txt = "second" },
            }, () => finished++);
            Game.StepUntil(() => panel.m_panel != null && panel.m_panel.InfoTxt.isFinishTxtAnim);
            var view = panel.m_panel;
            Assert.Equal("first", view.InfoTxt.text);

            // A tap before the last step keeps the continue button shown and starts typing the
            // next text.
            Tap(view.TapToContinueBtn);
            Assert.True(view.TapToContinueBtn.gameObject.activeSelf);
            Game.StepUntil(() => view.InfoTxt.isFinishTxtAnim);
            Assert.Equal("second", view.InfoTxt.text);

            try
            {
                // After Pause, the closing tap must leave Time.timeScale at 1; the finally block
                // resets it anyway if an assertion fails first.
                panel.Pause();
                Tap(view.TapToContinueBtn);
                Assert.Equal(1, finished);
                Assert.Equal(1, closed);
                Assert.Equal(1f, Time.timeScale);
                Assert.False(view.TapToContinueBtn.gameObject.activeSelf);
                Assert.Null(Mgr.uiMgr.Get<TutorialPanel>());
            }
            finally
            {
                Time.timeScale = 1f;
            }
            Game.Step();
        }

        [Fact]
        public void TheMaskHoleTakesThePointAndTheShownHandGoesThereAndPlays()
        {
            var panel = Open("Wellcome");
            var view = panel.m_panel;
            // The hole and the hand both take the x and y of the point with z set to -10; the true
            // flag shows the hand and plays its second DOTween animation, not its first.
            panel.SetMaskHoleTo(new Vector3(300f, 200f, 5f), true);
            Assert.Equal(new Vector4(300f, 200f, -10f, 0f), view.MaskMaterial.GetVector("_HolePos"));
            Assert.Equal(new Vector3(300f, 200f, -10f), view.HandGo.transform.position);
            Assert.True(view.HandGo.activeSelf);
            Assert.True(view.HandGo.GetComponents<DOTweenAnimation>()[1].tween.IsPlaying());
            Assert.False(view.HandGo.GetComponents<DOTweenAnimation>()[0].tween.IsPlaying());

            // Without the flag the hole still moves but the hand is hidden.
            panel.SetMaskHoleTo(new Vector3(10f, 20f, 0f));
            Assert.Equal(new Vector4(10f, 20f, -10f, 0f), view.MaskMaterial.GetVector("_HolePos"));
            Assert.False(view.HandGo.activeSelf);
            Close(panel);

            // A "ClickBtn" step mirrors the hand, whatever its size was.
            panel = Open("ClickBtn");
            // Starting from a scale of (2,1,1), the expected (-1,1,1) shows that MoveHoleTo sets
            // the scale outright; a flip of the current x would give -2.
            panel.m_panel.HandGo.transform.localScale = new Vector3(2f, 1f, 1f);
            panel.MoveHoleTo(new Vector3(40f, 50f, 0f));
            Assert.Equal(new Vector3(-1f, 1f, 1f), panel.m_panel.HandGo.transform.localScale);
            Assert.Equal(new Vector3(40f, 50f, -10f), panel.m_panel.HandGo.transform.position);
            Close(panel);
            Game.Step(30);
        }

        [Fact]
        public void TheTextShowsACharacterAStepAndARichTextTagInOneAndFinishingShowsItAll()
        {
            // OutPutText reveals its text over several frames, so each distinct value is recorded
            // to show how the text advances.
            var txt = new GameObject("OutPutText").AddComponent<OutPutText>();
            try
            {
                txt.text = "a<color=red>b</color>";
                var shown = new List<string> { txt.text };
                Game.StepUntil(() =>
                {
                    if (shown[shown.Count - 1] != txt.text) shown.Add(txt.text);
                    return txt.isFinishTxtAnim;
                });
                // Each frame adds either one visible character or one whole rich-text tag, so no
                // frame shows half a tag.
                Assert.Equal(new[] { "", "a", "a<color=red>", "a<color=red>b", "a<color=red>b</color>" }, shown);

                txt.text = "<b>b</b> text";
                // The first value longer than four characters is "<b>b</b>" (8 characters); "<b>"
                // (3) and "<b>b" (4) came before it.
                Game.StepUntil(() => txt.text.Length > 4);
                Assert.Equal("<b>b</b>", txt.text);
                Assert.False(txt.isFinishTxtAnim);
                // FinishTxt sets the finished flag at once, but the full text appears only within
                // the next few frames.
                txt.FinishTxt();
                Assert.True(txt.isFinishTxtAnim);
                Game.Step(3);
                Assert.Equal("<b>b</b> text", txt.text);
            }
            finally
            {
                Object.Destroy(txt.gameObject);
            }
        }

        [Fact]
        public void TheGuideShowsItsTextsAndClickAreaAndADragStepDrawsAHandTrail()
        {
            // With IsNew set, the title is shown and the click area is sized to NewSize.
            var model = new GuideModel { TabId = 1, Title = "Title", Content = "Content", IsNew = true, NewSize = new Vector2(80f, 60f) };
            GuidePanel.AddGuide(model);
            var panel = Mgr.uiMgr.Get<GuidePanel>();
            Game.StepUntil(() => panel.m_panel != null);
            var view = panel.m_panel;
            Assert.True(view.TitleTxt.gameObject.activeSelf);
            Assert.Equal("Title", view.TitleTxt.text);
            Assert.Equal("Content", view.ContentTxt.text);
            Assert.Equal(new Vector2(80f, 60f), view.ClickAreaRect.sizeDelta);
            Assert.True(view.ClickArea.gameObject.activeSelf);

            var target = new GameObject("Center").AddComponent<CenterMachineCom>();
            target.transform.position = new Vector3(1f, 0f, 2f);
            // A second AddGuide reuses the open panel; as a drag step it hides the texts and the
            // click area and puts hand 1 at the drag start.
            GuidePanel.AddGuide(new GuideModel
            {
                TabId = 1, Click = ClickType.TOUCH_DRAG, Target = target,
                IsSetDragParam = true, DragStartPos = target.transform.position, DragEndPos = new Vector3(5f, 0f, 2f)
            });
            var hand = TransformManager.Instance.GetHand(1).transform;
            try
            {
                Assert.Same(panel, Mgr.uiMgr.Get<GuidePanel>());
                Assert.False(view.TitleTxt.gameObject.activeSelf);
                Assert.False(view.ContentTxt.gameObject.activeSelf);
                Assert.False(view.ClickArea.gameObject.activeSelf);
                Assert.Equal(new Vector3(1f, 0f, 2f), hand.position);
                // Five frames move the hand from x 1 toward the drag end at x 5, by at least 0.5.
                Game.Step(5);
                Assert.InRange(hand.position.x, 1.5f, 5f);
            }
            finally
            {
                // The hand, target and panel are removed even when an assertion fails, because the
                // shared game would otherwise carry them into later tests.
                Object.Destroy(hand.gameObject);
                Object.Destroy(target.gameObject);
                Mgr.uiMgr.Close<GuidePanel>();
                Game.Step();
            }
        }

        [Fact]
        public void AGuideTapClosesItAndANewPlayersSecondTapClosesItTwoSecondsLater()
        {
            // For a player who has finished the intro, one tap in the click area closes the guide
            // at once; its GameObject is destroyed a frame later, which Unity's == null detects.
            GuidePanel.AddGuide(new GuideModel { TabId = 2, Click = ClickType.TOUCH_IN_AREA });
            var panel = Mgr.uiMgr.Get<GuidePanel>();
            Game.StepUntil(() => panel.m_panel != null);
            Tap(panel.m_panel.ClickArea);
            Assert.Null(Mgr.uiMgr.Get<GuidePanel>());
            Game.Step();
            Assert.True(panel.gameObject == null);

            var tutorial = DataStatic.tutorial.tutorialInfo;
            // With the new-player flag cleared, the first tap on the accept button does not close
            // the guide; after the second tap it is still open 15 frames (1.5 s at 0.1 s a frame)
            // later and closes within 10 more, about two seconds on.
            tutorial.hasFinishNewTutorial = false;
            try
            {
                GuidePanel.AddGuide(new GuideModel { TabId = 2, Click = ClickType.TOUCH_IN_AREA });
                panel = Mgr.uiMgr.Get<GuidePanel>();
                Game.StepUntil(() => panel.m_panel != null);
                Tap(panel.m_panel.AcceptBtn);
                Game.Step(25);
                Assert.Same(panel, Mgr.uiMgr.Get<GuidePanel>());
                Tap(panel.m_panel.AcceptBtn);
                Game.Step(15);
                Assert.Same(panel, Mgr.uiMgr.Get<GuidePanel>());
                Game.StepUntil(() => Mgr.uiMgr.Get<GuidePanel>() == null, 10);
            }
            finally
            {
                // The flag is set back so later tests see a player who has finished the intro.
                tutorial.hasFinishNewTutorial = true;
                Mgr.uiMgr.Close<GuidePanel>();
                Game.Step();
            }
        }
    }
}
