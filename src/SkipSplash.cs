/*
 * Before Unity's splash screen in player builds, keeps the screen from sleeping and shows the
 * LoadingBackground texture as a sprite. The sprite sits on an object that survives scene loads,
 * so the image stays on screen through startup.
 */
using DG.Tweening;
using UnityEngine;

public class SkipSplash
{
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSplashScreen)]
    private static void BeforeSplashScreen()
    {
        if (Application.isEditor)
        {
            return;
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        AsyncSkip();
    }

    private static void AsyncSkip()
    {
        Texture2D splashScreen = Resources.Load<Texture2D>("LoadingBackground");
        if (!ReferenceEquals(splashScreen, null))
        {
            Rect rect = new Rect(0, 0, splashScreen.width, splashScreen.height);
            // Screens taller than 16:9 (ratio above 1/0.5625) use the texture width as pixels per
            // unit, so the sprite fits by width. Example: 1080x2400 gives 2.22, so width is used.
            float pixelPerUnit = (1.0f * Screen.height / Screen.width) > (1 * 1.0f / 0.5625f) ? splashScreen.width : splashScreen.height;
            Sprite sprite = Sprite.Create(splashScreen, rect, new Vector2(0, 0), pixelPerUnit);
            GameObject bg = new GameObject("Splash BG");
            GameObject.DontDestroyOnLoad(bg);
            SpriteRenderer spriteRenderer = bg.AddComponent<SpriteRenderer>();
            spriteRenderer.sprite = sprite;
        }
    }
}
