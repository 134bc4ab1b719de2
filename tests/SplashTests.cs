/*
 * Checks the start-up code that runs before the first scene: the before-splash hooks that show the
 * loading background, and the S0 component that fits the first scene's bars and pop-ups to the
 * screen. The scene objects S0 expects are built by path beforehand, and the resolution is
 * restored afterwards.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class SplashTests
    {
        [Fact]
        public void TheLoadingBackgroundShowsBeforeTheFirstScene()
        {
            // Finds every static method marked to run before the splash screen, as Unity would at
            // start-up, and invokes each with no arguments.
            var beforeSplash = typeof(PririToMain).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
                .Where(m => m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()?.loadType == RuntimeInitializeLoadType.BeforeSplashScreen);
            foreach (var m in beforeSplash) m.Invoke(null, null);

            var bg = GameObject.Find("Splash BG");
            Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
            var sprite = bg.GetComponent<SpriteRenderer>().sprite;
            Assert.Equal("LoadingBackground", sprite.texture.name);
            // A pixels-per-unit equal to the texture height makes the sprite exactly one world
            // unit tall.
            Assert.Equal(sprite.texture.height, sprite.pixelsPerUnit);
            Object.Destroy(bg);
        }

        /// <summary>
        /// Walks a slash-separated path, finding the first name with GameObject.Find and each later
        /// one under its parent, and creates any missing step as a RectTransform object, so
        /// repeated calls share ancestors such as Canvas.
        /// </summary>
        static RectTransform Make(string path)
        {
            Transform parent = null;
            foreach (var name in path.Split('/'))
            {
                var found = parent == null ? GameObject.Find(name)?.transform : parent.Find(name);
                if (found == null)
                {
                    found = new GameObject(name).AddComponent<RectTransform>();
                    // A null parent leaves the new object at the scene root; false keeps its local
                    // values unchanged.
                    found.SetParent(parent, false);
                }
                parent = found;
            }
            return (RectTransform)parent;
        }

        [Fact]
        public void TheFirstSceneFitsItsBarsAndPopUpsToA16By9Screen()
        {
            // 1920x1080 gives the 16:9 aspect the expected offsets are computed from; finally
            // restores 2400x1080.
            Screen.SetResolution(1920, 1080, true);
            try
            {
                var backLogo = new GameObject("BackLogo");
                var logo = Make("Canvas/Logo");
                var pages = Make("Canvas/PopUpWinChapterEnd/BtnPages").gameObject.AddComponent<CanvasScaler>();
                var bottom = Make("Canvas/Main/BottomLayout");
                var left = Make("Canvas/BottomUILeft");
                var right = Make("Canvas/BottomUIRight");
                var holder = Make("Canvas/Main/holder");
                var setting = Make("Canvas/UI/PopUpWinSetting").gameObject.AddComponent<CanvasScaler>();
                var fiveStar = Make("Canvas/UI/PopUpWinUnLockFiveStar").gameObject.AddComponent<CanvasScaler>();
                // Starts in portrait so the landscape assertion shows S0 changes it.
                Screen.orientation = ScreenOrientation.Portrait;

                new GameObject("S0").AddComponent<S0>();
                Game.Step(6);

                // Unity's == reports destroyed objects as null, so these show S0 destroyed both
                // logos.
                Assert.True(backLogo == null);
                Assert.True(logo == null);
                Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
                float screen = 1920f / 1080f;
                // Each offset is linear in the aspect 1920/1080 ≈ 1.778; for example, left x is 47
                // + (2.1 − 1.778) × 1.2 ≈ 47.39.
                Assert.Equal(-50 + 19 - 50f / 7 - (9 - screen), bottom.offsetMax.y, 3);
                Assert.Equal(-88f, bottom.offsetMax.x, 3);
                Assert.Equal(47 + (2.1f - screen) * 1.2f, left.offsetMin.x, 3);
                Assert.Equal(46 + (2.1f - screen) * 1.2f, right.offsetMin.y, 3);
                Assert.Equal(-530 - (2.1f - screen) * 1.5f * 35, holder.anchoredPosition.y, 2);
                Assert.Equal(0.5f, setting.matchWidthOrHeight);
                Assert.Equal(0.5f, fiveStar.matchWidthOrHeight);
                Assert.Equal(0.5f, pages.matchWidthOrHeight);
                // The built canvas is destroyed so later tests do not find these objects.
                Object.Destroy(GameObject.Find("Canvas"));
                Game.Step();
            }
            finally
            {
                Screen.SetResolution(2400, 1080, true);
            }
        }
    }
}
