#if UNITY_5 || UNITY_5_3_OR_NEWER
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    /// <summary>
    /// Provides an easy way to automatically update UI Text objects with the desired localized values.
    /// Just add this script to your text object and add the desired key to the Localized Key field.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour
    {
        // Private reference to the gameobject's textmesh object.
        private Text textObject;
        // Desired key to use for getting the localizted text value.
        public string localizedKey = "INSERT_KEY_HERE";

        // Use this for initialization
        void Start()
        {
            // Retrieve the text object
            textObject = GetComponent<Text>();

            // Add a subscription to the change language event.
            var languageManager = LanguageManager.Instance;
            languageManager.OnChangeLanguage += OnChangeLanguage;

            // Set up the text with the language that had already been set.
            OnChangeLanguage(languageManager);
        }

        // Used for removing subscriptions
        void OnDestroy()
        {
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
            }
        }

        // If language is changed, update the text object with the appropiate translated value.
        void OnChangeLanguage(LanguageManager languageManager)
        {
            textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
        }
    }
}
#endif
