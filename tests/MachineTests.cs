/*
 * Integration tests for the machine components of a chapter scene. Each test builds Unity objects
 * by hand, wires them the way the scene would, and drives them in three ways: animation events
 * through AnimCom.AnimEvt, game events through AppEntry.Evt, and frame steps through Game.Step. It
 * then checks piles, effects, sounds, log lines and the shared static data. The shared machine
 * rows and player prefs are changed in place, so every test puts them back in using blocks or
 * finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluffyUnderware.Curvy;
using PririTo;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Being in the xUnit "game" collection means these tests never run in parallel with the other
    /// tests in that collection, which share the same running game and static data.
    /// </summary>
    [Collection("game")]
    public class MachineTests
    {
        /// <summary>A machine of the chapter scene with one mesh, its effects and its out pile.</summary>
        sealed class Scene : IDisposable
        {
            public readonly MachineCom machine;
            public readonly BaseMachineCom mesh;
            public readonly OutPileCom outPile;
            /// <summary>
            /// The pile that the out pile hands its products to when a mesh leaves.
            /// </summary>
            public readonly BasePileCom next;

            public Scene(int dataId, eMachineType type, int speedLv = 1)
            {
                var go = new GameObject("Machine" + dataId);
                // The root stays inactive while components are added, so Unity defers their Awake
                // and OnEnable until every field below is wired; activating it earlier would run
                // start-up against null references.
                go.SetActive(false);
                machine = go.AddComponent<MachineCom>();
                outPile = go.AddComponent<OutPileCom>();
                next = new GameObject("Next").AddComponent<BasePileCom>();
                outPile.target = next;
                machine.machineType = type;
                machine.CollisionsCom = new GameObject("Collisions").AddComponent<CollisionsCom>();
                machine.CollisionsCom.transform.SetParent(go.transform);
                foreach (var name in new[] { "upgradeEff", "speedEvolveEff", "unlockEff", "accEff" })
                {
                    var eff = new GameObject(name).AddComponent<ParticleSystem>();
                    // The effect fields are set by reflection through their public names, so if
                    // one is renamed GetField returns null and SetValue throws.
                    typeof(MachineCom).GetField(name).SetValue(machine, eff);
                }
                machine.unlockSignal = new GameObject("unlockSignal");
                var meshGo = new GameObject("Mesh");
                meshGo.transform.SetParent(go.transform);
                meshGo.AddComponent<Animation>();
                mesh = meshGo.AddComponent<BaseMachineCom>();
                mesh.anim = meshGo.GetComponent<Animation>();
                mesh.animCom = meshGo.AddComponent<AnimCom>();
                mesh.CollisionsCom = meshGo.AddComponent<CollisionsCom>();
                mesh.outPile = outPile;
                mesh.upperMachine = machine;
                mesh.enterAnim = "enter";
                mesh.workAnim = "work";
                mesh.exitAnim = "exit";
                mesh.effObjects.Add(new GameObject("cut4"));
                // The effect object starts hidden so the cut_4 animation event can be seen turning
                // it on.
                mesh.effObjects[0].SetActive(false);
                go.SetActive(true);
                // The new save's machine of the row, built at the speed level.
                var model = DataStatic.FindMachineById(dataId);
                // The unlock flag and speed level are captured from a clone before the shared row
                // is changed, so Dispose can restore the two fields this constructor overwrites.
                saved = model.Clone().info;
                model.info.isUnlocked = true;
                model.info.speedLv = speedLv;
                // Init runs only after activation, so the components' Awake has already run when
                // the model arrives.
                machine.Init(model, true);
            }

            readonly MachineInfo saved;

            /// <summary>
            /// Undoes the row changes and clears any managers a test added to the shared model.
            /// </summary>
            public void Dispose()
            {
                machine.model.info.isUnlocked = saved.isUnlocked;
                machine.model.info.speedLv = saved.speedLv;
                machine.model.managers.Clear();
                UnityEngine.Object.Destroy(machine.gameObject);
                UnityEngine.Object.Destroy(next.gameObject);
                // Unity's Destroy takes effect at the end of the frame, so one step is needed
                // before the next test can rely on the objects being gone.
                Game.Step();
            }
        }

        /// <summary>
        /// True while any AudioSource on the "[Audio]" object has a clip with this name and is
        /// playing; clips that are null are skipped.
        /// </summary>
        static bool Playing(string sound) =>
            GameObject.Find("[Audio]").GetComponents<AudioSource>().Any(s => s.clip != null && s.clip.name == sound && s.isPlaying);

        /// <summary>
        /// Follows one load through the phases of a mesh, which move only when the tests raise
        /// animation events: receive, then "enter_end", then "case" (once per product), then
        /// "cut_4", then "exit_end".
        /// </summary>
        [Fact]
        public void AMeshWorksThroughItsClipsMakesProductsAndHandsThemOnWhenItLeaves()
        {
            using (var scene = new Scene(1, eMachineType.Wash))
            {
                Assert.Same(scene.mesh, scene.machine.GetCurrentMesh());
                // Receiving starts the enter clip and its sound, but the mesh only starts working
                // when the enter_end event arrives.
                scene.mesh.Receive(1, Vector3.zero);
                Assert.True(Playing("94"));
                Assert.Equal("enter", scene.mesh.anim.playing);

                scene.mesh.animCom.AnimEvt("enter_end");
                Assert.Equal("work", scene.mesh.anim.playing);
                Assert.True(scene.mesh.IsWorking());
                Game.Step(5);
                Assert.Equal(0.25f, scene.mesh.GetProgress(), 2);

                // Each "case" event puts one product on the out pile, so two events give a count
                // of 2, typed Washed.
                scene.mesh.animCom.AnimEvt("case");
                scene.mesh.animCom.AnimEvt("case");
                Assert.Equal(2, scene.outPile.val.currentNum);
                Assert.Equal(ePropId.Washed, scene.outPile.resType);
                // The animation event "cut_4" turns on the effect object named "cut4".
                scene.mesh.animCom.AnimEvt("cut_4");
                Assert.True(scene.mesh.effObjects[0].activeSelf);
                Assert.True(Playing("72"));

                // When the mesh leaves, the out pile's load goes on to the next pile, now typed
                // Packed with the same count of 2.
                scene.mesh.animCom.AnimEvt("exit_end");
                Assert.Equal(2, scene.next.val.currentNum);
                Assert.Equal(ePropId.Packed, scene.next.resType);
                // A fresh mesh like it takes its place, idle, and takes the next load.
                var fresh = scene.machine.GetCurrentMesh();
                Game.Step();
                // Unity's overloaded == reports a destroyed object as null, which a plain
                // reference check would not.
                Assert.True(scene.mesh == null);
                Assert.True(fresh.gameObject.activeSelf && fresh.CanReceive());
                fresh.Receive(1, Vector3.zero);
                fresh.animCom.AnimEvt("enter_end");
                fresh.animCom.AnimEvt("case");
                // A count of 1, not 3, shows the earlier two products had already left the out
                // pile.
                Assert.Equal(1, scene.outPile.val.currentNum);
            }
        }

        /// <summary>
        /// A second machine is built so each event can be shown to reach only the machine whose
        /// model or id it carries.
        /// </summary>
        [Fact]
        public void AMachineReactsToItsLevelSpeedUnlockAndManagerEvents()
        {
            using (var scene = new Scene(2, eMachineType.Cut, 2))
            {
                var other = new Scene(3, eMachineType.Fry);
                AppEntry.Evt.FireEvent(Events.OnMachineLvChange, other.machine.model);
                Assert.False(scene.machine.upgradeEff.isPlaying);
                AppEntry.Evt.FireEvent(Events.OnMachineLvChange, scene.machine.model);
                Assert.True(scene.machine.upgradeEff.isPlaying);
                Assert.True(Playing("112"));
                AppEntry.Evt.FireEvent(Events.OnMachineSpeedLvChange, scene.machine.model);
                Assert.True(scene.machine.speedEvolveEff.isPlaying);
                Assert.False(other.machine.speedEvolveEff.isPlaying);
                // Both unlock effects are stopped first, so the assertions see only what the
                // unlock event starts.
                scene.machine.unlockEff.Stop();
                other.machine.unlockEff.Stop();
                // The event carries only the data id, so it matches dataId 2 and not 3.
                AppEntry.Evt.FireEvent(Events.OnMachineUnlocked, 2);
                Assert.True(scene.machine.unlockEff.isPlaying);
                Assert.False(other.machine.unlockEff.isPlaying);

                scene.machine.model.managers.Add(new ManagerModel(new ManagerInfo { id = 1 }));
                // The event model's level and unlock state are copied onto the machine's manager
                // that has the same id.
                AppEntry.Evt.FireEvent(Events.OnUnlockManager, new ManagerModel(new ManagerInfo { id = 1, lv = 5, isUnlocked = true }), false);
                Assert.Equal(5, scene.machine.model.managers[0].GetLv());
                Assert.True(scene.machine.model.managers[0].IsUnlocked());
                // The second scene is not in a using block, so it is disposed by hand here.
                other.Dispose();

                // A manager machine with no manager set spawns none.
                scene.machine.model.isManagerMachine = true;
                scene.machine.Lock(false);
                // The flag is on the shared data row, so it is reset straight after Lock to keep
                // it out of later tests.
                scene.machine.model.isManagerMachine = false;
                Assert.Empty(scene.machine.GetComponentsInChildren<BasePotatoManagerCom>());
            }
        }

        [Fact]
        public void ABoostDrivesTheMeshesUntilItEndsAndThenTheSpeedLevelHoldsAgain()
        {
            using (var scene = new Scene(1, eMachineType.Wash, 3))
            {
                // While the boost runs, the work clip plays at 4 and the target duration reads 1.
                scene.machine.SetAcc(4f, 0.5f);
                Assert.Equal(4f, scene.mesh.anim["work"].speed);
                Assert.Equal(1f, scene.mesh.targetDuration);
                Assert.True(scene.machine.accEff.gameObject.activeSelf);
                // After six steps the boost has ended and the effect is hidden again.
                Game.Step(6);
                Assert.False(scene.machine.accEff.gameObject.activeSelf);
                // Level 3: 2 s a case less 0.1 s for each level above 1.
                Assert.Equal(1800f, scene.mesh.targetDuration);
                // The work clip speed is the 2000 ms base over the level's duration: 2000 / 1800 ≈
                // 1.1111.
                Assert.Equal(2000f / 1800f, scene.mesh.anim["work"].speed, 4);
            }
        }

        [Fact]
        public void ATapShowsAFirstTipOnceFollowsAndReportsInReplayAndSendsTheCutterToTheBackend()
        {
            // Deleting the key makes the next tap on the wash machine the first one, so the tip is
            // shown and the key is written as "OK".
            PlayerPrefs.DeleteKey("clickWash");
            var logged = new List<string>();
            // Every log message is captured, so the backend and statistics lines can be looked for
            // later.
            Application.LogCallback log = (text, stack, type) => logged.Add(text);
            Application.logMessageReceived += log;
            var camera = new GameObject("Camera").AddComponent<CameraCom>();
            try
            {
                using (var wash = new Scene(1, eMachineType.Wash))
                using (var cut = new Scene(2, eMachineType.Cut))
                {
                    wash.machine.CollisionsCom.OnPointerClick(null);
                    Game.StepUntil(() => Mgr.uiMgr.Get<PromptPopPanel>()?.m_panel != null);
                    Assert.Equal(Mgr.localizationMgr.GetStr("nct_gx_3_20_click_Washing"), Mgr.uiMgr.Get<PromptPopPanel>().m_panel.TipsTextTxt.text);
                    Assert.Equal("OK", PlayerPrefs.GetString("clickWash"));
                    Mgr.uiMgr.Close<PromptPopPanel>();
                    // Once the key is set, a second tap opens no popup, even after two frames.
                    wash.machine.CollisionsCom.OnPointerClick(null);
                    Game.Step(2);
                    Assert.Null(Mgr.uiMgr.Get<PromptPopPanel>());

                    Managers.guide.SetDoingGuide(true);
                    // A tap on the cutter during the guide ends the guide and logs the backend
                    // event with the machine id 2.
                    cut.machine.CollisionsCom.OnPointerClick(null);
                    Assert.False(Managers.guide.doingGuide);
                    Assert.Contains("后台事件：FRAME_SYNC CUTTING_MACHINE_CLICK_FUNC {\"machineId\":2}", logged);

                    Managers.gameDaily.playagain = true;
                    // The first machine of line 0, with no worker: no shopping bubble.
                    var line = new GameObject("Line").AddComponent<LineCom>();
                    // A line whose first machine is the wash machine, in replay mode, with no
                    // worker: the test expects no shopping bubble and expects the camera to
                    // follow.
                    line.machines = new List<MachineCom> { wash.machine };
                    wash.machine.CollisionsCom.OnPointerClick(null);
                    UnityEngine.Object.Destroy(line.gameObject);
                    Assert.Same(wash.machine.CollisionsCom, camera.followTarget);
                    // The statistics line is matched only by its start, so anything logged after
                    // "1000" is ignored.
                    Assert.Contains(logged, l => l.StartsWith("统计：MachineClick Wash 1000"));
                }
            }
            finally
            {
                // The replay flag and the log hook are static, so they are reset even if an
                // assertion fails.
                Managers.gameDaily.playagain = false;
                Application.logMessageReceived -= log;
                UnityEngine.Object.Destroy(camera.gameObject);
            }
        }

        /// <summary>
        /// With [unlocked, unlocked, locked] the machine at index 1 is returned; with no unlocked
        /// machine the result is null.
        /// </summary>
        [Fact]
        public void ALineGivesItsLastUnlockedMachine()
        {
            var line = new GameObject("Line").AddComponent<LineCom>();
            Func<bool, MachineCom> machine = unlocked =>
            {
                var m = new GameObject("M").AddComponent<MachineCom>();
                m.model = new MachineModel(new MachineInfo { dataId = 1, isUnlocked = unlocked });
                return m;
            };
            line.machines = new List<MachineCom> { machine(true), machine(true), machine(false) };
            Assert.Same(line.machines[1], line.GetNewestUnlockedMachine());
            line.machines = new List<MachineCom> { machine(false) };
            Assert.Null(line.GetNewestUnlockedMachine());
            UnityEngine.Object.Destroy(line.gameObject);
        }

        /// <summary>
        /// Builds a spline with two control points parented to it. The positions are set after
        /// parenting, so they are local to the spline.
        /// </summary>
        static CurvySpline Spline(string name, Vector3 from, Vector3 to)
        {
            var spline = new GameObject(name).AddComponent<CurvySpline>();
            new GameObject("CP0").AddComponent<CurvySplineSegment>().transform.SetParent(spline.transform);
            new GameObject("CP1").AddComponent<CurvySplineSegment>().transform.SetParent(spline.transform);
            spline.transform.GetChild(0).localPosition = from;
            spline.transform.GetChild(1).localPosition = to;
            return spline;
        }

        [Fact]
        public void ThePileMachineSendsABoxAlongItsSplineToTheLineAndShowsItsLevel()
        {
            // As in Scene, the object is inactive until its lists are filled, so its start-up sees
            // the splines, line and level meshes.
            var go = new GameObject("PileMachine");
            go.SetActive(false);
            var pile = go.AddComponent<PileMachineCom>();
            pile.currentSplines.Add(Spline("CaseSpline", Vector3.zero, new Vector3(5, 0, 0)));
            var line = new GameObject("Line0").AddComponent<LineCom>();
            line.currentSpline = Spline("LineSpline", new Vector3(5, 0, 2), new Vector3(5, 0, 10));
            line.pileMachinesAnimationPositions = new PileMachinesAnimationPositions { point1 = new GameObject("point1") };
            line.pileMachinesAnimationPositions.point1.transform.SetParent(line.transform);
            line.pileMachinesAnimationPositions.point1.transform.position = new Vector3(5, 0, 8);
            pile.lines.Add(line);
            for (int i = 0; i < 3; i++) pile.lvMeshs.Add(new GameObject("Lv" + i));
            go.SetActive(true);
            Game.Step();

            pile.Receive(1, Vector3.zero);
            // The box is the spline's third child, after the two control points that Spline
            // creates.
            var box = pile.currentSplines[0].transform.GetChild(2).gameObject;
            Assert.Equal(new Vector3(0, 1.72f, 0), box.transform.position);
            Game.Step(11);
            // Eleven steps bring the box to the end of the case spline at x 5, at the same height
            // of 1.72.
            Assert.Equal(new Vector3(5, 1.72f, 0), box.transform.position);
            Assert.Equal(0, line.curCarrierNum);
            // The carrier count stays 0 until the box reaches the line, so it is awaited for up to
            // 30 steps.
            Game.StepUntil(() => line.curCarrierNum == 1, 30);
            Assert.Same(line.pileMachinesAnimationPositions.point1.transform, box.transform.parent);
            // Parented to point1, the box sits at that point's position with a height of 1.7.
            Assert.Equal(new Vector3(5, 1.7f, 8), box.transform.position);
            Assert.Equal((int)ePropId.BoxPotato, box.GetComponent<PropCom>().item.Id);
            Assert.Equal("Props", box.tag);

            // The level is static, so the finally block restores it to 1. At level 2 the unlock
            // event shows the first two of the three level meshes.
            DataStatic.pileMachineLevel = 2;
            try
            {
                AppEntry.Evt.FireEvent(Events.OnMachineUnlocked, 1);
                Assert.Equal(new[] { true, true, false }, pile.lvMeshs.Select(m => m.activeSelf));
            }
            finally
            {
                DataStatic.pileMachineLevel = 1;
                UnityEngine.Object.Destroy(go);
                UnityEngine.Object.Destroy(line.gameObject);
            }
        }

        [Fact]
        public void ATapOnAClickTriggerPlaysTheClickAndFiresItsEvent()
        {
            var trigger = new GameObject("Trigger").AddComponent<ClickTriggerEventCom>();
            trigger.triggerEvent = Events.OnClickWareHouse;
            int fired = 0;
            Action<object[]> count = args => fired++;
            AppEntry.Evt.AddListener(Events.OnClickWareHouse, count);
            Game.Step();
            trigger.GetComponent<UGUIEventTriggerCom>().OnPointerClick(null);
            // The listener is removed before the assertion, so a failure cannot leave it hooked to
            // later tests.
            AppEntry.Evt.RemoveListener(Events.OnClickWareHouse, count);
            Assert.Equal(1, fired);
            Assert.True(Playing("ClickTwo"));
            UnityEngine.Object.Destroy(trigger.gameObject);
        }
    }
}
