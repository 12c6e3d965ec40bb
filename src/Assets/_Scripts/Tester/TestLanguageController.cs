/*
 * Steps the I2 Localization current language one place through the LanguageStatus values on each
 * ChangeLanguage call, then notifies an IntroController in the scene, if one exists.
 */
using I2.Loc;
using UnityEngine;

namespace Assets._Scripts.Tester
{
    public class TestLanguageController : MonoBehaviour
    {
        /// <summary>
        /// Cycle position as an int cast of LanguageStatus; it starts at 0 and is advanced before
        /// use, so the first call already moves past the starting value.
        /// </summary>
        private int _languageNumber;

        void Awake()
        {
        }

        public void ChangeLanguage()
        {
            _languageNumber += 1;
            // Once the counter passes Chinese it wraps to English, so repeated calls loop
            // endlessly.
            if (_languageNumber > (int)LanguageStatus.Chinese)
                _languageNumber = (int)LanguageStatus.English;

            // Maps the counter to the language name set on LocalizationManager; a value without
            // its own case falls back to English.
            switch (_languageNumber)
            {
                case (int)LanguageStatus.English:
                    LocalizationManager.CurrentLanguage = "English";
                    break;
                case (int)LanguageStatus.French:
                    LocalizationManager.CurrentLanguage = "French";
                    break;
                case (int)LanguageStatus.Russian:
                    LocalizationManager.CurrentLanguage = "Russian";
                    break;
                case (int)LanguageStatus.German:
                    LocalizationManager.CurrentLanguage = "German";
                    break;
                case (int)LanguageStatus.Spanish:
                    LocalizationManager.CurrentLanguage = "Spanish";
                    break;
                case (int)LanguageStatus.Italian:
                    LocalizationManager.CurrentLanguage = "Italian";
                    break;
                case (int)LanguageStatus.Chinese:
                    LocalizationManager.CurrentLanguage = "Chinese";
                    break;
                default:
                    LocalizationManager.CurrentLanguage = "English";
                    break;
            }
            // FindObjectOfType returns null when no active IntroController is loaded, in which
            // case no listener is called.
            var obj = FindObjectOfType<IntroController>();
            if (null != obj)
                obj.UserDataUpdatedListener();
        }
    }
}
