/*
 * Builds a chapter scene from bare GameObjects and components in code, hands it to S1, and checks
 * how its parts set up and then work together. The parts cover fields, the harvester, trucks,
 * machines, forklifts, warehouse piles, the order truck, the vending machine, the supermarket, the
 * workshop, customers and shopkeepers. Chapter starts a new player or restarts over the save, and
 * wires the references S1 reads. An optional callback such as Loop or Boss then adds more parts,
 * and only after that is S1 added and the root activated, so S1 starts over the whole scene. Every
 * object made goes into one list that Dispose destroys. Each Game.Step advances 0.1 s of game
 * time: 6000 frames are ten minutes and frame 300 is 30 s.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class ShopFloorTests
    {
        /// <summary>
        /// The shared Game fixture; Chapter uses it to start a new player or to restart over the
        /// save.
        /// </summary>
        readonly Game game;

        public ShopFloorTests(Game game)
        {
            this.game = game;
        }

        /// <summary>
        /// Creates a named object under parent (null means the scene root), records it in all for
        /// cleanup, and returns the added component.
        /// </summary>
        static T Add<T>(string name, List<GameObject> all, Transform parent = null) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            all.Add(go);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Children are not recorded in all: they die with their parent, so a Child made at the
        /// scene root must be added to all by the caller, as done for the truck and cases.
        /// </summary>
        static GameObject Child(string name, Transform parent, bool active = true)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Gives a manager the four children it toggles. Bubble and canvas start hidden and bg and
        /// cooling start shown, so the tests can see which of them an event turns over.
        /// </summary>
        static PotatoManagerCom Manager(string name, List<GameObject> all)
        {
            var m = Add<PotatoManagerCom>(name, all);
            m.bg = Child("bg", m.transform);
            m.bubble = Child("bubble", m.transform, false);
            m.canvasView = Child("canvas", m.transform, false);
            m.coolingMachine = Child("cooling", m.transform);
            return m;
        }

        static ManagerInfo ManagerOf(int id, bool unlocked) => new ManagerInfo { id = id, isUnlocked = unlocked };

        /// <summary>
        /// The chapter scene as S1 finds it, over a new player's first chapter: two machine slots,
        /// each with two meshes and its out pile, a field with its harvester, a forklift and a line
        /// with its truck; the warehouse (WareHouse 8) and selling managers are unlocked. After a
        /// restart it stands over the save the game made.
        /// </summary>
        sealed class Chapter : IDisposable
        {
            public readonly List<GameObject> all = new List<GameObject>();
            public readonly ChapterCom com;
            public readonly ChapterInfo info;
            public readonly HarvesterCom harvester;
            readonly IDisposable newPlayer;

            public Chapter(Game game, Action<Chapter> scene = null, bool restart = false)
            {
                // Restart reloads the game over its save; otherwise NewPlayer makes a fresh player
                // whose handle Dispose later ends.
                if (restart) game.Restart(); else newPlayer = game.NewPlayer();
                var player = DataStatic.player.playerInfo;
                info = DataStatic.player.CurrentChapter();
                // Manager 4 is locked and 5 and 6 are unlocked. The S1 test below expects the
                // transport manager's background shown and the selling manager's hidden.
                player.managers = new List<ManagerInfo> { ManagerOf(4, false), ManagerOf(5, true), ManagerOf(6, true) };
                // The supermarket starts locked, so its Lock part shows and its UnLock part does
                // not.
                player.supermarketInfo.IsUnlocked = false;

                var root = new GameObject("Chapter");
                // Components added to an inactive object do not wake until it is activated.
                // Keeping the root inactive lets ChapterCom and S1 start only after every
                // reference below is set.
                root.SetActive(false);
                all.Add(root);
                com = root.AddComponent<ChapterCom>();
                com.centerMachine = Add<CenterMachineCom>("Center", all);
                com.pileMachine = Add<PileMachineCom>("PileMachine", all);
                com.pileMachine.piles.Add(Add<BasePileCom>("Pile", all));
                var orderRoot = new GameObject("OrderTruckRoot");
                // In the base scene the order truck root stays inactive, so no order truck runs;
                // Loop activates it.
                orderRoot.SetActive(false);
                all.Add(orderRoot);
                com.orderTruckRoot = orderRoot.AddComponent<OrderTruckRootCom>();
                // Two machine slots, ids 1 and 2. Each holds two meshes that share the machine's
                // OutPileCom and play clips named enter, work and exit; Loop's Clips table fires
                // events for those same names.
                for (int id = 1; id <= 2; id++)
                {
                    var machine = Add<MachineCom>("Machine" + id, all);
                    machine.unlockSignal = Child("signal", machine.transform);
                    machine.unlockEff = Child("unlockEff", machine.transform).AddComponent<ParticleSystem>();
                    var pile = machine.gameObject.AddComponent<OutPileCom>();
                    for (int k = 0; k < 2; k++)
                    {
                        var mesh = Child("Mesh" + k, machine.transform).AddComponent<BaseMachineCom>();
                        mesh.anim = mesh.gameObject.AddComponent<Animation>();
                        mesh.animCom = mesh.gameObject.AddComponent<AnimCom>();
                        mesh.CollisionsCom = mesh.gameObject.AddComponent<CollisionsCom>();
                        (mesh.outPile, mesh.upperMachine, mesh.enterAnim, mesh.workAnim, mesh.exitAnim) = (pile, machine, "enter", "work", "exit");
                    }
                    com.cleanMachines.Add(machine);
                }
                // The wash machine's products go to the cutter's mesh for machine 2.
                com.cleanMachines[0].GetComponent<OutPileCom>().target = com.cleanMachines[1].transform.Find("Mesh1").GetComponent<BaseMachineCom>();
                var line = Add<LineCom>("Line", all);
                line.machines.AddRange(com.cleanMachines);
                line.moneyEff = Child("money", line.transform).AddComponent<ParticleSystem>();
                // The base truck starts inactive and drives a 5-long road; S1's setup activates
                // it, as the S1 test checks.
                var truck = line.transportTruckCom = Child("Truck", null, false).AddComponent<TransportTruckCom>();
                truck.animCom = Child("Body", truck.transform).AddComponent<AnimCom>();
                truck.SplineCtrlCom = Add<SplineCtrlCom>("Road", all);
                truck.SplineCtrlCom.Spline = Spline("Road", all, null, Vector3.zero, new Vector3(0, 0, 5));
                truck.SplineCtrlCom.gameObject.SetActive(false);
                all.Add(truck.gameObject);
                com.lineMachines.Add(line);
                com.potatoFields.Add(Add<PotatoFieldCom>("Field", all));
                harvester = Add<HarvesterCom>("Harvester", all);
                harvester.@field = com.potatoFields[0];
                truck.currentField = com.potatoFields[0];
                var forkliftGo = new GameObject("Forklift");
                // The forklift is a separate scene-root object. It is activated at the end just
                // before the root, so it wakes before S1 and ChapterCom do.
                forkliftGo.SetActive(false);
                all.Add(forkliftGo);
                var forklift = forkliftGo.AddComponent<ForkliftCom>();
                forklift.id = 1;
                forklift.casePrefab = Child("Case", null);
                all.Add(forklift.casePrefab);
                // Six case slots give the capacity of 6 that the S1 test expects.
                for (int i = 0; i < 6; i++) forklift.casePosList.Add(Child("Slot" + i, forkliftGo.transform).transform);
                com.step1forklifts.Add(forklift);
                com.sellingManager.Add(Manager("Selling", all));
                com.transportManager.Add(Manager("Transport", all));
                com.warehouseManager = Manager("Warehouse", all);
                var wp = Add<WareHousePileCom>("WarehousePile", all);
                wp.PropTrans = Child("Anchors", wp.transform).transform;
                com.warehousePiles.Add(wp);
                var vending = Add<VendingMachine>("Vending", all);
                vending.isRoot = true;
                vending.MoneyTween = vending.gameObject.AddComponent<DOTweenAnimation>();
                com.vendingMachines.Add(vending);
                all.Add(Child("Market", null));
                // The supermarket sits under a Market object (the last one added to all) so that a
                // test can rename that parent.
                com.supermarketCom = Add<SupermarketCom>("Supermarket", all, all[all.Count - 1].transform);
                var level1 = Child("Level1", com.supermarketCom.transform);
                // The tag marks the first level's object, whose lock and unlock parts the
                // supermarket switches.
                level1.tag = "Level1";
                com.supermarketCom.Lock.Add(Child("lock", level1.transform));
                com.supermarketCom.UnLock.Add(Child("unlock", level1.transform));
                Child("glow", com.supermarketCom.transform).AddComponent<ParticleSystem>();
                com.supermarketCom.unlockEff = Child("eff", com.supermarketCom.transform).AddComponent<ParticleSystem>();
                com.supermarketCom.unlockSignal = Child("signal", com.supermarketCom.transform, false);
                com.supermarketCom.unlockBuild = Child("build", com.supermarketCom.transform);
                com.workShopCom = Add<WorkShopCom>("WorkShop", all);
                // Three lock/unlock pairs all start hidden; after setup only the first stage's
                // lock shows.
                for (int i = 0; i < 3; i++)
                {
                    com.workShopCom.Lock.Add(Child("lock" + i, com.workShopCom.transform, false));
                    com.workShopCom.UnLock.Add(Child("unlock" + i, com.workShopCom.transform, false));
                }
                com.workShopCom.cost = com.workShopCom.gameObject.AddComponent<CostCom>();
                com.workShopCom.propCom.Add(Child("Cost0", com.workShopCom.transform).AddComponent<CostPropCom>());
                com.workShopCom.propCom[0].moneySign = Child("sign", com.workShopCom.transform, false);
                // The callback runs before S1 is added, so whatever it builds is part of the scene
                // S1 starts over.
                scene?.Invoke(this);
                // S1 receives the chapter component and wakes together with it when the root is
                // activated just below.
                root.AddComponent<S1>().chapterCom = com;
                forkliftGo.SetActive(true);
                root.SetActive(true);
            }

            public void Dispose()
            {
                // Destroy only takes effect at the end of the frame, so a Step runs before the new
                // player is ended.
                all.ForEach(UnityEngine.Object.Destroy);
                Game.Step();
                newPlayer?.Dispose();
            }
        }

        /// <summary>
        /// What the S1 scene holds beside for the idle loop: the field's two roads, its enter point
        /// and factory; the warehouse under it with its exit road and two unload places, each with
        /// its unload road; a truck on each road for the field's harvester, the second one's line
        /// with the same machines; the cutter's cases to the pile machine, which sends them to the
        /// first line's end, where the warehouse forklift stands at the pile machine's pile; three
        /// warehouse piles; the order truck with its two vans and splines, the camera and the box
        /// collection; and the engine's clips and triggers.
        /// </summary>
        static void Loop(Chapter c)
        {
            var (com, all) = (c.com, c.all);
            var field = com.potatoFields[0];
            // Two exit positions give the two unload places built below.
            field.exitPosCount = 2;
            for (int r = 0; r < 2; r++)
                field.liners.Add(new FieldLiner { Spline = Spline("Road" + r, all, null, Enumerable.Range(0, 7).Select(i => new Vector3(4 * r, 0, 10 * i)).ToArray()) });
            field.truckEnterPos = Child("Enter", field.transform).AddComponent<FieldEnterPos>();
            // The trucks' enter point is at (2, 0, 12), marked as index 1 of the road's curve.
            field.truckEnterPos.transform.localPosition = new Vector3(2, 0, 12);
            field.truckEnterPos.indexInCurve = 1;
            field.factory = Child("Factory", field.transform).AddComponent<FactoryCom>();
            var carts = Child("Carts", field.factory.transform).AddComponent<AnimCom>();
            carts.anims.Add(new AnimCom.AnimItem { name = "sp_anim", t2 = Child("Cart", carts.transform, false).transform });
            var warehouse = Child("WareHouse", field.transform).AddComponent<WarehouseCom>();
            // The exit road leaves from (2, 0, 52) to (10, 0, 52), then has two points at the
            // origin.
            warehouse.exitTruckSpl = Spline("Exit", all, null, new Vector3(2, 0, 52), new Vector3(10, 0, 52), Vector3.zero, Vector3.zero);
            for (int p = 0; p < field.exitPosCount; p++)
            {
                // Place p stands at (20, 0, 40 + 6p), so at z 40 and 46, with a 2-unit box
                // collider.
                var place = Add<TruckPosCom>("Place" + p, all);
                place.t = place.transform;
                place.transform.position = new Vector3(20, 0, 40 + 6 * p);
                place.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
                var unload = Child("Unload" + p, null);
                all.Add(unload);
                // Each unload root holds a hidden label whose RectUI shows its number on a
                // TextMeshPro; Labels reads that text.
                Child("Label", unload.transform, false).AddComponent<RectUI>().text3d = Child("Text", unload.transform).AddComponent<TMPro.TextMeshPro>();
                // Unload road p starts at its place and has 6 points 2 apart in x, ending 10
                // further on; for p 0 it runs from (20, 0, 40) to (30, 0, 40).
                var road = Spline("UnloadRoad" + p, all, unload.transform, Enumerable.Range(0, 6).Select(i => place.transform.position + new Vector3(2 * i, 0, 0)).ToArray());
                warehouse.unloadPlaces.Add(new UnloadPlace { truckPosCom = place, unloadSpl = road });
            }

            var line = com.lineMachines[0];
            // A second line over the same two machines, so each field road gets its own truck and
            // line.
            var line2 = Add<LineCom>("Line2", all);
            line2.machines.AddRange(com.cleanMachines);
            line2.moneyEff = Child("money", line2.transform).AddComponent<ParticleSystem>();
            com.lineMachines.Add(line2);
            for (int r = 0; r < 2; r++)
            {
                var truck = Child("Truck" + r, null, false).AddComponent<TransportTruckCom>();
                all.Add(truck.gameObject);
                var body = Child("Body", truck.transform);
                body.AddComponent<Animation>();
                truck.animCom = body.AddComponent<AnimCom>();
                truck.gameObject.AddComponent<WarehouseTriggerCom>();
                truck.gameObject.AddComponent<BoxCollider>();
                truck.SplineCtrlCom = Add<SplineCtrlCom>("Chase" + r, all);
                truck.SplineCtrlCom.Spline = field.liners[r].Spline;
                (truck.currentField, truck.targetHarvester) = (field, c.harvester);
                com.lineMachines[r].transportTruckCom = truck;
            }

            // The cutter's cases go to the pile machine, and along its spline to the line's end.
            com.cleanMachines[1].GetComponent<OutPileCom>().target = com.pileMachine;
            // The points chain end to start: cases run from (30, 0, 20) to (30, 0, 24), the
            // conveyor to (30, 0, 28) where point1 stands, and the supply pile waits at (30, 0,
            // 30).
            com.pileMachine.currentSplines.Add(Spline("Cases", all, null, new Vector3(30, 0, 20), new Vector3(30, 0, 24)));
            com.pileMachine.lines.Add(line);
            line.currentSpline = Spline("Conveyor", all, null, new Vector3(30, 0, 24), new Vector3(30, 0, 28));
            line.pileMachinesAnimationPositions = new PileMachinesAnimationPositions { point1 = Child("Point1", line.transform) };
            line.pileMachinesAnimationPositions.point1.transform.position = new Vector3(30, 0, 28);
            var supply = com.pileMachine.piles[0];
            supply.transform.position = new Vector3(30, 0, 30);
            supply.gameObject.AddComponent<BoxCollider>();

            GameObject Case(string name)
            {
                var go = Child(name, null);
                all.Add(go);
                go.AddComponent<MeshFilter>();
                go.AddComponent<MeshRenderer>();
                return go;
            }
            // Two more piles join the first; each of the three gets three anchors and its own cut,
            // fried and packed case prefabs.
            com.warehousePiles.Add(Add<WareHousePileCom>("WarehousePile1", all));
            com.warehousePiles.Add(Add<WareHousePileCom>("WarehousePile2", all));
            foreach (var pile in com.warehousePiles)
            {
                pile.PropTrans = pile.PropTrans ?? Child("Anchors", pile.transform).transform;
                for (int i = 0; i < 3; i++) Child("Anchor" + i, pile.PropTrans);
                (pile.cuttedPrefab, pile.friedPrefab, pile.packedPrefab) = (Case("Cut"), Case("Fry"), Case("Pack"));
            }
            var forkliftGo = Child("WareHouseForklift", null, false);
            all.Add(forkliftGo);
            forkliftGo.transform.position = supply.transform.position;
            forkliftGo.AddComponent<BoxCollider>();
            var forklift = forkliftGo.AddComponent<WareHouseForkliftCom>();
            forklift.casePrefab = Case("Case");
            for (int i = 0; i < 6; i++) forklift.casePosList.Add(Child("Slot" + i, forkliftGo.transform).transform);
            (forklift.cuttedPrefab, forklift.friedPrefab, forklift.packedPrefab) = (Case("Cut"), Case("Fry"), Case("Pack"));
            forklift.takeLines.Add(line);
            forklift.giveWareHousePiles.AddRange(com.warehousePiles);
            com.wareHouse1forklifts.Add(forklift);
            forkliftGo.SetActive(true);

            var cms = Add<CurvyMgrCom>("Curvy", all);
            // The order truck group has one 10-long road. Its first child holds one grandchild and
            // its second child holds two.
            cms.orderTruckRelated = Add<CurvySplineGroup>("OrderTrucks", all);
            cms.orderTruckRelated.Splines.Add(Spline("OrderRoad", all, null, Vector3.zero, new Vector3(0, 0, 10)));
            for (int i = 0; i < 2; i++) Child("Grand", Child("Child" + i, cms.orderTruckRelated.transform).transform);
            Child("Grand", cms.orderTruckRelated.transform.GetChild(1));
            cms.vanSplineGroup = Add<CurvySplineGroup>("Vans", all);
            // The vans' In spline is 2 long and their Out spline 8 long.
            cms.vanSplineGroup.Splines.Add(Spline("In", all, null, Vector3.zero, new Vector3(0, 0, 2)));
            cms.vanSplineGroup.Splines.Add(Spline("Out", all, null, Vector3.zero, new Vector3(0, 0, 4), new Vector3(0, 0, 8)));
            var root = com.orderTruckRoot;
            root.wareHouses.AddRange(com.warehousePiles);
            for (int v = 0; v < 2; v++)
            {
                var van = Add<OrderTruckCom>("Van" + v, all);
                van.anim = van.gameObject.AddComponent<Animation>();
                van.progressTxt = Child("Progress", van.transform).AddComponent<TMPro.TextMeshPro>();
                van.finishIcon = Child("Finish", van.transform);
                van.slots.Add(Child("Slot", van.transform));
                Child("Grid", van.slots[0].transform).AddComponent<GridProgressCom>();
                // Van 0 becomes the root's truck and van 1 its current truck.
                if (v == 0) root.truck = van; else root.currentTruck = van;
            }
            root.gameObject.SetActive(true);
            Add<CameraCom>("Camera", all);
            Add<PackPropCollectionCom>("Boxes", all);
            var clips = Add<Clips>("Clips", all);
            // Each clip maps to the event fired when it ends and whether it loops: work loops
            // firing "case", and the truck's unload clip fires its unload event.
            foreach (var (clip, evt, loop) in new[] { ("enter", "enter_end", false), ("work", "case", true), ("exit", "exit_end", false), (TransportTruckCom.UNLOAD_POTATO_ANIM, TransportTruckCom.UNLOAD_POTATO_EVT, false) })
                clips.events[clip] = (evt, loop);
            Add<Triggers>("Triggers", all);
        }

        /// <summary>
        /// The player builds the cutter on its card, with all the chapter's money.
        /// </summary>
        static void BuildTheCutter()
        {
            // Opens the machine card for the chapter's only Cut machine; Single fails if there are
            // none or several.
            MachinePanel.AddMachinePanel(MachineController.Inst().GetMachines(eMachineType.Cut).Single());
            // Waits at most 30 frames, 3 s, for the card's view.
            Game.StepUntil(() => Mgr.uiMgr.Get<MachinePanel>()?.m_panel != null, 30);
            Mgr.uiMgr.Get<MachinePanel>().m_panel.Item1.GetComponent<MachineItemCom>().Btn.OnPointerClick(null);
            // force closes the card even though the purchase has just changed its contents.
            Mgr.uiMgr.Close<MachinePanel>(force: true);
        }

        [Fact]
        public void TheIdleLoopHarvestsCarriesMakesStoresAndSellsTheNewPlayersPotatoesByItself()
        {
            using (var chapter = new Chapter(game, Loop))
            {
                var com = chapter.com;
                var main = Mgr.uiMgr.Get<MainPanel>();
                // The trucks of both lines; each unload's potato count is recorded under its
                // truck.
                var trucks = com.lineMachines.Select(l => l.transportTruckCom).ToList();
                var loads = trucks.ToDictionary(t => t, t => new List<int>());
                var washes = new HashSet<BaseMachineCom>();
                var cuts = new HashSet<BaseMachineCom>();
                var taken = new HashSet<OrderInfo>();
                var made = new HashSet<OrderInfo>();
                bool full = false, back = false;
                int stored = 0;
                // Frames run until an order is sold (it leaves the orders where the truck ends), the
                // screens its truck hid are back and the trucks and the wash have made their rounds,
                // ten minutes at most; the cutter is built at 30 s.
                bool Sold() => taken.Any(o => !DataManager.Instance.playerData.ManualOrders.Contains(o));
                // Runs at most 6000 frames, 600 s at 0.1 s a frame, and stops early once every
                // goal is met.
                for (int frame = 0; frame < 6000 && !(Sold() && back && washes.Count > 2 && loads.Values.All(l => l.Count >= 2)); frame++)
                {
                    if (frame == 300) BuildTheCutter();
                    // States are taken before the step, so a truck that only now entered its
                    // unload state is seen as a new unload.
                    var states = trucks.Select(t => t.StateObj).ToList();
                    Game.Step();
                    made.UnionWith(OrderManager.Ins.GetAllOrders());
                    // Latches once an order has been taken and the main screen and camera control
                    // have both come back.
                    back |= taken.Count > 0 && main.gameObject.activeSelf && Managers.camera.camCom.canMove;
                    // Latches once the harvester has held its maximum load.
                    full |= chapter.harvester.harvesterModel.currentPotatoNum == chapter.harvester.harvesterModel.maxPotatoNum;
                    for (int t = 0; t < trucks.Count; t++)
                        if (trucks[t].StateObj is TransportTruckUnloadPotatoState && !(states[t] is TransportTruckUnloadPotatoState))
                            loads[trucks[t]].Add(trucks[t].model.currentPotatoNum);
                    var wash = com.cleanMachines[0].GetCurrentMesh();
                    if (wash.anim.playing == "work") washes.Add(wash);
                    var cut = com.cleanMachines[1].GetCurrentMesh();
                    if (cut.anim.playing == "work") cuts.Add(cut);
                    // Keeps the peak number of cut goods in the warehouse record.
                    stored = Math.Max(stored, GoodsManager.Inst.GetGoodNum((int)ePropId.Cutted));
                    if (com.orderTruckRoot.targetOrder != null) taken.Add(com.orderTruckRoot.targetOrder);
                }
                Assert.True(full);
                // Each truck unloaded at least twice and at least once carried potatoes; the
                // message lists the counts.
                Assert.All(loads.Values, l => Assert.True(l.Count >= 2 && l.Any(n => n > 0), string.Join(",", l)));
                Assert.True(washes.Count > 2, washes.Count.ToString());
                Assert.True(cuts.Count > 0 && stored > 0);
                Assert.True(Sold());
                // The main screen and the camera come back as the truck leaves with its order, and
                // orders ask only for what reaches the warehouse: the cutter's cases.
                Assert.True(back);
                Assert.All(made, o => Assert.Equal((int)ePropId.Cutted, o.TargetProp.PropId));
            }
        }

        [Fact]
        public void AfterARestartTheOrderTruckTakesOnlyWhatThePilesCanLoadAndGoesOnSelling()
        {
            using (var first = new Chapter(game, Loop))
            {
                BuildTheCutter();
                // Played until the warehouse's record holds a cut case while an order waits.
                Game.StepUntil(() => GoodsManager.Inst.GetGoodNum((int)ePropId.Cutted) > 0 && OrderManager.Ins.GetAllOrders().Any(o => o.OrderStatus == EOrderStatus.Waiting && o != first.com.orderTruckRoot.targetOrder), 3000);
                // The game saves as the phone closes it: the warehouse's record keeps its cases.
                AppEntry.Evt.FireEvent(Events.SaveOrder);
                DataStatic.player.Save();
                // The first scene's objects go before the restart, so only the rebuilt scene runs
                // over the restored save.
                first.all.ForEach(UnityEngine.Object.Destroy);
                // restart: true reloads the save instead of starting a new player, so the
                // warehouse record keeps its case.
                using (var chapter = new Chapter(game, Loop, restart: true))
                {
                    Game.Step();
                    // A fried case (the fryer's, in S1) is the first to reach the empty piles.
                    var forklift = (WareHouseForkliftCom)chapter.com.wareHouse1forklifts[0];
                    // Loads one fried case onto the forklift by hand and sends it to give, so an
                    // empty pile receives a kind that no order asks for.
                    forklift.TakeObj(null, 1, ePropId.Fried);
                    forklift.GoToGive();
                    // The truck sells an order: it leaves the orders where the truck ends.
                    OrderInfo taken = null;
                    // Keeps the first target order seen, and waits at most 600 frames, 60 s, until
                    // it has left the orders.
                    Game.StepUntil(() => (taken = taken ?? chapter.com.orderTruckRoot.targetOrder) != null && !DataManager.Instance.playerData.ManualOrders.Contains(taken), 600);
                }
            }
        }

        [Fact]
        public void AnOrderTheTruckHasTakenIsPaidOnceThoughItsScreenSettlesIt()
        {
            using (var chapter = new Chapter(game, Loop))
            {
                var root = chapter.com.orderTruckRoot;
                var main = Mgr.uiMgr.Get<MainPanel>();
                BuildTheCutter();
                // The truck leaves loaded, and the player opens its order from the main screen.
                Game.StepUntil(() => root.targetOrder != null && main.gameObject.activeSelf, 3000);
                var order = root.targetOrder;
                // Money before the order is settled; coins from unloads made meanwhile are
                // subtracted at the end.
                var money = chapter.info.GetMoney();
                // The unloads' coins meanwhile, by their labels.
                var shown = new Dictionary<GameObject, int>();
                Labels(chapter, shown);
                // Labels already shown belong to unloads from before this point, so they are left
                // out of the sum.
                var before = shown.Keys.ToList();
                // Used inside each wait below, so every frame also records the unload labels on
                // show.
                bool Watch(bool done)
                {
                    Labels(chapter, shown);
                    return done;
                }
                main.m_panel.OrderBtn.onClick.Invoke();
                var list = Mgr.uiMgr.Get<OrderSelectPanel>();
                Game.StepUntil(() => Watch(list.m_panel != null));
                // The order's row is the list child one past its index in the list's data.
                var row = list.m_panel.OrderList.transform.GetChild(list.m_panel.OrderList.datas.IndexOf(order) + 1);
                // Every click handler on the row runs, as a real tap would reach them all.
                foreach (var tap in row.GetComponents<UnityEngine.EventSystems.IPointerClickHandler>()) tap.OnPointerClick(null);
                Game.StepUntil(() => Watch(Mgr.uiMgr.Get<OrderPanel>()?.m_panel != null));
                Mgr.uiMgr.Close<OrderPanel>(force: true);
                // Waits at most 300 frames, 30 s, for the truck to finish this order and move on.
                Game.StepUntil(() => Watch(root.targetOrder != order), 300);
                // One cut potato's worth, its price floating a little.
                var unloads = shown.Where(kv => !before.Contains(kv.Key)).Sum(kv => kv.Value);
                // After removing the new unloads' coins, the gain must be one cut potato's price,
                // 9 to 11; paying the order twice would give about 20.
                Assert.InRange((int)(chapter.info.GetMoney() - money - unloads), 9, 11);
            }
        }

        [Fact]
        public void ASupermarketTapWithItsManagerGreetsAndTheMainScreenComesBack()
        {
            using (var chapter = new Chapter(game, c =>
            {
                var market = c.com.supermarketCom;
                // The renamed parent, a manager, a forklift and a tappable child give the
                // supermarket what its tap needs.
                market.transform.parent.name = "Market1";
                market.SMManager = Manager("SMManager", c.all);
                market.forkliftCom = Add<SupermarketForkliftCom>("SMForklift", c.all);
                Child("Tap", market.transform).AddComponent<CollisionsCom>();
            }))
            {
                var market = chapter.com.supermarketCom;
                // The tap shows the supermarket manager's bubble, and the main screen is shown
                // again.
                market.GetComponentInChildren<CollisionsCom>().OnPointerClick(null);
                Assert.True(market.SMManager.bubble.activeSelf);
                Assert.True(Mgr.uiMgr.Get<MainPanel>().gameObject.activeSelf);
            }
        }

        /// <summary>
        /// Notes the label each unload of the chapter's trucks shows, by the truck's follow target
        /// of that unload.
        /// </summary>
        static void Labels(Chapter c, Dictionary<GameObject, int> shown)
        {
            // Only active labels on each truck's current follow car count. The key is the label's
            // parent, the unload root, so an unload seen over many frames is recorded once, with
            // the number its text shows.
            foreach (var label in c.com.lineMachines.Select(l => l.transportTruckCom.followCar?.GetComponentInChildren<RectUI>()).Where(l => l != null && l.gameObject.activeSelf))
                shown[label.transform.parent.gameObject] = int.Parse(label.text3d.text);
        }

        [Fact]
        public void EachUnloadPaysThePlayerTheCoinsItsLabelShows()
        {
            using (var chapter = new Chapter(game, Loop))
            {
                var money = chapter.info.GetMoney();
                var shown = new Dictionary<GameObject, int>();
                // Waits at most 2400 frames, 240 s, for three different unloads to have shown
                // their labels.
                Game.StepUntil(() =>
                {
                    Labels(chapter, shown);
                    return shown.Count >= 3;
                }, 2400);
                Assert.True(shown.Values.Sum() > 0);
                // The player's money grew by exactly the coins the labels showed.
                Assert.Equal(money + shown.Values.Sum(), chapter.info.GetMoney());
            }
        }

        /// <summary>
        /// Line 2's truck works the boss field (the chapter's fourth), driving its warehouse road.
        /// </summary>
        static void Boss(Chapter c)
        {
            Loop(c);
            // Three more fields are added, so index 3 is the chapter's fourth field.
            for (int i = 2; i <= 4; i++) c.com.potatoFields.Add(Add<PotatoFieldCom>("Field" + i, c.all));
            var boss = c.com.lineMachines[1].transportTruckCom;
            boss.currentField = c.com.potatoFields[3];
            // The boss truck's trigger gets its own warehouse, whose drive road runs 10 along z
            // and then 10 along x.
            var warehouse = boss.GetComponent<WarehouseTriggerCom>().warehouse = Add<WarehouseCom>("BossWareHouse", c.all);
            warehouse.positionTruckDrive = Spline("Drive", c.all, null, Vector3.zero, new Vector3(0, 0, 10), new Vector3(10, 0, 10));
        }

        [Fact]
        public void TheChapterStartsWholeWithABossTruckWhileTheOtherTrucksLoadStartsTheWash()
        {
            using (var chapter = new Chapter(game, Boss))
            {
                var boss = chapter.com.lineMachines[1].transportTruckCom;
                // The truck on the fourth field counts as the boss truck.
                Assert.Equal(GAME_VALUE.BOSS_FIELD_ID, boss.currentField.id);
                Assert.NotNull(chapter.com.cleanMachines[0].model);
                // The boss truck's state before the run; a different state object later shows it
                // finished its road and started again.
                var drive = boss.StateObj;
                var wash = chapter.com.cleanMachines[0];
                // Waits at most 1200 frames, 120 s, for the other truck's load to start the wash.
                Game.StepUntil(() => wash.GetCurrentMesh().anim.playing == "work", 1200);
                Assert.Equal("work", wash.GetCurrentMesh().anim.playing);
                // The boss truck drove its road to the end and came back to drive it again.
                Assert.NotSame(drive, boss.StateObj);
                // The boss truck carries no potatoes.
                Assert.Equal(0, boss.model.currentPotatoNum);
            }
        }

        [Fact]
        public void S1SetsTheCurrentChapterUpItsPartsMachinesForkliftsManagersAndBuildings()
        {
            using (var chapter = new Chapter(game))
            {
                var com = chapter.com;
                // S1 hands each part the current chapter's data: the center machine gets the
                // chapter's own info.
                Assert.Same(chapter.info.centerMachineInfo, com.centerMachine.model.info);
                Assert.True(com.pileMachine.piles[0].val.unlocked);
                Assert.True(com.cleanMachines.All(m => m.GetComponentInChildren<BasePileCom>().val.unlocked));
                // The first warehouse pile holds 8.
                Assert.Equal(8, com.warehousePiles[0].capacity);
                Assert.Same(com.potatoFields[0], com.GetPotatoFieldById(1));
                Assert.Same(chapter.harvester.harvesterModel, com.potatoFields[0].model.harvester);
                // The line takes its id from the chapter's trucks, then its truck.
                Assert.Same(com.lineMachines[0].transportTruckCom, com.GetTransportTruckById(1));
                Assert.Equal(1, com.lineMachines[0].transportTruckCom.model.id);
                Assert.True(com.lineMachines[0].transportTruckCom.gameObject.activeSelf);

                // Machines go in id order: built machine 1 to the first slot, machine 2 to the second.
                Assert.Equal(new[] { 1, 2 }, com.cleanMachines.Select(m => m.GetId()));
                Assert.Same(com.cleanMachines[1], com.GetMachineById(2));
                // An unknown machine id gives null.
                Assert.Null(com.GetMachineById(9));
                Assert.Same(com.step1forklifts[0], com.GetForkliftByForkliftId(1));
                // The forklift's capacity equals its six case slots.
                Assert.Equal(6, com.step1forklifts[0].GetCapacity());

                // The warehouse manager's canvas is shown and its cooling machine hidden; the
                // selling manager's background is hidden and the transport manager's shown.
                Assert.True(com.warehouseManager.canvasView.activeSelf);
                Assert.False(com.warehouseManager.coolingMachine.activeSelf);
                Assert.False(com.sellingManager[0].bg.activeSelf);
                Assert.True(com.transportManager[0].bg.activeSelf);
                Assert.True(com.supermarketCom.Lock[0].activeSelf);
                Assert.False(com.supermarketCom.UnLock[0].activeSelf);
                Assert.True(com.workShopCom.Lock[0].activeSelf);
                Assert.False(com.workShopCom.UnLock[0].activeSelf);
            }
        }

        [Fact]
        public void ANewMachineAfterAnOldOneOpensWithItsUnlockEffectOnlyTheFirstOfARun()
        {
            using (var chapter = new Chapter(game))
            {
                // Both machines are new and unlocked but are given out of id order, 2 before 1.
                var ms = new List<MachineModel>
                {
                    new MachineModel(new MachineInfo { dataId = 2, isUnlocked = true }) { isNew = true },
                    new MachineModel(new MachineInfo { dataId = 1, isUnlocked = true }) { isNew = true },
                };
                chapter.com.cleanMachines.ForEach(m => m.unlockEff.Stop());
                // InitMachines places them by id. Only the first slot plays its unlock effect, so
                // of a run of new machines only the first shows it.
                chapter.com.InitMachines(ms);
                Assert.True(chapter.com.cleanMachines[0].unlockEff.isPlaying);
                Assert.False(chapter.com.cleanMachines[1].unlockEff.isPlaying);
            }
        }

        [Fact]
        public void ChapterEventsUnlockMachinesPlayMoneyShowBubblesHideBackgroundsAndRefresh()
        {
            using (var chapter = new Chapter(game))
            {
                var com = chapter.com;
                // Machine 2 stays locked when the second argument is 9 and unlocks when it is 1.
                AppEntry.Evt.FireEvent(Events.OnMachineUnlocked, 2, 9);
                Assert.False(com.cleanMachines[1].model.unlocked);
                AppEntry.Evt.FireEvent(Events.OnMachineUnlocked, 2, 1);
                Assert.True(com.cleanMachines[1].model.unlocked);

                AppEntry.Evt.FireEvent(Events.OnMoneyEff, new[] { 1 });
                Assert.True(com.lineMachines[0].moneyEff.isPlaying);
                Assert.True(com.vendingMachines[0].MoneyTween.tween.IsPlaying());

                // Taps on the warehouse's manager room and on the warehouse carry the chapter.
                var room = Add<ClickTriggerEventCom>("Room", chapter.all, Add<WarehouseCom>("WareHouse", chapter.all).transform);
                room.triggerEvent = Events.OnClickManagerRoom;
                var door = Add<ClickTriggerEventCom>("Door", chapter.all);
                door.triggerEvent = Events.OnClickWareHouse;
                Game.Step();
                room.GetComponent<UGUIEventTriggerCom>().OnPointerClick(null);
                // The room tap shows only the warehouse manager's bubble; the door tap shows the
                // selling and transport bubbles.
                Assert.True(com.warehouseManager.bubble.activeSelf);
                Assert.False(com.sellingManager[0].bubble.activeSelf);
                door.GetComponent<UGUIEventTriggerCom>().OnPointerClick(null);
                Assert.True(com.sellingManager[0].bubble.activeSelf && com.transportManager[0].bubble.activeSelf);

                // The transport manager is re-initialised over an unlocked model, and the unlock
                // event then hides its background.
                DataStatic.player.playerInfo.managers[0].isUnlocked = true;
                com.transportManager[0].Init(new ManagerModel(DataStatic.player.playerInfo.managers[0]));
                AppEntry.Evt.FireEvent(Events.OnUnlockManager, com.transportManager[0].manager, false);
                Assert.False(com.transportManager[0].bg.activeSelf);

                // With manager 1 locked, a change of 2 keeps the warehouse canvas while a change
                // of 1 hides it.
                DataStatic.player.playerInfo.managers[1].isUnlocked = false;
                AppEntry.Evt.FireEvent(Events.ChangeWareHouseProps, ePropId.Fried, eTransformType.Fried, 2);
                Assert.True(com.warehouseManager.canvasView.activeSelf);
                AppEntry.Evt.FireEvent(Events.ChangeWareHouseProps, ePropId.Fried, eTransformType.Fried, 1);
                Assert.False(com.warehouseManager.canvasView.activeSelf);

                var vending = com.vendingMachines[0];
                // StepPer and ShowTime are both 1 s, and 11 frames pass before the click.
                vending.StepPer = vending.ShowTime = 1f;
                Game.Step(11);
                vending.OnClick();
                Game.Step(2);
                // The click raised the fill. An update of 2 leaves the fill as it is, and an
                // update of 1 resets it to 0.
                Assert.True(Game.Private<float>(vending, "_curPer") > 0f);
                AppEntry.Evt.FireEvent(Events.UpdateVendingMachines, 2);
                Assert.True(Game.Private<float>(vending, "_curPer") > 0f);
                AppEntry.Evt.FireEvent(Events.UpdateVendingMachines, 1);
                Assert.Equal(0f, Game.Private<float>(vending, "_curPer"));
            }
        }

        [Fact]
        public void ATrucksLoadStartsTheWashMachineWhoseMeshWorksItsLoopAndHandsItsCaseToTheNextBuiltMachine()
        {
            using (var chapter = new Chapter(game))
            {
                var wash = chapter.com.cleanMachines[0];
                var cut = chapter.com.cleanMachines[1];
                var pile = wash.GetComponent<OutPileCom>();
                // The machines show the mesh of the newest machine, 2.
                var mesh = wash.GetCurrentMesh();
                // The slot shows its second mesh, the newest machine's, and hides the first.
                Assert.Equal("Mesh1", mesh.name);
                Assert.False(wash.transform.Find("Mesh0").gameObject.activeSelf);

                var truck = chapter.com.lineMachines[0].transportTruckCom;
                // The truck's body has no Animation yet, and its unload needs one.
                truck.animCom.gameObject.AddComponent<Animation>();
                chapter.all.Add(Child("UnloadRoot", null));
                var road = Spline("Unload", chapter.all, chapter.all.Last().transform, Vector3.zero, new Vector3(0, 0, 5));
                truck.model.currentPotatoNum = 4;
                // The truck unloads its 4 potatoes at the road's second point. Reaching point 4
                // empties it and starts the wash mesh on unwashed potatoes with its enter clip.
                truck.UnloadPotatos(road[1], road);
                chapter.all.Add(truck.followCar);
                truck.OnReachPoint(4);
                Assert.Equal(0, truck.model.currentPotatoNum);
                Assert.Equal(ePropId.UnWashed, mesh.resType);
                Assert.Equal("enter", mesh.anim.playing);

                // The clips are empty, so their events are fired by hand: enter ends, a case comes
                // out, and work gives way to exit within 30 frames.
                mesh.animCom.AnimEvt("enter_end");
                mesh.animCom.AnimEvt("case");
                Game.StepUntil(() => mesh.anim.playing == "exit", 30);
                mesh.animCom.AnimEvt("exit_end");
                // The cutter is not built: the case waits on the pile, and the next mesh shows.
                Assert.Equal(1, pile.val.currentNum);
                Game.Step();
                Assert.True(wash.GetCurrentMesh().gameObject.activeSelf);

                // Built, it takes the waiting case; the next waits while it works.
                AppEntry.Evt.FireEvent(Events.OnMachineUnlocked, 2, 1);
                Game.Step();
                Assert.Equal(0, pile.val.currentNum);
                Assert.Equal("enter", cut.GetCurrentMesh().anim.playing);
                // A second case stays on the pile while the cutter works.
                pile.Receive(1, Vector3.zero);
                Game.Step();
                Assert.Equal(1, pile.val.currentNum);
            }
        }

        [Fact]
        public void AVendingClickSpendsTwentyMoneyAndItsEffectRisesForShowTimeEachClickThenFalls()
        {
            using (var chapter = new Chapter(game))
            {
                var vending = chapter.com.vendingMachines[0];
                // The effect rises by StepPer per second and shows for 0.5 s after a click.
                vending.StepPer = 1f;
                vending.ShowTime = 0.5f;
                Game.Step();
                for (int click = 0; click < 2; click++)
                {
                    vending.OnClick();
                    Game.Step(4);
                    // After 4 frames, 0.4 s, the fill is about 0.4 on the first click and builds
                    // up on the second, hence the upper bound that grows with the click.
                    Assert.InRange(Game.Private<float>(vending, "_curPer"), 0.35f, 0.45f + 0.5f * click);
                    Game.Step(2);
                    // Two more frames make 0.6 s, past the 0.5 s show time, so the effect has
                    // stopped showing.
                    Assert.False(Game.Private<bool>(vending, "_isShow"));
                }
                // Two clicks at 20 each cost 40 of the new player's 1000.
                Assert.Equal(960, chapter.info.GetMoney());
                Game.Step(20);
                // With nothing showing, 20 frames, 2 s, bring the fill down to 0 or below.
                Assert.True(Game.Private<float>(vending, "_curPer") <= 0f);
                chapter.info.money = "10";
                vending.OnClick();
                // With 10 money, below the 20 a click costs, the click neither shows the effect
                // nor spends.
                Assert.False(Game.Private<bool>(vending, "_isShow"));
                Assert.Equal(10, chapter.info.GetMoney());
            }
        }

        static CurvySpline Spline(string name, List<GameObject> all, Transform parent, params Vector3[] points)
        {
            var spline = Add<CurvySpline>(name, all, parent);
            // One control point per position, placed at that local position under the spline.
            foreach (var p in points) Child("CP", spline.transform).AddComponent<CurvySplineSegment>().transform.localPosition = p;
            return spline;
        }

        [Fact]
        public void CustomersComeByCarOnTheShopSplinesShopAndGoBackWhenCalled()
        {
            var all = new List<GameObject>();
            var pool = Add<GameObjectPoolSys>("Pool", all);
            var car = Child("CarPrefab", null, false);
            all.Add(car);
            car.AddComponent<CurvySplineMove>();
            Child("NPCStandPos", car.transform);
            Child("Door", car.transform, false).AddComponent<Animator>();
            // The pool holds the same car prefab four times, so every car spawned is a copy of it.
            pool.allInOne.customCars.AddRange(new[] { car, car, car, car });
            var prefabs = Child("Prefabs", null, false);
            all.Add(prefabs);
            var shopper = Child("ShopperPrefab", prefabs.transform);
            shopper.AddComponent<NavMeshAgent>();
            shopper.AddComponent<Animator>();
            shopper.AddComponent<CustomerShoppingCom>();
            pool.ShopAllInOne.customer = shopper;
            pool.customerOffsets.AddRange(new[] { Child("Offset0", null).transform, Child("Offset1", null).transform });
            var roads = new GameObject("Roads");
            all.Add(roads);
            // Four return roads sit under one Roads object; the spawner lives on the first of
            // them.
            var back = Enumerable.Range(0, 4).Select(i => Spline("Back" + i, all, roads.transform, Vector3.zero, new Vector3(0, 0, 2))).ToList();
            var customers = back[0].gameObject.AddComponent<CustomerCom>();
            // Two 100-long shop roads that the cars drive along.
            customers.shopCurvys.Add(Spline("Shop0", all, null, Vector3.zero, new Vector3(0, 0, 100)));
            customers.shopCurvys.Add(Spline("Shop1", all, null, Vector3.zero, new Vector3(0, 0, 100)));
            try
            {
                Game.Step(1);
                var shops = customers.shopCurvys;
                // Waits at most 110 frames, 11 s, for the first car.
                Game.StepUntil(() => UnityEngine.Object.FindObjectsOfType<CurvySplineMove>().Length > 0, 110);
                var cars = UnityEngine.Object.FindObjectsOfType<CurvySplineMove>();
                // Exactly one shop road is marked as moving, and it is the one the first car
                // drives.
                Assert.True(shops.Single(s => s.MoveFirst) == cars.Single().Spline);
                Assert.Single(UnityEngine.Object.FindObjectsOfType<CustomerShoppingCom>());
                // Two cars more, so that two of the three share a shop spline: each moving spline
                // still goes on at the spawner's one speed.
                var create = typeof(CustomerCom).GetMethod("CreateCustomerCar", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                create.Invoke(customers, null);
                create.Invoke(customers, null);
                var used = Game.Private<List<int>>(customers, "curvyIndexList").Distinct().Select(i => shops[i]).ToList();
                Game.StepUntil(() => used.All(s => s.MoveFirst), 40);
                var before = used.Select(s => s._MoveTime).ToList();
                Game.Step();
                for (int i = 0; i < used.Count; i++)
                    Assert.Equal(before[i] + Game.Private<float>(customers, "carSpeed") * 0.1f, used[i]._MoveTime, 3);
                // At the slowest speed, 2, the 100-long road takes 50 s.
                Game.StepUntil(() => cars.Any(c => c.transform.Find("Door").gameObject.activeSelf), 600);
                Assert.True(UnityEngine.Object.FindObjectsOfType<CurvySplineMove>().Length >= 2);

                // Calling the cars back clears the moving mark on every shop road.
                AppEntry.Evt.FireEvent(Events.OnCustomerCarMoveBack);
                Assert.False(shops.Any(s => s.MoveFirst));
            }
            finally
            {
                all.ForEach(UnityEngine.Object.Destroy);
                // Cars and shoppers spawned from the pool are not in all, so they are found and
                // destroyed separately.
                UnityEngine.Object.FindObjectsOfType<CurvySplineMove>().ToList().ForEach(c => UnityEngine.Object.Destroy(c.gameObject));
                UnityEngine.Object.FindObjectsOfType<CustomerShoppingCom>().ToList().ForEach(c => UnityEngine.Object.Destroy(c.gameObject));
                Game.Step();
            }
        }

        // A slow keeper reaches the shopper long after the last shelf, and still bills.
        [Theory, InlineData(10f), InlineData(1f)]
        public void AShopperWalksTheShelvesAndItsShopkeeperFollowsAndBillsAtTheEnd(float keeperSpeed)
        {
            var all = new List<GameObject>();
            var pool = Add<GameObjectPoolSys>("Pool", all);
            pool.customerOffsets.Add(Child("Offset", null).transform);
            all.Add(pool.customerOffsets[0].gameObject);
            var row = new GameObject("Row");
            all.Add(row);
            // The till stands at (0, 0, 5) in the row.
            Child("BillPos", row.transform).transform.position = new Vector3(0, 0, 5);
            var shelves = Enumerable.Range(0, 2).Select(i => { var s = Add<GoodsShelvesCom>("Shelf" + i, all, row.transform); s.index = i; return s; }).ToList();
            // One frame lets the shelves place themselves: at different x, all left of -2.3.
            Game.Step();
            Assert.NotEqual(shelves[0].transform.localPosition.x, shelves[1].transform.localPosition.x);
            Assert.True(shelves.All(s => s.transform.localPosition.x < -2.3f));

            var keeperGo = new GameObject("Keeper");
            all.Add(keeperGo);
            keeperGo.AddComponent<NavMeshAgent>().speed = keeperSpeed;
            var keeper = keeperGo.AddComponent<ShopWorkerCom>();
            keeper.isShopKeeper = true;
            keeper.calculating = Child("Till", keeper.transform, false).AddComponent<CalculatingCom>();
            var shopper = new GameObject("Shopper");
            all.Add(shopper);
            shopper.AddComponent<NavMeshAgent>().speed = 10f;
            shopper.AddComponent<Animator>();
            var shopping = shopper.AddComponent<CustomerShoppingCom>();
            var rewards = new List<Reward>();
            Action<object[]> onReward = args => rewards.Add((Reward)args[0]);
            AppEntry.Evt.AddListener(Events.CreateRewards, onReward);
            try
            {
                // The shopper starts at (0, 0, -5) with the two shelves and the one keeper.
                shopping.Init(new Vector3(0, 0, -5), 0, Vector3.zero, shelves, new List<ShopWorkerCom> { keeper });
                Game.Step(3);
                Assert.False(shopping.IsFinished);
                // Waits at most 300 frames, 30 s, for the keeper to start billing.
                Game.StepUntil(() => keeper.billing, 300);
                Assert.True(shopping.IsFinished);
                // The keeper bills standing within 1.05 of the shopper, whatever its speed.
                Assert.True((keeper.transform.position - shopper.transform.position).magnitude <= 1.05f);
                // The bill raises exactly one reward event, of 1500.
                Assert.Equal(1500, rewards.Single().num);
            }
            finally
            {
                AppEntry.Evt.RemoveListener(Events.CreateRewards, onReward);
                all.ForEach(UnityEngine.Object.Destroy);
                Game.Step();
            }
        }

        [Fact]
        public void TheScarecrowShowsOnceItsMachineIsUnlockedTakesTheMapsPropTipsAndIsCollected()
        {
            using (var chapter = new Chapter(game))
            {
                var go = new GameObject("Scarecrow");
                go.SetActive(false);
                chapter.all.Add(go);
                var scarecrow = go.AddComponent<DaoCaoRen>();
                // The scarecrow's body starts hidden.
                scarecrow.Gobj = Child("Body", go.transform, false);
                go.SetActive(true);
                var prop = new PropInfo { PropId = (int)ePropId.Gem, PropNum = 1, ZsgId = 1 };
                PropShowPool.I.ShowList.Add(prop);
                var touches = new List<object[]>();
                Action<object[]> onTouch = args => touches.Add(args);
                AppEntry.Evt.AddListener(Events.PlayTouchParticle, onTouch);
                try
                {
                    // A level change of an unlocked machine shows the body and takes the map's
                    // prop out of the show list.
                    AppEntry.Evt.FireEvent(Events.OnMachineLvChange, new MachineModel(new MachineInfo { dataId = 9, lv = 1 }));
                    Assert.True(scarecrow.Gobj.activeSelf);
                    Assert.Empty(PropShowPool.I.ShowList);
                    Game.Step();
                    // One frame later the prop is marked picked.
                    Assert.Equal(STATUS_NODE.PICKED, prop.GetStatus());
                    // After 85 more frames, 8.5 s, the scarecrow's tip is on screen.
                    Game.Step(85);
                    Assert.Contains(UnityEngine.Object.FindObjectsOfType<TipPanelCom>(), t => t.InfoTxt.text.StartsWith("小助手"));
                    // The click collects the prop, resetting its status, and plays one touch
                    // particle.
                    scarecrow.OnClick();
                    Assert.Equal(STATUS_NODE.NONE, prop.GetStatus());
                    Assert.Single(touches);
                }
                finally
                {
                    AppEntry.Evt.RemoveListener(Events.PlayTouchParticle, onTouch);
                }
            }
        }

        [Fact]
        public void TheSupermarketOpensItsLevelPartsOnUnlockAndAClickSendsATutorialEvent()
        {
            using (var chapter = new Chapter(game))
            {
                var market = chapter.com.supermarketCom;
                DataStatic.player.playerInfo.supermarketInfo.IsUnlocked = true;
                // The update event hides the lock, shows the unlocked part and shows the unlock
                // signal.
                AppEntry.Evt.FireEvent(Events.UpdateSupermarketInfo);
                Assert.False(market.Lock[0].activeSelf);
                Assert.True(market.UnLock[0].activeSelf);
                Assert.True(market.unlockSignal.activeSelf);
                var tutorial = new List<object[]>();
                Action<object[]> onTutorial = args => tutorial.Add(args);
                AppEntry.Evt.AddListener(Events.OnTutorial, onTutorial);
                try
                {
                    market.OnClick();
                    // The click fires the tutorial event once, with 0 and 1.
                    Assert.Equal(new object[] { 0, 1 }, tutorial.Single());
                }
                finally
                {
                    AppEntry.Evt.RemoveListener(Events.OnTutorial, onTutorial);
                    DataStatic.player.playerInfo.supermarketInfo.IsUnlocked = false;
                }
            }
        }

        [Fact]
        public void TheWorkshopShowsItsCostsAndAClickPaysAndStartsItsUnlockOrPlaysTheUnlockEffect()
        {
            using (var chapter = new Chapter(game))
            {
                var shop = chapter.com.workShopCom;
                // The workshop's model is read from its private field to see its costs and unlock
                // state.
                var model = Game.Private<WorkShopModel>(shop, "_workShopMode");
                // The first stage's unlock costs 5000 money: a new player's 1000 pays nothing.
                Assert.Equal(5000, model.CostList.Single().PropNum);
                Assert.True(shop.propCom[0].moneySign.activeSelf);
                Assert.Same(model.CostList, shop.cost.costs);
                // The click pays nothing and leaves the stage locked.
                shop.OnClick();
                Game.Step(3);
                Assert.False(model.IsUnlocked());

                // With 5030 the click pays the 5000, leaves 30 and starts the unlock, swapping the
                // first stage's lock for its unlocked part.
                chapter.info.money = "5030";
                shop.OnClick();
                Game.Step(3);
                Assert.Equal(30, chapter.info.GetMoney());
                Assert.True(model.IsUnlocked());
                Assert.True(shop.UnLock[0].activeSelf);
                Assert.False(shop.Lock[0].activeSelf);

                shop.unlockEff = Child("eff", shop.transform, false).AddComponent<ParticleSystem>();
                shop.unlockSignal = Child("signal", shop.transform);
                shop.unlockBuild = Child("build", shop.transform);
                // Once the effect, signal and build parts are supplied, a click while unlocking
                // shows the effect and hides the signal.
                shop.OnClick();
                Assert.True(shop.unlockEff.gameObject.activeSelf);
                Assert.False(shop.unlockSignal.activeSelf);

                // Done, only the next stage's lock shows, at its cost; past the sixth stage the
                // last one's time stands.
                model.Unlocked();
                AppEntry.Evt.FireEvent(Events.RefreshWorkShop);
                // Locks come first, then unlocks: only the second stage's lock is shown.
                Assert.Equal(new[] { false, true, false, false, false, false }, shop.Lock.Concat(shop.UnLock).Select(o => o.activeSelf));
                Assert.Equal(10000, model.CostList.Single().PropNum);
                // Six more stages run through.
                for (int i = 0; i < 6; i++)
                {
                    model.StartUnlock();
                    model.Unlocked();
                }
                Assert.Equal(3600, model.GetMaxUnlockTime());
            }
        }

        [Fact]
        public void FiguresPlayEmojisAndManagersTheirClipsOnTheNpcEvents()
        {
            var all = new List<GameObject>();
            var manager = Manager("Manager", all);
            manager.anim = manager.gameObject.AddComponent<Animation>();
            var emoji = manager.gameObject.AddComponent<EmojiCom>();
            for (int i = 0; i < 2; i++) emoji.emojis.Add(Child("emoji" + i, manager.transform).AddComponent<ParticleSystem>());
            var receptionist = Add<ReceptionistCom>("Receptionist", all);
            receptionist.emoji = emoji;
            try
            {
                // No manager model is given; InitEvt subscribes to the NPC events that this test
                // fires.
                manager.Init((ManagerModel)null);
                manager.InitEvt();
                Game.Step();
                AppEntry.Evt.FireEvent(Events.NpcPlayRandomAnim);
                // The random event plays a clip whose name starts with idle_anim and exactly one
                // emoji; the idle event plays the plain idle clip.
                Assert.StartsWith("idle_anim", manager.anim.playing);
                Assert.Single(emoji.emojis.Where(e => e.isPlaying));
                AppEntry.Evt.FireEvent(Events.NpcPlayIdleAnim);
                Assert.Equal("idle", manager.anim.playing);

                emoji.emojis.ForEach(e => e.Stop());
                // After 31 frames, 3.1 s, the looping emoji has played exactly one emoji.
                emoji.PlayLoopRandomEmoji();
                Game.Step(31);
                Assert.Single(emoji.emojis.Where(e => e.isPlaying));
                emoji.emojis.ForEach(e => e.Stop());
                // The VIP appearance also plays exactly one emoji.
                receptionist.PlayVIPAppearedAnim();
                Assert.Single(emoji.emojis.Where(e => e.isPlaying));
            }
            finally
            {
                // Unsubscribes the manager from the NPC events before its objects are destroyed.
                manager.DestroyEvts();
                all.ForEach(UnityEngine.Object.Destroy);
                Game.Step();
            }
        }

        [Fact]
        public void AShadowLiesOnTheGroundBelowItsTargetAndShrinksWithHeight()
        {
            var all = new List<GameObject>();
            // The ground is a 10 × 1 × 10 box at the origin, so its top face is at y 0.5.
            var ground = Add<BoxCollider>("Ground", all);
            ground.tag = "Ground";
            ground.size = new Vector3(10, 1, 10);
            var target = new GameObject("Ball");
            all.Add(target);
            // The ball is 5.08 above the origin, at x 1 and z 1.
            target.transform.position = new Vector3(1, 5.08f, 1);
            var shadow = ShadowCom.CreateShadow(1f, target.transform, null);
            all.Add(shadow);
            try
            {
                // One frame places the shadow.
                Game.Step();
                // The shadow lies 0.05 above the ground's top face, at y 0.55, right under the
                // ball's x of 1.
                Assert.Equal(0.55f, shadow.transform.position.y, 3);
                Assert.Equal(1f, shadow.transform.position.x, 3);
                // At this height the shadow's scale has shrunk from 1 to between 0.99 and 0.995.
                Assert.InRange(shadow.transform.localScale.x, 0.99f, 0.995f);
            }
            finally
            {
                all.ForEach(UnityEngine.Object.Destroy);
                Game.Step();
            }
        }
    }
}
