/*
 * Drives trucks, harvesters, the warehouse, the factory and the VIP car through the running engine
 * on small hand-built scenes. Farm assembles a field with its roads, a warehouse with an unload
 * place, a factory, a harvester and a truck. Each test initialises models, steps frames and
 * asserts states, positions and loads. Follows checks that a car body trails its chase point.
 * Objects are destroyed in Farm.Dispose or in finally blocks, and a frame is then stepped so the
 * next test starts from an empty scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Reflection;
using FluffyUnderware.Curvy;
using PririTo;
using TMPro;
using UnityEngine;
using Xunit;
using Vector3 = UnityEngine.Vector3;

namespace Program.Tests
{
    [Collection("game")]
    public class FieldTests
    {
        readonly Game game;

        public FieldTests(Game game)
        {
            this.game = game;
        }

        /// <summary>
        /// Each control point is a child GameObject with a CurvySplineSegment, and its position is
        /// local to the spline. A null parent leaves the spline at the scene root.
        /// </summary>
        static CurvySpline Spline(string name, Transform parent, params Vector3[] points)
        {
            var spline = new GameObject(name).AddComponent<CurvySpline>();
            spline.transform.SetParent(parent);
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
        /// A field with its road, warehouse (its unload place and the place's road) and factory, its
        /// harvester and a truck on the road; the engine's triggers.
        /// </summary>
        sealed class Farm : IDisposable
        {
            public PotatoFieldCom field;
            public HarvesterCom harvester;
            public TransportTruckCom truck;
            public WarehouseCom warehouse;
            /// <summary>
            /// Every root object the Farm made, destroyed in Dispose. Children such as the
            /// warehouse, which sits under the field, go with their parent.
            /// </summary>
            readonly List<GameObject> all = new List<GameObject>();

            public Farm(int fieldId)
            {
                field = new GameObject("Field").AddComponent<PotatoFieldCom>();
                field.id = fieldId;
                field.exitPosCount = 2;
                // Seven points along z at 0, 10, 20 … 60.
                var road = Spline("Road", null, Enumerable.Range(0, 7).Select(i => new Vector3(0, 0, 10 * i)).ToArray());
                field.liners.Add(new FieldLiner { Spline = road });
                field.truckEnterPos = new GameObject("Enter").AddComponent<FieldEnterPos>();
                // At z 12, the enter point lies just past the road's control point with index 1,
                // which is at z 10.
                field.truckEnterPos.transform.localPosition = new Vector3(0, 0, 12);
                field.truckEnterPos.indexInCurve = 1;
                warehouse = new GameObject("Warehouse").AddComponent<WarehouseCom>();
                warehouse.transform.SetParent(field.transform);
                // A straight exit road from the origin to x 15. The first test checks that a truck
                // drives a copy of it rather than this spline.
                warehouse.exitTruckSpl = Spline("Exit", null, Vector3.zero, new Vector3(5, 0, 0), new Vector3(10, 0, 0), new Vector3(15, 0, 0));
                warehouse.positionTruckDrive = Spline("Drive", null, Vector3.zero, new Vector3(0, 0, 5));
                var place = new GameObject("Place").AddComponent<TruckPosCom>();
                place.t = place.transform;
                place.transform.position = new Vector3(7, 0, 3);
                // The box collider gives the truck's trigger something to meet when it reaches the
                // place.
                place.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
                var unload = new GameObject("Unload");
                new GameObject("Label").AddComponent<RectUI>().transform.SetParent(unload.transform);
                // Six points from x 7 to x 17 at z 3, starting at the place. The road is parented
                // under an object that holds a RectUI label.
                warehouse.unloadPlaces.Add(new UnloadPlace { truckPosCom = place, unloadSpl = Spline("UnloadRoad", unload.transform, Enumerable.Range(0, 6).Select(i => new Vector3(7 + 2 * i, 0, 3)).ToArray()) });
                field.factory = new GameObject("Factory").AddComponent<FactoryCom>();
                field.factory.factoryCartPos = new GameObject("Cart").transform;
                // The cart position and the animation's t2 start hidden, and the unload test
                // checks that they turn on.
                field.factory.factoryCartPos.gameObject.SetActive(false);
                var factoryAnim = new GameObject("FactoryAnim").AddComponent<AnimCom>();
                factoryAnim.transform.SetParent(field.factory.transform);
                factoryAnim.anims.Add(new AnimCom.AnimItem { name = "sp_anim", t2 = new GameObject("Cart2").transform });
                factoryAnim.anims[0].t2.gameObject.SetActive(false);

                harvester = new GameObject("Harvester").AddComponent<HarvesterCom>();
                harvester.@field = field;
                harvester.harvesterModel = new HarvesterModel(new HarvesterInfo { id = 1 });

                truck = Truck(road);
                all.AddRange(new[] { field.gameObject, road.gameObject, warehouse.exitTruckSpl.gameObject, warehouse.positionTruckDrive.gameObject, place.gameObject, unload, field.truckEnterPos.gameObject, harvester.gameObject, new GameObject("Triggers").AddComponent<Triggers>().gameObject });
            }

            /// <summary>A truck on the road, for the field's harvester.</summary>
            public TransportTruckCom Truck(CurvySpline road)
            {
                var go = new GameObject("Truck");
                // The truck is kept inactive until its components and fields are set, because
                // Unity runs Awake and OnEnable only when it becomes active.
                go.SetActive(false);
                go.AddComponent<Animation>();
                var truck = go.AddComponent<TransportTruckCom>();
                truck.animCom = go.AddComponent<AnimCom>();
                go.AddComponent<WarehouseTriggerCom>().warehouse = warehouse;
                go.AddComponent<BoxCollider>();
                // The chase point is a separate object moving along the spline, and the truck body
                // follows it.
                truck.SplineCtrlCom = new GameObject("Chased").AddComponent<SplineCtrlCom>();
                truck.SplineCtrlCom.Spline = road;
                truck.currentField = field;
                truck.targetHarvester = harvester;
                go.SetActive(true);
                all.AddRange(new[] { go, truck.SplineCtrlCom.gameObject });
                return truck;
            }

            public void Dispose()
            {
                // Unity destroys objects at the end of the frame, so the Step lets the destruction
                // happen before the next test.
                all.ForEach(UnityEngine.Object.Destroy);
                Game.Step();
            }
        }

        /// <summary>The body keeps its distance from its chase point (which moves on after it in a frame), facing it.</summary>
        static void Follows(BaseCarCom car, float distance)
        {
            // The upper bound allows for 0.71 of extra distance, because the chase point moves on
            // after the body within a frame. A dot product of at least 0.9 means the body faces
            // within about 26 degrees of its chase point.
            var to = car.SplineCtrlCom.transform.position - car.transform.position;
            Assert.InRange(to.magnitude, distance - 0.01f, distance + 0.71f);
            Assert.InRange(Vector3.Dot(car.transform.forward, to.normalized), 0.9f, 1.01f);
        }

        [Fact]
        public void ATruckTakesTheHarvestUnloadsAtItsPlaceComesBackAndOnlyThenIsTheExitPlaceFreeAgain()
        {
            using (var farm = new Farm(1))
            {
                // One exit place; this truck comes in on the field's second road.
                farm.field.exitPosCount = 1;
                // Road1 has the same points as road, but as the field's second liner it has index
                // 1, which currentFieldLineId reports later.
                var road1 = Spline("Road1", farm.field.transform, Enumerable.Range(0, 7).Select(i => new Vector3(0, 0, 10 * i)).ToArray());
                farm.field.liners.Add(new FieldLiner { Spline = road1 });
                farm.truck.SplineCtrlCom.Spline = road1;
                farm.truck.Init(new TransportTruckModel(new TransportTruckInfo { id = 1 }));
                Assert.IsType<TransportTruckFindFreeFieldState>(farm.truck.StateObj);
                // The truck starts in the find-free-field state, and after 8 frames its body has
                // moved 0.5 to 5 along z.
                Game.Step(8);
                Assert.InRange(farm.truck.transform.localPosition.z, 0.5f, 5f);
                Game.StepUntil(() => farm.truck.StateObj is TransportTruckGoOutFieldState, 60);
                // What the harvester made meanwhile (5 a second) went into the truck that reserved
                // the place, and left the harvester.
                var harvest = farm.harvester.harvesterModel;
                // The range allows for how many frames pass before the truck goes out.
                Assert.InRange(farm.truck.model.currentPotatoNum, 5, 9);
                Assert.True(harvest.currentPotatoNum < farm.truck.model.currentPotatoNum);
                // bossTruckIds holds 0 while this truck has reserved the place.
                Assert.Equal(new[] { 0 }, farm.field.bossTruckIds);
                Assert.Equal(1, farm.truck.currentFieldLineId);
                // Its chase point goes on along the road from the enter point.
                Game.Step();
                // The chase point lies around the enter point at z 12.
                Assert.InRange(farm.truck.SplineCtrlCom.transform.position.z, 10f, 14f);

                // A second truck finds the place taken and waits at the enter point, while the
                // first leaves on the road it came in on, its body behind its chase point.
                var second = farm.Truck(farm.field.liners[0].Spline);
                second.Init(new TransportTruckModel(new TransportTruckInfo { id = 2 }));
                Game.Step(30);
                Assert.IsType<TransportTruckFindFreeFieldState>(second.StateObj);
                // The second truck's chase point stays at the enter point, between z 10 and 11,
                // while the place is taken.
                Assert.InRange(second.SplineCtrlCom.transform.position.z, 10f, 11f);
                Assert.Same(road1, farm.truck.SplineCtrlCom.Spline);
                Follows(farm.truck, 1f);

                // It leaves on its own copy of the exit road, whose end is its place.
                Game.StepUntil(() => farm.truck.StateObj is TransportTruckGoOutFieldState && farm.truck.SplineCtrlCom.Spline != road1, 80);
                var exit = farm.truck.SplineCtrlCom.Spline;
                Assert.NotSame(farm.warehouse.exitTruckSpl, exit);
                // The copy's last two points are moved onto the place at (7, 0, 3), and the
                // warehouse's own exit road keeps its points. This is why each truck needs its own
                // copy.
                Assert.Equal(new Vector3(7, 0, 3), exit[2].globalPosition);
                Assert.Equal(new Vector3(7, 0, 3), exit[3].globalPosition);
                Assert.NotEqual(new Vector3(7, 0, 3), farm.warehouse.exitTruckSpl[2].globalPosition);
                Assert.Same(farm.warehouse, farm.truck.GetComponent<WarehouseTriggerCom>().warehouse);
                // Meeting its place, the truck unloads along the place's road while the second still
                // waits; then it drives its road back, and the place is the second's.
                Game.StepUntil(() => farm.truck.SplineCtrlCom.Spline == farm.warehouse.unloadPlaces[0].unloadSpl, 40);
                Assert.IsType<TransportTruckUnloadPotatoState>(farm.truck.StateObj);
                // Unloading empties the load while the second truck is still waiting.
                Game.StepUntil(() => farm.truck.model.currentPotatoNum == 0, 40);
                Assert.IsType<TransportTruckFindFreeFieldState>(second.StateObj);
                // followCar is read before the truck returns. One frame after the return it is
                // destroyed, and Unity's == null is true for destroyed objects.
                var follow = farm.truck.followCar;
                Game.StepUntil(() => farm.truck.StateObj is TransportTruckFindFreeFieldState, 30);
                Assert.Same(road1, farm.truck.SplineCtrlCom.Spline);
                // The shared exit road still starts at the origin, so the copy's changes never
                // reached it.
                Assert.Equal(Vector3.zero, farm.warehouse.exitTruckSpl[0].globalPosition);
                Game.Step();
                Assert.True(follow == null);
                // Once the place is free, the second truck goes out within 5 frames.
                Game.StepUntil(() => second.StateObj is TransportTruckGoOutFieldState, 5);
                // The harvester filled up to the most it holds while the second waited.
                Assert.Equal(harvest.maxPotatoNum, second.model.currentPotatoNum);
            }
        }

        [Fact]
        public void TheBossFieldsTruckGoesStraightToTheWarehouseWithItsLoadAndComesBack()
        {
            using (game.NewPlayer())
            using (var farm = new Farm(1))
            {
                // The field and the truck as a new player's chapter has them.
                var chapter = new ChapterModel(DataStatic.player.CurrentChapter());
                farm.harvester.@field = null;
                // The field is initialised with the chapter's boss field, so the truck uses the
                // boss path.
                farm.field.Init(chapter.potatoFields.Single(f => f.GetId() == GAME_VALUE.BOSS_FIELD_ID));
                var model = chapter.transportTrucks[1];
                model.currentPotatoNum = 8;
                farm.truck.Init(model);
                // On the boss field, Init puts the truck on the warehouse's drive road and hands
                // its 8 potatoes to takingCase at once, leaving the model at 0.
                Assert.Same(farm.warehouse.positionTruckDrive, farm.truck.SplineCtrlCom.Spline);
                Assert.Equal(8, farm.warehouse.takingCase);
                Assert.Equal(0, model.currentPotatoNum);
                // Its body drives toward the drive's end; it does not turn into the field on the way.
                Game.Step(7);
                // The drive road runs from z 0 to z 5. After 7 frames the body is between z 3 and
                // 5, and no field has been reserved.
                Assert.InRange(farm.truck.transform.position.z, 3f, 5f);
                Assert.Empty(farm.field.bossTruckIds);
                // At the end it comes back and drives it again with its next load.
                Game.Step(2);
                // Two frames later the chase point is back near the drive's start, and the truck
                // is looking for work again.
                Assert.InRange(farm.truck.SplineCtrlCom.transform.position.z, 0f, 1.5f);
                Assert.IsType<TransportTruckFindFreeFieldState>(farm.truck.StateObj);
            }
        }

        [Fact]
        public void ATruckUnloadsAtItsPlaceAndItsClipShowsTheCoinsAndTheFactoryCarts()
        {
            using (var farm = new Farm(1))
            {
                farm.truck.Init(new TransportTruckModel(new TransportTruckInfo { id = 1 }) { currentPotatoNum = 12 });
                Game.Step();
                var root = new GameObject("UnloadRoot");
                var label = new GameObject("Label").AddComponent<RectUI>();
                label.text3d = new GameObject("Text").AddComponent<TextMeshPro>();
                label.text3d.transform.SetParent(label.transform);
                label.transform.SetParent(root.transform);
                label.gameObject.SetActive(false);
                // The unload road runs along x 3 from z 0 to z 8, and its label carries a
                // TextMeshPro child for the coin text.
                var unload = Spline("Unload", root.transform, new Vector3(3, 0, 0), new Vector3(3, 0, 2), new Vector3(3, 0, 4), new Vector3(3, 0, 6), new Vector3(3, 0, 8));
                var enterPos = farm.field.liners[0].Spline[0];
                // The enter point is moved onto the unload road's first point.
                enterPos.transform.position = new Vector3(3, 0, 0);

                farm.truck.UnloadPotatos(enterPos, unload);
                // The test waits up to 40 frames for the unload clip. By then the 12 potatoes have
                // left the truck.
                Game.StepUntil(() => farm.truck.GetComponent<Animation>().playing == TransportTruckCom.UNLOAD_POTATO_ANIM, 40);
                Assert.Equal(0, farm.truck.model.currentPotatoNum);
                Game.Step();
                Follows(farm.truck, 0.5f);

                // The clip's event is fired by hand. Passing true to GetComponentInChildren also
                // finds inactive children.
                farm.truck.animCom.AnimEvt(TransportTruckCom.UNLOAD_POTATO_EVT);
                var shown = farm.truck.followCar.GetComponentInChildren<RectUI>(true);
                Assert.True(shown.gameObject.activeSelf);
                // With this load of 12, the label reads +120.
                Assert.Equal("+120", shown.text3d.text);
                var cart = farm.field.factory.GetComponentInChildren<AnimCom>(true).GetAnim("sp_anim").t2;
                Assert.True(cart.gameObject.activeSelf);
                Assert.True(farm.field.factory.factoryCartPos.gameObject.activeSelf);
                // After 41 frames the factory cart is hidden again.
                Game.Step(41);
                Assert.False(cart.gameObject.activeSelf);
                // The unload root and followCar are not in the Farm's list, so they are destroyed
                // here.
                UnityEngine.Object.Destroy(root);
                UnityEngine.Object.Destroy(farm.truck.followCar);
            }
        }

        [Fact]
        public void AFieldModelKeepsItsSavedStateAndReadsItsRow()
        {
            var info = new PotatoFieldInfo { id = 2, percent = new List<float> { 0.5f } };
            var field = new PotatoFieldModel(info);
            // The getters read the row for id 2, and harvester.id is 2 as well.
            Assert.Equal("Field2", field.GetName());
            Assert.Equal("200", field.GetArea());
            Assert.Equal("100", field.GetProduceQuantity());
            Assert.Equal(2, field.GetPotatoFieldId());
            Assert.Equal(new BigInteger(2000), field.GetUnlockPrice());
            Assert.Equal(new List<int> { 1, 3 }, field.GetUnlockChapter());
            Assert.Equal(2, field.harvester.id);
            // The setters write through to the PotatoFieldInfo that was passed in.
            field.SetUnlocked(true);
            field.SetPercent(0, 0.75f);
            Assert.True(info.isUnlocked);
            Assert.Equal(0.75f, info.percent[0]);
        }

        [Fact]
        public void TheHelicopterPopupOpensWithItsAdViewAndReleasesItOnClose()
        {
            HelicopterPanel.OpenUI();
            Game.StepUntil(() => Mgr.uiMgr.Get<HelicopterPanel>()?.m_panel != null);
            var panel = Mgr.uiMgr.Get<HelicopterPanel>();
            // While the panel is open, its transform is listed in UIManager.adViews and adScreen
            // is set. Closing it removes both.
            Assert.Contains(panel.m_tf, UIManager.adViews);
            Assert.True(panel.adScreen);
            Mgr.uiMgr.Close<HelicopterPanel>();
            Assert.DoesNotContain(panel.m_tf, UIManager.adViews);
            Assert.False(panel.adScreen);
            // The step lets the closed panel be cleaned up before the next test.
            Game.Step();
        }

        static VipCom Vip(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            go.AddComponent<Animator>();
            var vip = go.AddComponent<VipCom>();
            // idleAnim is private, so it is set by reflection while the object is inactive, before
            // VipCom wakes up.
            typeof(VipCom).GetField("idleAnim", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(vip, "VIP_Idle");
            vip.emoji = new GameObject("Emoji").AddComponent<EmojiCom>();
            vip.emoji.emojis.Add(new GameObject("Smile").AddComponent<ParticleSystem>());
            vip.emoji.transform.SetParent(go.transform);
            vip.CollisionsCom = new GameObject("Collisions").AddComponent<CollisionsCom>();
            vip.CollisionsCom.transform.SetParent(go.transform);
            go.SetActive(true);
            return vip;
        }

        [Fact]
        public void TheVipCarDrivesInSteersStopsAndLetsItsVipOut()
        {
            var go = new GameObject("VipCar");
            go.SetActive(false);
            var car = go.AddComponent<VipCarCom>();
            var prefab = Vip("VipPrefab");
            prefab.gameObject.SetActive(false);
            car.vipPrefab = prefab;
            car.driveInPath = Spline("DriveIn", null, Vector3.zero, new Vector3(0, 0, 5), new Vector3(0, 0, 10), new Vector3(0, 0, 15), new Vector3(0, 0, 20));
            // There is one event list per drive-in point: point 1 fires startEvent, point 2 fires
            // leftEvent and point 3 fires endEvent.
            car.pathes = new[] { new string[0], new[] { "startEvent" }, new[] { "leftEvent" }, new[] { "endEvent" }, new string[0] }.Select(n => new PathEvents { eventNames = n }).ToList();
            car.vipBirthPos = new GameObject("Birth").transform;
            car.vipStandPos = new GameObject("Stand").transform;
            car.vipStandPos.localPosition = new Vector3(2, 0, 2);
            car.leftDoor = new GameObject("LeftDoor").transform;
            car.rightDoor = new GameObject("RightDoor").transform;
            car.leftDoorStartPos = new Vector3(0, 1, 0);
            car.splineRoot = new GameObject("SplineRoot").transform;
            car.rigidBody = go.AddComponent<Rigidbody>();
            // Gravity starts off, and the test later waits for it to turn on as the sign that the
            // car has stopped.
            car.rigidBody.useGravity = false;
            car.carAstarNode = new GameObject("Node").transform;
            car.carAstarEnd = new GameObject("End").transform;
            car.carAstarEnd.position = new Vector3(9, 0, 9);
            car.receptionist = new GameObject("Receptionist").AddComponent<ReceptionistCom>();
            car.receptionist.emoji = new GameObject("Emoji").AddComponent<EmojiCom>();
            car.receptionist.emoji.emojis.Add(new GameObject("Wave").AddComponent<ParticleSystem>());
            go.SetActive(true);
            // The finally block destroys the car and the prefab even when an assertion fails.
            try
            {
                Game.Step();
                Assert.False(car.vip.gameObject.activeSelf);
                AppEntry.Evt.FireEvent(Events.OnShowVIPCar);
                // OnShowVIPCar shows the VIP walking, parented under splineRoot.
                Assert.True(car.vip.gameObject.activeSelf);
                Assert.True(car.vip.GetAnimatorBool("VIP_Move"));
                Assert.Same(car.splineRoot, car.vip.transform.parent);
                Game.Step(11);
                // After 11 frames the car steers at -20 degrees.
                Assert.Equal(-20f, car.steerAngle);
                Game.StepUntil(() => car.rigidBody.useGravity, 10);
                // The car stops exactly at z 15, the point carrying endEvent. The VIP goes idle,
                // the receptionist's emoji plays and an A* path to carAstarEnd is requested.
                Assert.Equal(new Vector3(0, 0, 15), car.transform.position);
                Assert.True(car.vip.GetAnimatorBool("VIP_Idle"));
                Assert.False(car.vip.GetAnimatorBool("VIP_Move"));
                Assert.True(car.receptionist.emoji.emojis[0].isPlaying);
                Assert.Equal(car.carAstarEnd.position, AstarManager.inst.Seeker.lastPath.vectorPath.Last());
                Game.Step(10);
                // The left door starts at y 1 and has reached -1 after 10 frames.
                Assert.Equal(-1f, car.leftDoor.localPosition.y, 3);
                Game.Step(20);
                Assert.Equal(90f, car.transform.localEulerAngles.y, 1);

                AppEntry.Evt.FireEvent(Events.OnCloseVIPPanel);
                // Closing the VIP panel puts the VIP at the stand position.
                Assert.Equal(car.vipStandPos.localPosition, car.vip.transform.localPosition);
            }
            finally
            {
                UnityEngine.Object.Destroy(go);
                UnityEngine.Object.Destroy(prefab.gameObject);
            }
        }

        [Fact]
        public void ATapOnTheVipOpensItsPanelOncePerWalkAndTheVipLeavesLater()
        {
            var vip = Vip("Vip");
            vip.PlayWalkAnim();
            // The first tap during a walk opens the panel with buyOnOpen set and hides the emoji.
            // A second tap in the same walk opens nothing.
            vip.CollisionsCom.OnPointerClick(null);
            Game.StepUntil(() => Mgr.uiMgr.Get<VIPPanel>()?.m_panel != null);
            var panel = Mgr.uiMgr.Get<VIPPanel>();
            Assert.True(panel.buyOnOpen);
            Assert.False(vip.emoji.gameObject.activeSelf);
            Mgr.uiMgr.Close<VIPPanel>();
            vip.CollisionsCom.OnPointerClick(null);
            Game.Step(2);
            Assert.Null(Mgr.uiMgr.Get<VIPPanel>());

            // Going idle shows the emoji again, and a new walk clears hasClicked so the next tap
            // counts.
            vip.PlayIdleAnim();
            Assert.True(vip.GetAnimatorBool("VIP_Idle"));
            Assert.True(vip.emoji.gameObject.activeSelf);
            vip.PlayWalkAnim();
            Assert.False(vip.hasClicked);
            Assert.False(vip.GetAnimatorBool("VIP_Idle"));

            // After OnVipLeave the VIP still exists at 45 frames and has been destroyed by 55.
            AppEntry.Evt.FireEvent(Events.OnVipLeave);
            Game.Step(45);
            Assert.True(vip != null);
            Game.Step(10);
            Assert.True(vip == null);
        }
    }
}
