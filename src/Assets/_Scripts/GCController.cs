/*
 * Provides a single persistent object for showing leaderboards and achievements. It picks a
 * not-signed-in title per platform, and each show method returns early when IsSignedIn is false.
 */
using System;
using I2.Loc;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets._Scripts
{
    public class GCController : MonoBehaviour
    {
        private bool IsSignedIn
        {
            get
            {
                string msg;
                // On Android the GP title string is chosen; on every other platform the GC one is.
                if (Application.platform == RuntimePlatform.Android)
                {
                    msg = ScriptLocalization.PopupNativeGPNotSignedInTitle;
                }
                else
                {
                    msg = ScriptLocalization.PopupNativeGCNotSignedInTitle;
                }
                return false;
            }
        }

        public GCController()
        {
            
        }

        void Awake() 
        {
            // Keeps this GameObject alive across scene loads, so one instance serves every scene.
            Object.DontDestroyOnLoad(gameObject);
        }

        public void ShowLeaderboard()
        {
            if (!IsSignedIn)
            {
                return;
            }
        }

        public void ShowAchievements()
        {
            if (!IsSignedIn)
            {
                return;
            }
        }

        void OnMessageClose()
        {
        }
    }
}
