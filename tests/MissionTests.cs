/*
 * Runs the mission node and the mission list against the sheet's missions. Completed swaps the
 * player's current missions for a list whose given ids are collected and returns the old list,
 * which each test restores in its finally block. Node builds a bare MissionNodeCom with child
 * button, icon and progress bar, so it runs without a prefab. The node shows the first mission by
 * priority that is not yet done. The list is filled in priority order, scrolled to that same
 * mission, and moved by MissionPanelJump events while it is open.
 */
using System.Collections.Generic;
using PririTo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The sheet's missions by priority: 2 (target 5), 3 (target 20), 1 (target 10).
    /// </summary>
    [Collection("game")]
    public class MissionTests
    {
        static PlayerInfo Player => DataStatic.player.playerInfo;

        /// <summary>
        /// Takes an index into the sheet's mission rows, not a mission id.
        /// </summary>
        static MissionModel Mission(int index) => new MissionModel(Mgr.protoMgr.GetData().m_MissionData[index]);

        static List<MissionInfo> Completed(params int[] ids)
        {
            // Replaces the saved mission list with one entry per id, each marked IsGet, and
            // returns the previous list for the caller to restore.
            var saved = Player.currentMissions;
            Player.currentMissions = new List<MissionInfo>();
            foreach (int id in ids)
                Player.currentMissions.Add(new MissionInfo { MissionId = id, IsGet = true });
            return saved;
        }

        static MissionNodeCom Node()
        {
            var node = new GameObject("MissionNode").AddComponent<MissionNodeCom>();
            // Creates a named child of the node carrying a component of type T; the node's fields
            // are wired to these by hand.
            T Part<T>(string name) where T : Component
            {
                var go = new GameObject(name);
                go.transform.SetParent(node.transform);
                return go.AddComponent<T>();
            }
            node.MissionNodeBtn = Part<Button>("MissionNodeBtn");
            node.MissionIconImg = Part<Image>("MissionIconImg");
            node.MissionBar = Part<UGUIProgressBarCom>("MissionBar");
            node.MissionBar.fg = Part<Image>("fg");
            node.MissionBar.numberTxt = Part<Text>("numberTxt");
            // The bar's smooth value is set by hand, since no prefab supplies it.
            node.MissionBar.smooth = 1f;
            return node;
        }

        static MissionPanel OpenList()
        {
            var panel = Mgr.uiMgr.Add<MissionPanel>();
            Game.StepUntil(() => panel.mView != null);
            return panel;
        }

        static float Scroll(MissionPanel panel) => panel.m_panel.MissionList.GetComponent<ScrollRect>().verticalNormalizedPosition;

        [Fact]
        public void TheNodeShowsTheFirstOpenMissionByPriorityOpensTheListAtItAndHidesWhenAllAreDone()
        {
            var saved = Completed(2);
            var node = Node();
            try
            {
                Game.Step();
                // With mission 2 collected, the first open mission by priority is 3.
                Assert.Equal("MissionIcon_3", node.MissionIconImg.sprite.name);
                Assert.Equal("0", node.MissionBar.numberTxt.text);

                // Mission(2) has the bar target of 20: 5 of 20 fills 0.25. The text changes at
                // once, but the fill is checked only after three frames.
                Mission(2).UpdateCurrentValue(5);
                Assert.Equal("5", node.MissionBar.numberTxt.text);
                Game.Step(3);
                Assert.Equal(0.25f, node.MissionBar.fg.fillAmount, 3);

                node.MissionNodeBtn.onClick.Invoke();
                var panel = Mgr.uiMgr.Get<MissionPanel>();
                Game.StepUntil(() => panel.mView != null);
                // With three rows in priority order 2, 3, 1, the rows sit at normalized positions
                // 1, 0.5 and 0; mission 3 gives 0.5.
                Assert.Equal(0.5f, Scroll(panel));
                Mgr.uiMgr.Close(panel, true);

                // Marking mission 3 done moves the node to mission 1; marking mission 1 done
                // leaves nothing open, so the node hides.
                Mission(2).IsGet = true;
                Assert.Equal("MissionIcon_1", node.MissionIconImg.sprite.name);
                Mission(0).IsGet = true;
                Assert.False(node.gameObject.activeSelf);
            }
            finally
            {
                Object.Destroy(node.gameObject);
                Player.currentMissions = saved;
                Game.Step();
            }
        }

        [Fact]
        public void TheListReportsItsVisitFillsByPriorityScrollsToTheFirstOpenMissionAndJumpsUntilClosed()
        {
            var saved = Completed(2, 3);
            var logs = new List<string>();
            Application.LogCallback log = (text, stack, type) => logs.Add(text);
            Application.logMessageReceived += log;
            try
            {
                var panel = OpenList();
                // Opening and closing the list each log an analytics line.
                Assert.Contains("统计：LaunchEnterShop", logs);
                var list = panel.m_panel.MissionList;
                Assert.Equal(3, list.items.Count);
                Assert.IsType<MissionItem>(list.items[0]);
                // The list object has one child more than its three items.
                Assert.Equal(4, list.transform.childCount);
                // With 2 and 3 collected, the first open mission is 1, the last row, at 0.
                Assert.Equal(0f, Scroll(panel));

                AppEntry.Evt.FireEvent(Events.MissionPanelJump, 2);
                Assert.Equal(1f, Scroll(panel));
                AppEntry.Evt.FireEvent(Events.MissionPanelJump, 3);
                Assert.Equal(0.5f, Scroll(panel));

                panel.m_panel.CloseBtn.onClick.Invoke();
                Assert.Null(Mgr.uiMgr.Get<MissionPanel>());
                Assert.Contains("统计：LaunchLeaveShop", logs);
                // A jump fired after the list closed must be harmless.
                AppEntry.Evt.FireEvent(Events.MissionPanelJump, 1);

                // With every mission done the list opens at the top.
                Mission(0).IsGet = true;
                // Here 1 means the top row.
                panel = OpenList();
                Assert.Equal(1f, Scroll(panel));
                Mgr.uiMgr.Close(panel, true);
            }
            finally
            {
                Application.logMessageReceived -= log;
                Player.currentMissions = saved;
                Game.Step();
            }
        }

        [Fact]
        public void WithNoMissionCompletedTheNodeStaysStillAndTheListStaysEmpty()
        {
            var saved = Completed();
            var node = Node();
            try
            {
                Game.Step();
                // With no collected missions the node has no icon, its click opens nothing, and
                // progress updates change nothing.
                node.MissionNodeBtn.onClick.Invoke();
                Mission(0).UpdateCurrentValue(3);
                Assert.Null(node.MissionIconImg.sprite);
                Assert.Null(Mgr.uiMgr.Get<MissionPanel>());

                var panel = OpenList();
                Assert.Empty(panel.m_panel.MissionList.items);
                // A jump on an empty list must be harmless.
                AppEntry.Evt.FireEvent(Events.MissionPanelJump, 1);
                Mgr.uiMgr.Close(panel, true);
            }
            finally
            {
                Object.Destroy(node.gameObject);
                Player.currentMissions = saved;
                Game.Step();
            }
        }
    }
}
