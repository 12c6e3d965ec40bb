using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets._Scripts.Data;
using Assets._Scripts.Popup;
using Assets._Scripts.SceneChange;
using Assets._Scripts.Tools;
using DG.Tweening;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PopupNewIslandInfoController : MonoBehaviour {

    public Action ButtonGotItPressedAction;

    private PopupController _popupController;
    private UserData _userData;

    private void Awake() {
        // FindObjectOfType runs once here, so the pop-up manager must already be in the scene when
        // this pop-up loads; if none is found, the got-it press will throw.
        _popupController = FindObjectOfType<PopupController>();
    }

    public void ButtonGotitPressedListener() {
        // The callback passed here has an empty body.
        _popupController.HidePopup (PopupHidedWithButtonPlayPressedAction);
    }

    private void PopupHidedWithButtonPlayPressedAction() {
    }
}
