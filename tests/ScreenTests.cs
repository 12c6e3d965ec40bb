/*
 * Presses the screen components' button methods directly, as the example's input loop does. It
 * then checks the language, the localized terms, the intro's level text, the pop-up's active flag
 * and the callback count.
 */
using System.Collections.Generic;
using Assets._Scripts;
using Assets._Scripts.Data;
using Assets._Scripts.Popup;
using Assets._Scripts.Tester;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
    public class ScreenTests : SceneTest {
        [Fact]
        public void ChangeLanguageCyclesTranslatesAndRedrawsTheIntro() {
            var data = Add<TvOsUserData>();
            data.InitPack(0, 14, 1);
            // Level 4 is expected to read 5 at the end, after the language changes redraw the
            // intro.
            data.SetLastPlayedLevel(4);
            var intro = Add<IntroController>();
            intro.LevelText = intro.gameObject.AddComponent<Text>();
            var switcher = Add<TestLanguageController>();
            var titles = new HashSet<string>();
            // From English, the presses follow LanguageStatus order, and the seventh wraps back to
            // English.
            foreach (var language in new[] { "French", "Russian", "German", "Spanish", "Italian", "Chinese", "English" }) {
                switcher.ChangeLanguage();
                Assert.Equal(language, LocalizationManager.CurrentLanguage);
                titles.Add(ScriptLocalization.PopupNativeGCNotSignedInTitle);
                if (language == "French") Assert.Equal("Non connecté à Game Center", ScriptLocalization.PopupNativeGCNotSignedInTitle);
            }
            // Seven distinct titles show that each language column holds its own translation.
            Assert.Equal(7, titles.Count);
            Assert.Equal("Not signed in to Google Play Games", ScriptLocalization.PopupNativeGPNotSignedInTitle);
            Assert.Equal("5", intro.LevelText.text);
        }

        [Fact]
        public void ChangeLanguageWithoutIntroStillSwitches() {
            // This scene has no intro or user data, and the switch must still happen.
            Add<TestLanguageController>().ChangeLanguage();
            Assert.Equal("French", LocalizationManager.CurrentLanguage);
        }

        [Fact]
        public void GotItHidesThePopupAndTellsItsOpener() {
            var manager = Add<PopupController>();
            manager.CurrentPopup = new GameObject();
            var popup = manager.CurrentPopup.AddComponent<PopupNewIslandInfoController>();
            var pressed = 0;
            popup.ButtonGotItPressedAction += () => pressed++;
            // This is expected to hide the pop-up through the manager and call the opener's action
            // once.
            popup.ButtonGotitPressedListener();
            Assert.False(manager.CurrentPopup.activeSelf);
            Assert.Equal(1, pressed);
        }

        [Fact]
        public void GameCentreButtonsReturnWhenNotSignedIn() {
            var gameCentre = Add<GCController>();
            // There are no assertions: the test passes as long as neither call throws.
            gameCentre.ShowLeaderboard();
            gameCentre.ShowAchievements();
        }
    }
}
