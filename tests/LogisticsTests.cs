/*
 * Exercises the logistics components through Unity objects built in code: forklifts that carry
 * cases from supply piles to piles that need them, the warehouse forklift and its piles, the order
 * truck and van, a Curvy options query, and the state machine. Small static builders give each
 * object only the children and fields its component reads. Several builders keep the GameObject
 * inactive while those fields are attached, so the component's Awake and OnEnable see them when it
 * activates. Tests advance frames with Game.Step and Game.StepUntil, fire events through
 * AppEntry.Evt, and call a private handler by reflection. Most tests remove their listeners and
 * destroy their objects at the end, because every test in the "game" collection shares one Game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FluffyUnderware.Curvy;
using TMPro;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The "game" collection passes its shared Game to the constructor, so state left by one test
    /// is still there in the next.
    /// </summary>
    [Collection("game")]
    public class LogisticsTests
    {
        readonly Game game;

        public LogisticsTests(Game game)
        {
            this.game = game;
        }

        /// <summary>
        /// Builds a spline with one control point per position, in the order given: each point is a
        /// child GameObject with a CurvySplineSegment, placed at that local position under the
        /// spline.
        /// </summary>
        static CurvySpline Spline(string name, params Vector3[] points)
        {
            var spline = new GameObject(name).AddComponent<CurvySpline>();
            foreach (var p in points)
            {
                var cp = new GameObject("CP");
                cp.AddComponent<CurvySplineSegment>();
                cp.transform.SetParent(spline.transform);
                cp.transform.localPosition = p;
            }
            return spline;
        }

        /// <summary>
        /// Builds a forklift of type T with one child slot transform per case it can hold. The
        /// Animation, the AnimCom, the case prefab and the slots are all attached while the object
        /// is inactive, so the component starts with them in place. The first test expects capacity
        /// 6 from 6 slots.
        /// </summary>
        static T Forklift<T>(int slots) where T : ForkliftCom
        {
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            go.AddComponent<Animation>();
            var forklift = go.AddComponent<T>();
            forklift.anim = go.AddComponent<AnimCom>();
            forklift.casePrefab = new GameObject("Case");
            for (int i = 0; i < slots; i++)
            {
                var slot = new GameObject("Slot" + i);
                slot.transform.SetParent(go.transform);
                forklift.casePosList.Add(slot.transform);
            }
            go.SetActive(true);
            return forklift;
        }

        /// <summary>
        /// Makes an unlocked pile of the given type that holds num cases and has need as its
        /// model's need. When a spline is given, the forklift follows it to deliver to this pile.
        /// </summary>
        static BasePileCom Pile(eType type, int num, int need, CurvySpline spline = null)
        {
            var pile = new GameObject(type + "Pile").AddComponent<BasePileCom>();
            pile.type = type;
            pile.val.unlocked = true;
            pile.val.currentNum = num;
            pile.val.model.need = need;
            pile.spline = spline;
            return pile;
        }

        [Fact]
        public void AForkliftTakesFromTheNearestSupplyPileAndGivesUpToAPilesNeed()
        {
            var forklift = Forklift<ForkliftCom>(6);
            forklift.Init(new ForkliftModel(new ForkliftInfo { id = 1, lv = 1, isUnlocked = true }));
            Assert.Equal(6, forklift.GetCapacity());
            // The locked pile at x 1 is nearer than the supply at x 10, yet the forklift ends its
            // take trip at (10, 0, 0), the end of TakeB. So locked piles are passed over, and each
            // take pile is paired with the take spline at the same index.
            var supply = Pile(eType.suppile, 10, 0);
            var locked = Pile(eType.suppile, 50, 0);
            locked.val.unlocked = false;
            locked.transform.position = new Vector3(1, 0, 0);
            supply.transform.position = new Vector3(10, 0, 0);
            // The give pile lacks 3 of its need of 10 (currentNeed 7). The other pile lacks all
            // 10, and its own spline runs from (20, 0, 0) to (20, 0, 10).
            var give = Pile(eType.givepile, 0, 10, Spline("GiveSpline", new Vector3(10, 0, 0), new Vector3(10, 0, 10)));
            give.val.currentNeed = 7;
            var other = Pile(eType.givepile, 0, 10, Spline("OtherSpline", new Vector3(20, 0, 0), new Vector3(20, 0, 10)));
            other.transform.position = new Vector3(20, 0, 0);
            forklift.takePiles = new List<BasePileCom> { locked, supply };
            forklift.takeSplines = new List<CurvySpline> { Spline("TakeA", Vector3.zero, new Vector3(1, 0, 0)), Spline("TakeB", Vector3.zero, new Vector3(10, 0, 0)) };
            forklift.givePiles = new List<BasePileCom> { give, other };
            // One frame lets Start run on the new objects before the trigger handler is invoked.
            Game.Step();

            // OnTriggerStay is private, so it is called through reflection with a collider added
            // to the supply pile, as if the forklift stood in that pile's trigger. The first call
            // puts the forklift in its take state.
            var onTriggerStay = typeof(ForkliftCom).GetMethod("OnTriggerStay", BindingFlags.Instance | BindingFlags.NonPublic);
            onTriggerStay.Invoke(forklift, new object[] { supply.gameObject.AddComponent<BoxCollider>() });
            Assert.IsType<ForkliftTakeState>(forklift.GetState());
            // A second stay starts the drive along the take spline. When the take animation plays,
            // the forklift is at the spline's end.
            onTriggerStay.Invoke(forklift, new object[] { supply.GetComponent<BoxCollider>() });
            Game.StepUntil(() => forklift.GetComponent<Animation>().playing == ForkliftCom.TAKE_ANIM, 40);
            Assert.Equal(new Vector3(10, 0, 0), forklift.transform.position);

            // The take event loads min(capacity 6, supply 10) = 6 cases, which leaves 10 − 6 = 4
            // on the pile.
            forklift.anim.AnimEvt(ForkliftCom.TAKE_ANIM_EVT);
            Assert.Equal(4, supply.val.currentNum);
            Assert.Equal(6, forklift.GetCurrentCaseNum());
            // Once loaded, it switches to the give state without any further call and drives to
            // (10, 0, 10), the end of the give pile's spline.
            Game.StepUntil(() => forklift.GetState() is ForkliftGiveState, 40);
            Game.StepUntil(() => forklift.GetComponent<Animation>().playing == ForkliftCom.GIVE_ANIM, 40);
            Assert.Equal(new Vector3(10, 0, 10), forklift.transform.position);

            // The give event hands over only what the pile lacks: 10 − 7 = 3. So currentNeed
            // reaches 10, and 6 − 3 = 3 cases stay on the forklift.
            forklift.anim.AnimEvt(ForkliftCom.GIVE_ANIM_EVT);
            Assert.Equal(10, give.val.currentNeed);
            Assert.Equal((3, 3), (forklift.val.currentHold, forklift.GetCurrentCaseNum()));

            // The next trips: a pile holding fewer than shown loads what it holds, and goes to the
            // pile that still needs cases; an empty pile loads nothing.
            onTriggerStay.Invoke(forklift, new object[] { supply.GetComponent<BoxCollider>() });
            // The count is lowered after the trigger call and before the event. The forklift then
            // loads 2, so the pile's count at the moment the take event fires decides the load.
            supply.val.currentNum = 2;
            forklift.anim.AnimEvt(ForkliftCom.TAKE_ANIM_EVT);
            Assert.Equal(2, forklift.GetCurrentCaseNum());
            Game.StepUntil(() => forklift.GetState() is ForkliftGiveState, 40);
            forklift.anim.AnimEvt(ForkliftCom.GIVE_ANIM_EVT);
            // The give pile is already full, so these 2 cases go to the other pile, whose
            // currentNeed rises from 0 to 2.
            Assert.Equal(2, other.val.currentNeed);
            onTriggerStay.Invoke(forklift, new object[] { supply.GetComponent<BoxCollider>() });
            // The previous take emptied the supply, so this take loads nothing.
            forklift.anim.AnimEvt(ForkliftCom.TAKE_ANIM_EVT);
            Assert.Equal(0, forklift.GetCurrentCaseNum());
        }

        [Fact]
        public void AForkliftWhoseSupplyPilesAreAllLockedStaysAndIsFree()
        {
            using (game.NewPlayer())
            {
                var forklift = Forklift<ForkliftCom>(6);
                forklift.Init(new ForkliftModel(new ForkliftInfo { id = 1, lv = 1, isUnlocked = true }));
                var locked = Pile(eType.suppile, 10, 0);
                locked.val.unlocked = false;
                locked.transform.position = new Vector3(10, 0, 0);
                forklift.takePiles = new List<BasePileCom> { locked };
                forklift.takeSplines = new List<CurvySpline> { Spline("Take", Vector3.zero, new Vector3(10, 0, 0)) };
                // Slot 0 is marked occupied before the take. With no unlocked pile to drive to,
                // GoToTake must leave the forklift at the origin and release that slot.
                forklift.val.Occupy(0);
                forklift.GoToTake();
                Game.Step(5);
                Assert.Equal(Vector3.zero, forklift.transform.position);
                Assert.False(forklift.val.IsOccupied(0));
                UnityEngine.Object.Destroy(forklift.gameObject);
                UnityEngine.Object.Destroy(locked.gameObject);
            }
        }

        /// <summary>
        /// A control point whose only option turned on is Join. The test below gives it material 7
        /// through its metadata.
        /// </summary>
        class JoinPoint : CurvySplineSegment, IControlPointOption
        {
            public bool Align => false;
            public bool StopAlign => false;
            public bool Join => true;
            public CPAlignMode AlignMode => CPAlignMode.ControlPoint_Start;
        }

        [Fact]
        public void ASplinesOptionsFromAStartDistanceTakeTheirFirstValuesFromThePointsBeforeIt()
        {
            using (game.NewPlayer())
            {
                // Points at 0, 10, 20 and 30; the one at 20 sets material 7.
                var spline = Spline("Shape", Vector3.zero, new Vector3(10, 0, 0));
                var join = new GameObject("CP").AddComponent<JoinPoint>();
                join.transform.SetParent(spline.transform);
                join.transform.localPosition = new Vector3(20, 0, 0);
                join.Metadata["Material"] = 7;
                // The fourth point is positioned through GetChild(3) because it is the spline's
                // fourth child.
                new GameObject("CP").AddComponent<CurvySplineSegment>().transform.SetParent(spline.transform);
                spline.transform.GetChild(3).localPosition = new Vector3(30, 0, 0);
                // The query runs from distance 5 to 30, so it starts between the points at 0 and
                // 10. The material 0 and the step 10 that come back are taken from the point
                // before 5. The returned list begins with the point at 10, and the join at 20
                // carries material 7.
                var options = new FluffyUnderware.Curvy.Generator.CGDataRequestMetaCGOptions { Hash = "h" };
                var got = FluffyUnderware.Curvy.Generator.CGUtility.GetControlPointsWithOptions(options, spline, 5f, 30f, false, out int material, out float step);
                Assert.Equal((0, 10f), (material, step));
                Assert.Equal((10f, 20f, 7), (got[0].Distance, got[1].Distance, got[1].MaterialID));
                UnityEngine.Object.Destroy(spline.gameObject);
            }
        }

        [Fact]
        public void AForkliftShowsItselfWhenItsUnlockIsAnnounced()
        {
            var forklift = Forklift<ForkliftCom>(6);
            // Id 7 is what the unlock event below must match. The Init model leaves isUnlocked
            // false, so the body stays hidden until the announcement.
            forklift.id = 7;
            forklift.visual = new GameObject("Visual").transform;
            var body = new GameObject("Body");
            body.transform.SetParent(forklift.visual);
            body.SetActive(false);
            forklift.Init(new ForkliftModel(new ForkliftInfo { id = 1 }));
            // An unlock for id 6 leaves the body off; only an unlock for 7, this forklift's id,
            // turns it on.
            AppEntry.Evt.FireEvent(Events.OnForkliftUnlock, 6);
            Assert.False(body.activeSelf);
            AppEntry.Evt.FireEvent(Events.OnForkliftUnlock, 7);
            Assert.True(body.activeSelf);
            UnityEngine.Object.Destroy(forklift.gameObject);
        }

        /// <summary>
        /// Builds a warehouse pile under parent with three anchor children under PropTrans and one
        /// prefab per case kind. Everything is attached while the GameObject is inactive, so the
        /// component starts with it all in place.
        /// </summary>
        static WareHousePileCom WarehousePile(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            go.transform.SetParent(parent);
            var pile = go.AddComponent<WareHousePileCom>();
            pile.PropTrans = new GameObject("Anchors").transform;
            pile.PropTrans.SetParent(go.transform);
            for (int i = 0; i < 3; i++) new GameObject("Anchor" + i).transform.SetParent(pile.PropTrans);
            pile.cuttedPrefab = new GameObject("CutCase");
            pile.friedPrefab = new GameObject("FryCase");
            pile.packedPrefab = new GameObject("PackCase");
            go.SetActive(true);
            return pile;
        }

        [Fact]
        public void TheWarehouseForkliftTakesTheLinesCasesIntoThePilesAndTheChaptersWarehouseTakesSomeBackAndSwapsTheirLook()
        {
            var undo = new List<Action>();
            // told collects the arguments of each ChangeWareHouseProps firing. undo gathers the
            // actions that the finally block runs after the test.
            var told = Game.Listen(Events.ChangeWareHouseProps, undo);
            using (game.NewPlayer())
            {
                var warehouse = new GameObject("WareHouse").AddComponent<WarehouseCom>();
                // No slots are made. After GoToTake, AddedList stays empty and the cases end up in
                // the warehouse piles.
                var forklift = Forklift<WareHouseForkliftCom>(0);
                forklift.cuttedPrefab = new GameObject("Cut");
                forklift.cuttedPrefab.AddComponent<MeshFilter>();
                forklift.friedPrefab = new GameObject("Fry");
                forklift.friedPrefab.AddComponent<MeshFilter>();
                forklift.friedPrefab.AddComponent<MeshRenderer>();
                forklift.packedPrefab = new GameObject("Pack");
                forklift.giveWareHousePiles = new List<WareHousePileCom> { WarehousePile("P0", warehouse.transform), WarehousePile("P1", warehouse.transform), WarehousePile("P2", warehouse.transform) };
                // Five cases wait at the end of a line whose newest built machine is the cutter.
                var line = new GameObject("Line").AddComponent<LineCom>();
                line.machines.Add(new GameObject("Cutter").AddComponent<MachineCom>());
                // The cutter (dataId 2) is unlocked and the fryer (dataId 3) is not, which is why
                // the waiting cases count as Cutted.
                line.machines[0].model = new MachineModel(new MachineInfo { dataId = 2, isUnlocked = true });
                line.machines.Add(new GameObject("Fryer").AddComponent<MachineCom>());
                line.machines[1].model = new MachineModel(new MachineInfo { dataId = 3 });
                line.pileMachinesAnimationPositions = new PileMachinesAnimationPositions { point1 = new GameObject("Point1") };
                // Five Box children under point1 stand for the waiting cases, and curCarrierNum 5
                // matches them. After the haul, point1 has no children.
                for (int i = 0; i < 5; i++) new GameObject("Box").transform.SetParent(line.pileMachinesAnimationPositions.point1.transform);
                line.curCarrierNum = 5;
                forklift.takeLines.Add(line);
                Game.Step();
                try
                {
                    // One GoToTake moves all five: the line drops to 0, the warehouse records 5
                    // being taken, and the three piles get 2, 2 and 1. The Cutted good count
                    // becomes 5, and a single ChangeWareHouseProps firing switches the case
                    // prefab's mesh to the Cutted one.
                    forklift.GoToTake();
                    Assert.Equal(0, line.curCarrierNum);
                    Assert.Equal(5, warehouse.takingCase);
                    Assert.Empty(forklift.AddedList);
                    Assert.False(forklift.val.IsOccupied(0));
                    Assert.Equal(new[] { 2, 2, 1 }, forklift.giveWareHousePiles.Select(p => p.curCarrierNum));
                    Assert.Equal(5, GoodsManager.Inst.GetGoodNum((int)ePropId.Cutted));
                    Assert.Equal(new object[] { ePropId.Cutted, eTransformType.Cutted, 1 }, told.Single());
                    Assert.Equal("Cutted", forklift.cuttedPrefab.GetComponent<MeshFilter>().mesh.name);
                    // The cases reach the piles over several frames, so the loop waits until all
                    // five are counted there.
                    Game.StepUntil(() => forklift.giveWareHousePiles.Sum(p => p.GetCaseNum(ePropId.Cutted)) == 5, 30);
                    Assert.Equal(0, line.pileMachinesAnimationPositions.point1.transform.childCount);
                    // Nothing waits: the forklift takes nothing more.
                    forklift.GoToTake();
                    Assert.Equal(5, GoodsManager.Inst.GetGoodNum((int)ePropId.Cutted));

                    // TakeObj with a count of 5 fills AddedList; its fifth entry sits at local
                    // (0.3, 0.4, -0.5).
                    forklift.TakeObj(null, 5, ePropId.Cutted);
                    Assert.Equal(new Vector3(0.3f, 0.4f, -0.5f), forklift.AddedList[4].transform.localPosition);
                    Assert.Equal(1, forklift.GetCurrentCaseNum());
                    // After Take(5) and then Give(4), AddedList holds 4 objects, and the piles'
                    // model caseNum values read 2, 3 and 1.
                    forklift.Take(5);
                    forklift.Give(4);
                    Assert.Equal(4, forklift.AddedList.Count);
                    Assert.Equal(new[] { 2, 3, 1 }, forklift.giveWareHousePiles.Select(p => p.model.caseNum));

                    // Firing the event directly with Fried swaps both the fried prefab's mesh and
                    // its material to the Fried ones.
                    AppEntry.Evt.FireEvent(Events.ChangeWareHouseProps, ePropId.Fried, eTransformType.Fried, 1);
                    Assert.Equal("Fried", forklift.friedPrefab.GetComponent<MeshFilter>().mesh.name);
                    Assert.Equal("Fried", forklift.friedPrefab.GetComponent<MeshRenderer>().material.name);
                }
                finally
                {
                    undo.ForEach(u => u());
                    UnityEngine.Object.Destroy(forklift.gameObject);
                    UnityEngine.Object.Destroy(warehouse.gameObject);
                    UnityEngine.Object.Destroy(line.gameObject);
                }
            }
        }

        [Fact]
        public void AWarehousePileAddsCasesOneAtATimeHandsThemOnConvertsAndClears()
        {
            var pile = WarehousePile("Pile", null);
            Game.Step();
            int changes = 0;
            pile.onPileNumChangeCb = p => changes++;
            // Two receives bring in 1 and then 3 cases. The pile still accepts more, and its
            // change callback fires once per receive, so changes reaches 2 when it holds 4.
            pile.WareHouseReceive(1, ePropId.Cutted, Vector3.zero);
            pile.WareHouseReceive(3, ePropId.Cutted, Vector3.zero);
            Assert.True(pile.CanReceive());
            Game.StepUntil(() => changes == 2, 20);
            Assert.Equal(4, pile.GetCaseNum(ePropId.Cutted));

            bool handed = false;
            // Taking one Cutted case toward (0, 0, 5) returns the moved object. Once handed over,
            // it rests at (0, 0.07, 5), 0.07 above the target, and the pile is down to 3.
            var taken = pile.WareHouseTakeAway(new PropInfo { PropId = (int)ePropId.Cutted, PropNum = 1 }, new Vector3(0, 0, 5), () => handed = true, null);
            Game.StepUntil(() => handed, 20);
            Assert.Single(taken);
            Assert.Equal(new Vector3(0, 0.07f, 5), taken[0].transform.position);
            Assert.Equal(3, pile.GetCaseNum(ePropId.Cutted));

            // A pile that goes while it adds lets the others add again.
            var gone = WarehousePile("Gone", null);
            Game.Step();
            gone.WareHouseReceive(1, ePropId.Cutted, Vector3.zero);
            // gone is destroyed while its case is still being added. One frame later, the receive
            // on pile completes and brings it back to 4.
            UnityEngine.Object.Destroy(gone.gameObject);
            Game.Step();
            pile.WareHouseReceive(1, ePropId.Cutted, Vector3.zero);
            Game.StepUntil(() => pile.GetCaseNum(ePropId.Cutted) == 4, 20);

            // ChangeProp moves all 4 cases from the Cutted count to the Packed count.
            pile.ChangeProp(ePropId.Cutted, ePropId.Packed);
            Assert.Equal(0, pile.GetCaseNum(ePropId.Cutted));
            Assert.Equal(4, pile.GetCaseNum(ePropId.Packed));
            var cases = pile.pileCases[ePropId.Packed].ToList();
            // ClearPile zeroes the count at once, while the case objects are destroyed by the next
            // frame, which Unity's overloaded == null shows.
            pile.ClearPile();
            Assert.Equal(0, pile.GetCaseNum());
            Game.Step();
            Assert.All(cases, c => Assert.True(c == null));
            UnityEngine.Object.Destroy(pile.gameObject);
        }

        /// <summary>
        /// Builds a van whose anim is the Animation on its own GameObject, with a progress text, a
        /// finish icon and two order slots. Each slot holds a GridProgressCom child whose target is
        /// the slot's goal.
        /// </summary>
        static OrderTruckCom Van(string name)
        {
            var go = new GameObject(name);
            go.AddComponent<Animation>();
            var van = go.AddComponent<OrderTruckCom>();
            van.anim = go.GetComponent<Animation>();
            van.progressTxt = new GameObject("Progress").AddComponent<TextMeshPro>();
            van.finishIcon = new GameObject("Finish");
            for (int i = 0; i < 2; i++)
            {
                var slot = new GameObject("Slot" + i);
                new GameObject("Grid").AddComponent<GridProgressCom>().transform.SetParent(slot.transform);
                van.slots.Add(slot);
            }
            return van;
        }

        /// <summary>
        /// Builds the spline manager with two groups. The order truck group holds a root spline
        /// along z to 10 and two children with two grandchildren each. The van group holds an In
        /// spline to z 2 and an Out spline to z 6.
        /// </summary>
        static CurvyMgrCom Splines()
        {
            var cms = new GameObject("Curvy").AddComponent<CurvyMgrCom>();
            cms.orderTruckRelated = new GameObject("OrderTruck").AddComponent<CurvySplineGroup>();
            cms.orderTruckRelated.Splines.Add(Spline("Root", Vector3.zero, new Vector3(0, 0, 10)));
            for (int i = 0; i < 2; i++)
            {
                var child = new GameObject("Child" + i);
                child.transform.SetParent(cms.orderTruckRelated.transform);
                for (int j = 0; j < 2; j++) new GameObject("Grand" + j).transform.SetParent(child.transform);
            }
            cms.vanSplineGroup = new GameObject("Van").AddComponent<CurvySplineGroup>();
            cms.vanSplineGroup.Splines.Add(Spline("In", Vector3.zero, new Vector3(0, 0, 2)));
            cms.vanSplineGroup.Splines.Add(Spline("Out", Vector3.zero, new Vector3(0, 0, 2), new Vector3(0, 0, 4), new Vector3(0, 0, 6)));
            return cms;
        }

        [Fact]
        public void TheOrderTruckTakesAnOrderShowsItsGoodsLoadsThemFromAPileOnArrivalAndDeliversItForItsWorth()
        {
            using (game.NewPlayer())
            {
                var cms = Splines();
                var camera = new GameObject("Camera").AddComponent<CameraCom>();
                var boxes = new GameObject("Boxes").AddComponent<PackPropCollectionCom>();
                var go = new GameObject("OrderTruckRoot");
                go.SetActive(false);
                var root = go.AddComponent<OrderTruckRootCom>();
                root.truck = Van("Waiting");
                root.currentTruck = Van("Current");
                var packed = WarehousePile("Packed", null);
                packed.goodsType = (int)ePropId.Packed;
                var fried = WarehousePile("Fried", null);
                fried.goodsType = (int)ePropId.Fried;
                root.wareHouses.Add(packed);
                root.wareHouses.Add(fried);
                // The chapter sets the piles up before Start does.
                root.InitPiles();
                go.SetActive(true);
                var fired = new List<Events>();
                var listened = new[] { Events.FollowTruck, Events.OnOrderSlotUpdate, Events.TruckLoaded, Events.UpdateOrderStage };
                // Each handler records which of the four events fired. Keeping the delegates lets
                // the finally block remove exactly these listeners.
                var handlers = listened.Select(e => (e, h: (Action<object[]>)(args => fired.Add(e)))).ToList();
                handlers.ForEach(x => AppEntry.Evt.AddListener(x.e, x.h));
                try
                {
                    Game.Step();
                    packed.WareHouseReceive(3, ePropId.Packed, Vector3.zero);
                    Game.StepUntil(() => packed.GetCaseNum(ePropId.Packed) == 3, 20);
                    // An order for 3 Packed cases, which the pile already holds.
                    var order = new OrderInfo { TargetProp = new PropInfo { PropId = (int)ePropId.Packed, PropNum = 3 } };
                    UserDataManager.Inst.GetData().AllOrders.Add(order);
                    var waiting = root.truck;
                    // ReceiveOrder makes the waiting truck current, aims only the Packed pile at
                    // 3, lights one slot with target 3, tells the camera to follow the truck and
                    // stop moving, and refuses further orders until the truck can receive again.
                    root.ReceiveOrder(order);
                    Assert.Same(waiting, root.currentTruck);
                    Assert.Equal(OrderStage.Has, order.GetStage());
                    Assert.Equal(3, packed.targetCarrierNum);
                    Assert.Equal(0, fried.targetCarrierNum);
                    Assert.True(root.truck.slots[0].activeSelf);
                    Assert.False(root.truck.slots[1].activeSelf);
                    Assert.Equal(3, root.truck.slots[0].GetComponentInChildren<GridProgressCom>().target);
                    Assert.Contains(Events.FollowTruck, fired);
                    Assert.False(camera.canMove);
                    Assert.False(root.CanReceive());

                    // Dropping the model count to 2 and updating fires UpdateOrderStage exactly
                    // once, and the order's Value follows it to 2.
                    packed.model.caseNum = 2;
                    fired.Clear();
                    packed.UpdateStatus();
                    Assert.Single(fired, Events.UpdateOrderStage);
                    Assert.Equal(2, order.Value);
                    // After OrderNumChange the pile's target reads 6, twice the order's 3, and
                    // CancelOrder brings it back to 3.
                    AppEntry.Evt.FireEvent(Events.OrderNumChange, order);
                    Assert.Equal(6, packed.targetCarrierNum);
                    AppEntry.Evt.FireEvent(Events.CancelOrder, order);
                    Assert.Equal(3, packed.targetCarrierNum);

                    // Arrived, the truck takes the order's cases from the pile; loaded, it leaves,
                    // and where it ends the order is gone and paid: three packs at the packer's 10.
                    Game.StepUntil(() => root.CanReceive(), 80);
                    Game.StepUntil(() => fired.Contains(Events.TruckLoaded), 30);
                    Assert.Equal(0, packed.GetCaseNum(ePropId.Packed));
                    Assert.Contains(Events.OnOrderSlotUpdate, fired);
                    var chapter = DataStatic.player.CurrentChapter();
                    // Money is read after loading, so the 30 gained comes only from the delivery.
                    var money = chapter.GetMoney();
                    Game.StepUntil(() => root.targetOrder == null, 30);
                    Assert.Equal(money + 30, chapter.GetMoney());
                    Assert.DoesNotContain(order, UserDataManager.Inst.GetData().AllOrders);
                }
                finally
                {
                    handlers.ForEach(x => AppEntry.Evt.RemoveListener(x.e, x.h));
                    foreach (var o in new UnityEngine.Object[] { go, cms.gameObject, camera.gameObject, boxes.gameObject, packed.gameObject, fried.gameObject })
                        UnityEngine.Object.Destroy(o);
                }
                // Gone, the truck hears no more of the order stages.
                Game.Step();
                // Value 7 is unchanged after the firing, so the destroyed truck's handler no
                // longer acts on the event.
                var stage = new OrderInfo { Value = 7 };
                AppEntry.Evt.FireEvent(Events.UpdateOrderStage, stage);
                Assert.Equal(7, stage.Value);
            }
        }

        [Fact]
        public void TheVanShowsProgressOpensOnATapAndLeavesToCompleteTheOrder()
        {
            var cms = Splines();
            var boxes = new GameObject("Boxes").AddComponent<PackPropCollectionCom>();
            var van = Van("Van");
            van.CollisionsCom = new GameObject("Collisions").AddComponent<CollisionsCom>();
            van.CollisionsCom.transform.SetParent(van.transform);
            bool completed = false;
            try
            {
                // Progress shows as current/target in white at size 60, here 3/10. The finish icon
                // stays off while the order is unfinished.
                van.SetProgress(3, 10);
                Assert.Equal("<color=#FFFFFF><size=60>3/10</size></color>", van.progressTxt.text);
                Assert.False(van.finishIcon.activeSelf);

                // A tap on the collision child plays the door-opening clip already set to its end
                // time, so the doors show open at once. The box collection is hidden.
                van.CollisionsCom.OnPointerClick(null);
                Assert.Equal("van_opendoor_anim", van.anim.playing);
                Assert.Equal(van.anim["van_opendoor_anim"].length, van.anim["van_opendoor_anim"].time);
                Assert.False(boxes.gameObject.activeSelf);

                // After adding 4 Packed cases, CurrentCaseNum reads 4 while currentCases.PropNum
                // reads 1.
                van.AddCase(ePropId.Packed, 4);
                Assert.Equal(4, van.CurrentCaseNum());
                Assert.Equal(1, van.currentCases.PropNum);
                // A saved collection count of 5 under the boxes' key is reset to 0, along with
                // collectionNumber, when the van completes the order.
                PlayerPrefs.SetInt(boxes.GetPropInfoDataKey(), 5);
                van.FinishLoadAndGo();
                // The callback is assigned after FinishLoadAndGo and still fires, so it is read
                // only on arrival. For the first frames the doors stay open; the van then finishes
                // and plays the closing clip.
                van.onArrivePointCb = () => completed = true;
                Game.Step(5);
                Assert.False(van.finisheOrder);
                Assert.Equal("van_opendoor_anim", van.anim.playing);
                Game.StepUntil(() => van.finisheOrder, 20);
                Assert.True(completed);
                Game.Step(3);
                Assert.Equal("van_closedoor_anim", van.anim.playing);
                Assert.Equal(0, PlayerPrefs.GetInt(boxes.GetPropInfoDataKey()));
                Assert.Equal(0, boxes.collectionNumber);
            }
            finally
            {
                UnityEngine.Object.Destroy(cms.gameObject);
                UnityEngine.Object.Destroy(boxes.gameObject);
                UnityEngine.Object.Destroy(van.gameObject);
            }
        }

        /// <summary>
        /// Counts how often the machine enters, runs and exits the state.
        /// </summary>
        class CountedState : BaseState
        {
            public int enters, exits, runs;
            public override void Enter() => enters++;
            public override void Execute() => runs++;
            public override void Exit() => exits++;
        }

        [Fact]
        public void AStateMachineEntersARequestedStateUnlessItsPriorityIsLower()
        {
            var fsm = new FSM();
            var entered = new List<BaseState>();
            fsm.stateEnters.Add(entered.Add);
            var a = new CountedState();
            var b = new CountedState();
            var c = new CountedState();
            // An Update with no state set must not fail.
            fsm.Update();
            // ChangeState at priority 2 takes effect at the next Update.
            fsm.ChangeState(a, 2);
            fsm.Update();
            Assert.Same(a, fsm.GetCurrentState());
            // A next state at priority 1 is below the current 2, so Update keeps a and leaves b
            // waiting as the next state.
            fsm.SetNextState(b, 1);
            fsm.Update();
            Assert.Same(a, fsm.GetCurrentState());
            Assert.Same(b, fsm.GetNextState());
            // Priority 2 equals the current one and is accepted. By then a has run in two Updates
            // and exited once, and the enter callbacks saw only a and c.
            fsm.ChangeState(c, 2);
            fsm.Update();
            Assert.Same(c, fsm.GetCurrentState());
            Assert.Equal((1, 1, 2), (a.enters, a.exits, a.runs));
            Assert.Equal(new BaseState[] { a, c }, entered);
            // No frame passes between the switch and this check, so the recorded enter time equals
            // Time.time exactly.
            Assert.Equal(Time.time, fsm.GetLastStateEnterTime(c));
        }
    }
}
