using Assets._Scripts.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._Scripts
{
    /// <summary>
    /// The intro screen: shows the number of the last played level.
    /// </summary>
    public class IntroController : MonoBehaviour
    {
        public Text LevelText;

        public void UserDataUpdatedListener()
        {
            LevelText.text = FindObjectOfType<AbstractUserData>().GetLastPlayedLevelNumber().ToString();
        }
    }
}
