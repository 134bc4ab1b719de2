/*
 * Checks how a new player's chapters are built from the loaded tables and kept across a restart,
 * and that the main panel's machine button opens the machine panel. Both tests run inside a
 * game.NewPlayer() scope and advance the engine with Game.Step and Game.StepUntil, so UI panels
 * have frames in which to appear.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class ChapterTests
    {
        /// <summary>
        /// The Game that the "game" collection passes to the constructor, shared by every class in
        /// that collection.
        /// </summary>
        readonly Game game;

        public ChapterTests(Game game)
        {
            this.game = game;
        }

        [Fact]
        public void ANewSaveHasAChapterForEachRowTheFirstOpenWithItsCoinsAndBuiltMachinesAndARestartKeepsIt()
        {
            using (game.NewPlayer())
            {
                var data = Mgr.protoMgr.GetData();
                // The chapters are compared against the rows sorted by Order, so the save must
                // list exactly one chapter per row, in that order.
                var rows = data.m_ChapterData.OrderBy(r => r.Order).ToList();
                var chapters = DataStatic.player.playerInfo.chapters;
                Assert.Equal(rows.Select(r => r.Id), chapters.Select(c => c.id));
                // This table has exactly two chapters, and only the first starts open.
                Assert.Equal(new[] { true, false }, chapters.Select(c => c.isUnlocked));
                var first = DataStatic.player.CurrentChapter();
                Assert.Same(chapters[0], first);
                Assert.Equal(rows[0].InitCoin, first.money);
                // Every machine row gets an entry in the chapter, in table order.
                Assert.Equal(data.m_MachineData.Select(m => m.Id), first.machines.Select(m => m.dataId));
                // Only the machines named in the first row's UnlockedMachineId start out open at
                // level 1.
                Assert.Equal(rows[0].UnlockedMachineId, first.machines.Where(m => m.isUnlocked && m.lv == 1).Select(m => m.dataId));
                Assert.DoesNotContain(chapters[1].machines, m => m.isUnlocked);
                // The chapter's machine info must be the same object held in DataStatic.machines,
                // not a copy.
                Assert.Contains(DataStatic.machines, m => m.info == first.machines[0]);
                // Forklifts go to the list of their step; a field is open in the chapters it names.
                Assert.Equal(new[] { 1 }, first.step1Forklifts.Select(f => f.id));
                Assert.Equal(new[] { 4 }, first.step6Forklifts.Select(f => f.id));
                Assert.Equal(new[] { true, false, false, true }, chapters[1].potatoFields.Select(f => f.isUnlocked));

                // Money is stored as a string. It is saved and restored as "7" instead of being
                // rebuilt from the row's InitCoin.
                first.money = "7";
                DataStatic.player.Save();
                game.Restart();
                Assert.Equal("7", DataStatic.player.CurrentChapter().money);
            }
        }

        /// <summary>The first order and offline gold on a new save: OrderTests and OfflineTests.</summary>
        [Fact]
        public void OnANewSaveTheMachineButtonOpensTheMachinePanelOnTheBuiltMachine()
        {
            using (game.NewPlayer())
            {
                // The panel's view is created over later frames, so the test waits for m_panel
                // before it clicks.
                Game.StepUntil(() => Mgr.uiMgr.Get<MainPanel>()?.m_panel != null);
                Mgr.uiMgr.Get<MainPanel>().m_panel.MachineBtn.onClick.Invoke();
                Game.StepUntil(() => Mgr.uiMgr.Get<MachinePanel>()?.m_panel != null);
                Assert.Equal("Wash", Mgr.uiMgr.Get<MachinePanel>().m_panel.Item1.GetComponent<MachineItemCom>().TitleTxt.text);
                // force closes the panel straight away, so the next test starts without it.
                Mgr.uiMgr.Close<MachinePanel>(force: true);
            }
        }
    }
}
