/*
 * Tests the machine panel and the build popup against a chapter that the test installs in the
 * saved player data. The Chapter helper swaps in one unlocked chapter with the given machines and
 * an empty manager list, registers the machines' models, and records MachineShareManager firings.
 * On disposal it closes both panels and restores the player's chapters and managers. Open requests
 * the panel and steps frames until its view exists, and Card picks one of the view's two cards.
 * Taps are made by calling OnPointerClick directly, then texts, colours and interactable flags are
 * read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PririTo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class MachineScreenTests
    {
        /// <summary>A saved current chapter with these machines, the player's managers and money.</summary>
        sealed class Chapter : IDisposable
        {
            public readonly ChapterInfo info;
            /// <summary>
            /// The player's own lists, kept so that Dispose can put them back.
            /// </summary>
            readonly List<ChapterInfo> savedChapters;
            readonly List<ManagerInfo> savedManagers;
            public readonly List<object[]> told = new List<object[]>();

            public Chapter(int id, string money, params MachineInfo[] machines)
            {
                var player = DataStatic.player.playerInfo;
                savedChapters = player.chapters;
                savedManagers = player.managers;
                info = new ChapterInfo { id = id, isUnlocked = true, money = money, machines = machines.ToList() };
                player.chapters = new List<ChapterInfo> { info };
                player.managers = new List<ManagerInfo>();
                // The models go into the global machine list, so Dispose must remove them again by
                // their info.
                DataStatic.machines.AddRange(machines.Select(m => new MachineModel(m)));
                AppEntry.Evt.AddListener(Events.MachineShareManager, Tell);
            }

            void Tell(object[] args) => told.Add(args);

            /// <summary>
            /// Matches by reference to the chapter's machine info, so two machines with the same
            /// dataId still resolve to different models.
            /// </summary>
            public MachineModel this[int index] => DataStatic.machines.Find(m => m.info == info.machines[index]);

            public void Dispose()
            {
                AppEntry.Evt.RemoveListener(Events.MachineShareManager, Tell);
                // force closes any panel a test left open, so the next test opens a fresh one.
                Mgr.uiMgr.Close<MachinePanel>(force: true);
                Mgr.uiMgr.Close<MachineBuildPanel>(force: true);
                DataStatic.machines.RemoveAll(m => info.machines.Contains(m.info));
                DataStatic.player.playerInfo.chapters = savedChapters;
                DataStatic.player.playerInfo.managers = savedManagers;
                // Saving after the restore writes the player's own lists back, not the test
                // chapter.
                DataStatic.player.Save();
            }
        }

        /// <summary>
        /// built sets isUnlocked, so an unbuilt machine is one that is not unlocked.
        /// </summary>
        static MachineInfo Machine(int dataId, eMachineType type, int lv, bool built = true) =>
            new MachineInfo { dataId = dataId, machineType = type, lv = lv, isUnlocked = built };

        static MachinePanel Open(MachineModel model)
        {
            MachinePanel.AddMachinePanel(model);
            // m_panel is not there right after the request, so frames are stepped until it is.
            Game.StepUntil(() => Mgr.uiMgr.Get<MachinePanel>()?.m_panel != null, 30);
            return Mgr.uiMgr.Get<MachinePanel>();
        }

        static MachineItemCom Card(MachinePanel panel, int n) =>
            (n == 1 ? panel.m_panel.Item1 : panel.m_panel.Item2).GetComponent<MachineItemCom>();

        /// <summary>
        /// True when an AudioSource on the [Audio] object is playing a clip with the given name.
        /// </summary>
        static bool Playing(string sound) =>
            GameObject.Find("[Audio]").GetComponents<AudioSource>().Any(s => s.clip != null && s.clip.name == sound && s.isPlaying);

        [Fact]
        public void ThePanelOpensOnceFillsBothCardsPagesToItsNeighboursAndClosesWithTheCameraBack()
        {
            var camera = new GameObject("Camera").AddComponent<CameraCom>();
            using (var chapter = new Chapter(1, "0", Machine(1, eMachineType.Wash, 2), Machine(2, eMachineType.Cut, 1),
                       Machine(3, eMachineType.Fry, 0, false)))
            {
                // Three requests still leave a single panel component, showing the Cut.
                MachinePanel.AddMachinePanel(chapter[1]);
                MachinePanel.AddMachinePanel(chapter[0]);
                var panel = Open(chapter[1]);
                Assert.Single(UnityEngine.Object.FindObjectsOfType<MachinePanelCom>());
                Assert.Equal(new Vector2(543, 0), panel.m_panel.Right.anchoredPosition);
                Assert.Equal(new Vector2(543, 0), panel.m_panel.Left.sizeDelta);
                foreach (var card in new[] { Card(panel, 1), Card(panel, 2) })
                {
                    Assert.Equal("Cut", card.TitleTxt.text);
                    Assert.Equal("100", card.CostTxt.text);
                }
                // The cut is the last built machine: only the left neighbour, the wash, is there.
                Assert.True(panel.m_panel.LeftBtn.gameObject.activeSelf);
                Assert.False(panel.m_panel.RightBtn.gameObject.activeSelf);

                // Paging left shows the wash at level 2, whose next upgrade costs 110. The left
                // button hides because no built machine comes before the wash.
                panel.m_panel.LeftBtn.OnPointerClick(null);
                Assert.Equal("Wash", Card(panel, 1).TitleTxt.text);
                Assert.Equal("110", Card(panel, 2).CostTxt.text);
                Assert.False(panel.m_panel.LeftBtn.gameObject.activeSelf);
                Assert.True(panel.m_panel.RightBtn.gameObject.activeSelf);
                panel.m_panel.RightBtn.OnPointerClick(null);
                Assert.Equal("Cut", Card(panel, 1).TitleTxt.text);

                // The camera is moved away before closing, to show that closing returns it to
                // where it was.
                Vector3 home = camera.transform.position;
                camera.transform.position = new Vector3(5, 5, 5);
                panel.m_panel.CloseBtn.OnPointerClick(null);
                Assert.Equal(home, camera.transform.position);
                // The panel goes away some frames after the close, so the loop waits before
                // checking that it is inactive.
                Game.StepUntil(() => Mgr.uiMgr.Get<MachinePanel>() == null, 10);
                Assert.False(panel.activeState);
            }
            UnityEngine.Object.Destroy(camera.gameObject);
        }

        [Fact]
        public void TheUpgradeCardPaysTheNextLevelAndSaysWhyItCannot()
        {
            // 150 in hand against a level 1 upgrade cost of 100.
            using (var chapter = new Chapter(1, "150", Machine(2, eMachineType.Cut, 1), Machine(11, eMachineType.Form, 1)))
            {
                var cut = chapter[0];
                var panel = Open(cut);
                var card = Card(panel, 1);
                Assert.True(card.Btn.interactable);
                Assert.NotEqual(Color.red, card.CostTxt.color);
                // The card punches and tells of it on a tap only.
                Game.Step(3);
                Assert.DoesNotContain(chapter.told, a => a.Length == 1);
                // Tapping the card's own click handlers, not its button, produces the one-argument
                // AnimFinish firing.
                foreach (var tap in card.GetComponents<UnityEngine.EventSystems.IPointerClickHandler>()) tap.OnPointerClick(null);
                Game.Step(3);
                Assert.Contains(chapter.told, a => a.Length == 1 && (MachinesCom.UpdateUIType)a[0] == MachinesCom.UpdateUIType.AnimFinish);

                // Paying leaves 150 − 100 = 50 and raises the cut to level 2, with the Upgrade
                // sound and a two-argument AnimFinish.
                card.Btn.OnPointerClick(null);
                Assert.Equal(2, cut.Level);
                Assert.Equal(50, (int)chapter.info.GetMoney());
                Assert.True(Playing("Upgrade"));
                Assert.Contains(chapter.told, a => a.Length == 2 && (MachinesCom.UpdateUIType)a[0] == MachinesCom.UpdateUIType.AnimFinish);

                // Level 2 costs 110, more than the 50 left.
                Assert.Equal("110", card.CostTxt.text);
                Assert.Equal(Color.red, card.CostTxt.color);
                Assert.False(card.Btn.interactable);
                card.Btn.OnPointerClick(null);
                Assert.Equal(2, cut.Level);

                // At level 100 the card shows the full-level title, MaxLvTxt reads 100, and the
                // button stays disabled even with money to spare.
                chapter.info.SetMoney(1000000);
                cut.info.lv = 100;
                panel.InitView(cut);
                Assert.Equal(Mgr.localizationMgr.GetStr("Skill_FullLevel"), card.BtnTitleTxt.text);
                Assert.Equal("100", card.MaxLvTxt.text);
                Assert.False(card.Btn.interactable);

                // The form machine's upgrades need the player at chapter 2.
                panel.InitView(chapter[1]);
                // The appended 2 is the chapter the player must reach; this test's chapter has id
                // 1.
                Assert.Equal(Mgr.localizationMgr.GetStr("UI_BtnTitle_NeedLevel") + 2, card.BtnTitleTxt.text);
                Assert.True(card.ErrorText.gameObject.activeSelf);
                Assert.False(card.Btn.interactable);
            }
        }

        [Fact]
        public void OnceSpeedEvolvingIsAnnouncedTheCardWaitsForTheManagerLevel()
        {
            // Chapter 2 already meets the form's requirement, so the card starts enabled.
            using (var chapter = new Chapter(2, "1000", Machine(11, eMachineType.Form, 1)))
            {
                var panel = Open(chapter[0]);
                var card = Card(panel, 1);
                Assert.True(card.Btn.interactable);
                // After OnCanSpeedEvolve the card asks for manager level 2 and stays disabled
                // until manager 8 is hired at level 2.
                AppEntry.Evt.FireEvent(Events.OnCanSpeedEvolve);
                panel.InitView(chapter[0]);
                Assert.Equal(Mgr.localizationMgr.GetStr("UI_CostTitle_NeedCalculate") + 2, card.BtnTitleTxt.text);
                Assert.False(card.Btn.interactable);

                DataStatic.player.playerInfo.managers.Add(new ManagerInfo { id = 8, lv = 2, isUnlocked = true });
                panel.InitView(chapter[0]);
                Assert.True(card.Btn.interactable);
                // The hired manager's bonus works on the form: the card is highlighted.
                Assert.Equal(Color.black, card.InfoTxt.color);
            }
        }

        [Fact]
        public void TheBuildCardShowsThePriceAndBuildsWhenPaid()
        {
            using (var chapter = new Chapter(1, "1000", Machine(3, eMachineType.Fry, 0, false), Machine(1, eMachineType.Miner, 1),
                       Machine(1, eMachineType.Wash, 1)))
            {
                var fry = chapter[0];
                var panel = Open(fry);
                var view = Card(panel, 1);
                // The fryer costs 2000 against the 1000 in hand, so the price is red and a tap
                // builds nothing.
                Assert.Equal("2000", view.CostTxt.text);
                Assert.Equal(Color.red, view.CostTxt.color);
                view.Btn.OnPointerClick(null);
                Assert.False(fry.IsBuilt);

                int unlocked = 0;
                Action<object[]> onUnlocked = a => unlocked = (int)a[0];
                AppEntry.Evt.AddListener(Events.OnMachineUnlocked, onUnlocked);
                // With 5000 the tap builds the fryer at level 1, leaves 5000 − 2000 = 3000, and
                // announces the unlock with its dataId 3.
                chapter.info.SetMoney(5000);
                view.Btn.OnPointerClick(null);
                AppEntry.Evt.RemoveListener(Events.OnMachineUnlocked, onUnlocked);
                Assert.True(fry.IsBuilt);
                Assert.Equal(1, fry.Level);
                Assert.Equal(3000, (int)chapter.info.GetMoney());
                Assert.Equal(3, unlocked);
                Assert.Contains(chapter.told, a => a.Length == 2 && (MachinesCom.UpdateUIType)a[0] == MachinesCom.UpdateUIType.BuildMachine);
                // Built, the card upgrades it.
                Assert.Equal(Mgr.localizationMgr.GetStr("UI_BtnTitle_Level"), view.BtnTitleTxt.text);

                // A fresh MachineItem bound to the first card's view shows the Build layout for
                // the Miner: the slider is on and the info layout is off.
                var card = new MachineItem();
                card.Init(panel.m_panel.Item1);
                card.UpdateInfo(OperationType.Build, chapter[1], null);
                Assert.True(view.SliderImg.gameObject.activeSelf);
                Assert.False(view.InfosLygp.gameObject.activeSelf);
                card.Dispose();
            }
            // The guide flag key is deleted so that the next test starts without it.
            PlayerPrefs.DeleteKey("GuideMachineFirstAuto");
        }

        [Fact]
        public void AnUnbuiltMachinesGuidePointsTheFingerAtTheCardButtonOnce()
        {
            // With the flag deleted first, this open counts as the first visit to an unbuilt
            // machine.
            PlayerPrefs.DeleteKey("GuideMachineFirstAuto");
            using (var chapter = new Chapter(1, "0", Machine(3, eMachineType.Fry, 0, false)))
            {
                var panel = Open(chapter[0]);
                // On that first open, the guide's finger is wired to the card button's own onClick
                // event.
                Assert.Same(Card(panel, 1).Btn.onClick, panel.m_panel.MachineInspectGuideRoot.FingerClickEvent);
                Assert.False(GuideInfo.Inst.CheckHasGuide(GuideDetailName.MachineFirstAuto));
                Mgr.uiMgr.Close<MachinePanel>(force: true);

                // The reopened panel leaves the finger unwired, so the guide appears only once.
                panel = Open(chapter[0]);
                Assert.Null(panel.m_panel.MachineInspectGuideRoot.FingerClickEvent);
            }
            PlayerPrefs.DeleteKey("GuideMachineFirstAuto");
        }

        [Fact]
        public void TheBuildPopupBuildsAfterTheLastFormMachineWhileItCanAndTheManagerLevelIsReached()
        {
            using (var chapter = new Chapter(1, "10000", Machine(11, eMachineType.Form, 3)))
            {
                // Manager 8 at level 2 meets the popup's manager requirement.
                var manager = new ManagerInfo { id = 8, lv = 2, isUnlocked = true };
                DataStatic.player.playerInfo.managers.Add(manager);
                // Opened with no argument, the popup offers a new Form at Lv.3, the level of the
                // existing form.
                MachineBuildPanel.AddMachineBuildPanel(null);
                Game.StepUntil(() => Mgr.uiMgr.Get<MachineBuildPanel>()?.m_panel != null, 30);
                var view = Mgr.uiMgr.Get<MachineBuildPanel>().m_panel;
                Assert.Equal("New Form", view.TitleTxt.text);
                Assert.Equal("Lv.3", view.CostTxt.text);
                Assert.True(view.BuildBtn.gameObject.activeSelf);

                // Two taps build two more forms at level 3 and use all 10000, so each costs 5000.
                // Afterwards the button hides.
                view.BuildBtn.OnPointerClick(null);
                view.BuildBtn.OnPointerClick(null);
                var forms = MachineController.Inst().GetMachines(eMachineType.Form);
                Assert.Equal(3, forms.Count);
                Assert.All(forms, m => Assert.True(m.IsBuilt && m.Level == 3));
                Assert.Equal(0, (int)chapter.info.GetMoney());
                Assert.Contains(chapter.told, a => a.Length == 1 && (MachinesCom.UpdateUIType)a[0] == MachinesCom.UpdateUIType.BuildMachine);
                Assert.False(view.BuildBtn.gameObject.activeSelf);

                // The manager's level must be NeedManagerLv[1] at least.
                chapter.info.SetMoney(10000);
                foreach (var (lv, shown) in new[] { (3, true), (1, false), (2, true) })
                {
                    manager.lv = lv;
                    AppEntry.Evt.FireEvent(Events.RefreshMachineBuild);
                    Assert.Equal(shown, view.BuildBtn.gameObject.activeSelf);
                }

                view.CloseBtn.OnPointerClick(null);
                Game.StepUntil(() => Mgr.uiMgr.Get<MachineBuildPanel>() == null, 10);
            }
        }
    }
}
