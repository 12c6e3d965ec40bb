using System;
using UnityEngine;

namespace Assets._Scripts.Popup
{
    /// <summary>
    /// The pop-up manager: hides the pop-up that is up.
    /// </summary>
    public class PopupController : MonoBehaviour
    {
        public GameObject CurrentPopup;

        public void HidePopup(Action popupHidedAction)
        {
            CurrentPopup.SetActive(false);
            if (popupHidedAction != null) popupHidedAction();
        }
    }
}
