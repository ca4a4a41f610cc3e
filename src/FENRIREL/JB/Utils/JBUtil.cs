/*
 * Static extension helpers for the game. They cover Newtonsoft JSON round-tripping, localized
 * names with a fallback to the raw key, string keys built by concatenation, UI parenting and
 * sprite loading through the resource cache, a PlayerPrefs new-user flag, and vibration gated on a
 * game setting.
 */
using UnityEngine;
using FENRIREL.JB.Models.Base;
using FENRIREL.JB.Utils.Helper;
using Newtonsoft.Json;
using UnityEngine.UI;

namespace FENRIREL.JB.Utils
{
    public static class JBUtil
    {
        #region Serialization

        /// <summary>
        /// The TypeNameHandling value passed when serializing must match the one used with ToObject
        /// for polymorphic data to round-trip.
        /// </summary>
        public static string ToJson(this object obj, Formatting format = Formatting.None, TypeNameHandling typeName = TypeNameHandling.None)
        {
            return obj.ToJson(format, new JsonSerializerSettings { TypeNameHandling = typeName });
        }

        public static string ToJson(this object obj, Formatting format, JsonSerializerSettings settings)
        {
            return JsonConvert.SerializeObject(obj, format, settings);
        }

        public static T ToObject<T>(string json, TypeNameHandling typeName = TypeNameHandling.None)
        {
            return JBUtil.ToObject<T>(json, new JsonSerializerSettings { TypeNameHandling = typeName });
        }

        public static T ToObject<T>(string json, JsonSerializerSettings settings)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        #endregion Serialization

        /// <summary>
        /// If the language manager returns null or empty for the key, the raw Name is returned
        /// instead, so untranslated objects still show their key text.
        /// </summary>
        public static string GetLocalizedName(this JBObject obj, string forceLanguage=null)
        {
            string textValue = Singleton<LanguageManager>.Instance.GetTextValue(obj.Name, forceLanguage);

            return string.IsNullOrEmpty(textValue) ? obj.Name : textValue;
        }

        public static string GetLocalizedDescription(this JBObject obj, string forceLanguage = null)
        {
            string textValue = Singleton<LanguageManager>.Instance.GetTextValue(obj.Description, forceLanguage);

            return string.IsNullOrEmpty(textValue) ? obj.Description : textValue;
        }

        /// <summary>
        /// Copies only world position and rotation; scale and parent are left unchanged.
        /// </summary>
        public static void SetTransform(this GameObject obj, Transform transform)
        {
            obj.transform.position = transform.position;
            obj.transform.rotation = transform.rotation;
        }

        /// <summary>
        /// For example, "coins" becomes "com.example.animalgame.coins".
        /// </summary>
        public static string GetProductID(this string itemID)
        {
            return GetConcatString("com.example.animalgame", itemID, ".");
        }

        public static string GetString(this string prefix, string postfix, string delimeter = "_")
        {
            return GetConcatString(prefix, postfix, delimeter);
        }

        /// <summary>
        /// Floats use their default ToString, so 3 and 10 give "3/10", while 2.5 and 10 give
        /// "2.5/10".
        /// </summary>
        public static string GetProgress(float current, float target)
        {
            return GetConcatString(current, target, "/");
        }

        public static string GetAchievementKey(string prefix, string postfix)
        {
            return GetConcatString(prefix, postfix, "_");
        }

        public static string GetMissionKey(string prefix, string postfix)
        {
            return GetConcatString(prefix, postfix, "_");
        }

        /// <summary>
        /// The output order is prefix, delimiter, postfix, even though the delimiter is the last
        /// parameter: ("a", "b", "_") gives "a_b". A null argument contributes an empty string.
        /// </summary>
        public static string GetConcatString(object prefix, object postfix, object delimeter)
        {
            return string.Concat(prefix, delimeter, postfix);
        }

        /// <summary>
        /// Finds the first object tagged "Canvas". If none exists, the object is left where it is.
        /// </summary>
        public static void AddToCanvas(this GameObject objToAdd)
        {
            GameObject canvas = GameObject.FindGameObjectWithTag("Canvas");
            if (canvas != null)
            {
                // Passing false keeps the object's local position, rotation and scale, so its UI
                // layout is not reinterpreted under the new parent.
                objToAdd.transform.SetParent(canvas.transform, false);
                // Last sibling draws on top of the canvas's other children.
                objToAdd.transform.SetAsLastSibling();
            }
        }

        /// <summary>
        /// Builds "path/spriteName". When that sprite is missing, it falls back to Images/Default;
        /// the miss is logged once by the loader.
        /// </summary>
        public static void LoadAndAsignSprite(Image image, string path, string spriteName)
        {
            Sprite sprite = JBResourceHelper.LoadSprite(GetConcatString(path, spriteName, "/"));
            if (sprite != null)
            {
                image.sprite = sprite;
            }
            else
            {
                image.sprite = JBResourceHelper.LoadSprite("Images/Default");
            }
        }

        public static void OpenURL(string url)
        {
            Application.OpenURL(url);
        }

        public static bool IsNewUser()
        {
            // A missing key defaults to 1, so a fresh install counts as a new user until
            // ChangeUserStatus stores another value.
            return PlayerPrefs.GetInt("newuserkey", 1) == 1 ? true : false;
        }

        public static void ChangeUserStatus(int value)
        {
            PlayerPrefs.SetInt("newuserkey", value);
        }

        public static void VibrateDevice()
        {
            // The call is skipped entirely when the game's vibration setting is off.
            if (Singleton<GameManager>.Instance.ShouldVibrate)
            {
                Handheld.Vibrate();
            }
        }
    }
}
