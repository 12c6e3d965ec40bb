/*
 * Relays a "got it" button press to the scene's popup controller, which hides the popup and then
 * calls the public callback.
 */
using System;
using UnityEngine;
using Assets._Scripts.Data;
using Assets._Scripts.Popup;
using UnityEngine.UI;

public class PopupNewIslandInfoController : MonoBehaviour {

    public Action ButtonGotItPressedAction;

    private PopupController _popupController;
    private AbstractUserData _userData;

    private void Awake() {
        // Looked up once here, so a PopupController must already exist in the scene before this
        // object wakes.
        _popupController = FindObjectOfType<PopupController>();
    }

    public void ButtonGotitPressedListener() {
        _popupController.HidePopup (PopupHidedWithButtonPlayPressedAction);
    }

    private void PopupHidedWithButtonPlayPressedAction() {
        // The callback may have no subscriber, so it is only invoked when one is set.
        if (ButtonGotItPressedAction != null) ButtonGotItPressedAction();
    }
}
