// The example start: it does the engine's part and no more. It makes the game scene's objects, runs the
// frame loop at a fixed step and takes each line of standard input as a button press: the name of a public
// parameterless method of a component in the scene. When input ends it runs on until the GIF is written.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets._Scripts;
using Assets._Scripts.Data;
using Assets._Scripts.Popup;
using Assets._Scripts.Store;
using Assets._Scripts.Tester;
using Assets._Scripts.Util;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

T Add<T>() where T : Component, new() { return new GameObject().AddComponent<T>(); }

// The user data, with its packs inited as the level loader would.
var userData = Add<TvOsUserData>();
userData.PackMaxCount = 3;
userData.InitPack(0, 14, 1);
userData.InitPack(1, 14, 0);
userData.SetLastPlayedLevel(2);
Add<AnalyticsController>();
var store = Add<StoreController>();
store.PurchaseCanceledAction += token => Debug.Log("Purchase canceled");
store.PurchaseSuccessAction += token => Debug.Log("Purchase succeeded");
Add<GCController>();
var popups = Add<PopupController>();
popups.CurrentPopup = new GameObject();
var popup = popups.CurrentPopup.AddComponent<PopupNewIslandInfoController>();
popup.ButtonGotItPressedAction += () => Debug.Log("Got it pressed");
var intro = Add<IntroController>();
intro.LevelText = intro.gameObject.AddComponent<Text>();
intro.UserDataUpdatedListener();
Add<TestLanguageController>();
Add<SpinObject>();
var capture = Add<CaptureGifOnStart>();
Add<GifRecorder>();
// QuantTest's source texture, set as the inspector sets a serialized field.
var source = new Texture2D(16, 16);
source.SetPixels32(Enumerable.Range(0, 256).Select(i => new Color32((byte) i, (byte) (255 - i), (byte) (i % 16 * 16), 255)).ToArray());
var quant = Add<QuantTest>();
typeof(QuantTest).GetField("src", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(quant, source);

var gif = Path.Combine(capture.dir, capture.name + ".gif");
if (File.Exists(gif)) File.Delete(gif);
Engine.Step();
string press;
while ((press = Console.ReadLine()) != null) {
    press = press.Trim();
    var button = Engine.Components
        .Select(c => new { Component = c, Method = c.GetType().GetMethod(press, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes) })
        .FirstOrDefault(b => b.Method != null);
    if (button == null) Console.WriteLine("No button " + press + " in the scene");
    else button.Method.Invoke(button.Component, null);
    Engine.Step();
    Console.WriteLine("Screen: level " + intro.LevelText.text + " | " + LocalizationManager.CurrentLanguage
        + " | pop-up " + (popups.CurrentPopup.activeSelf ? "up" : "hidden") + " | NoAdsBought " + userData.NoAdsBought);
}
while (!File.Exists(gif)) Engine.Step();
Console.WriteLine("GIF written: " + Path.GetFullPath(gif));
