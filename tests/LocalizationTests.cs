/*
 * Checks that the localization manager lists its languages, resolves keys and refreshes on-screen
 * Text and Image components when the language changes. It also checks that an unlisted language is
 * refused. The test restores English at the end so later tests see English.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    [Collection("game")]
    public class LocalizationTests
    {
        static T Localized<T>(eUGUIType type) where T : Component
        {
            // The object stays inactive until assetType and key are set, so the component reads
            // them when it is enabled.
            var go = new GameObject(type.ToString());
            go.SetActive(false);
            var graphic = go.AddComponent<T>();
            var com = go.AddComponent<UGUILocalzitionCom>();
            com.assetType = type;
            com.key = "LangName1";
            go.SetActive(true);
            return graphic;
        }

        [Fact]
        public void ChangingTheLanguageRefreshesTheTextsAndImagesOnScreen()
        {
            var lang = Mgr.localizationMgr;
            Assert.Equal(new[] { SystemLanguage.English, SystemLanguage.ChineseSimplified, SystemLanguage.ChineseTraditional }, lang.GetExistLanguage());
            Assert.Equal(SystemLanguage.English, lang.GetCurLanguage());
            var text = Localized<Text>(eUGUIType.Text);
            var image = Localized<Image>(eUGUIType.Image);
            Assert.Equal("English", text.text);
            Assert.Equal("English", image.sprite.name);

            object[] announced = null;
            System.Action<object[]> listener = args => announced = args;
            AppEntry.Evt.AddListener(Events.ChangeLanguage, listener);
            lang.ChangeLanguage(SystemLanguage.ChineseSimplified);
            AppEntry.Evt.RemoveListener(Events.ChangeLanguage, listener);
            // The change is announced on Events.ChangeLanguage with the single argument 2, and the
            // on-screen text and sprite switch at once.
            Assert.Equal(new object[] { 2 }, announced);
            Assert.Equal("英语", text.text);
            Assert.Equal("英语", image.sprite.name);
            Assert.Equal("简体中文", lang.GetStr("LangName2"));
            // A missing key comes back as the key itself.
            Assert.Equal("no_such_key", lang.GetStr("no_such_key"));

            // Japanese is not in the list, so the current language stays Simplified Chinese.
            lang.ChangeLanguage(SystemLanguage.Japanese);
            Assert.Equal(SystemLanguage.ChineseSimplified, lang.GetCurLanguage());

            Object.Destroy(text.gameObject);
            Object.Destroy(image.gameObject);
            // The step completes the destruction before the language is switched back to English.
            Game.Step();
            lang.ChangeLanguage(SystemLanguage.English);
            Assert.Equal("English", lang.GetStr("LangName1"));
        }
    }
}
