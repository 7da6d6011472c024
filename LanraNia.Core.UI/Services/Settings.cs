/*
 * Stores one settings object as JSON under a single Preferences key, offering synchronous methods
 * and Task.Run-wrapped async twins with identical logic. All types share SettingsKey, so saving
 * one type replaces whatever another stored, and loading deserializes the stored JSON into
 * whichever T is asked for.
 */
using System.Threading.Tasks;

using Xamarin.Essentials;

using Newtonsoft.Json;

namespace LanraNia.Core.UI.Services
{
    public class Settings
    {
        public const string SettingsKey = "SETTINGS-KEY";

        #region SettingsProvider ****************************************************************
        public static Task<T> GetDataAsync<T>()
        {
            return Task.Run(() =>
            {
                // T needs a public parameterless constructor; this fresh instance is returned when
                // nothing is stored, the string is empty, or the JSON deserializes to null.
                T settings = (T)System.Activator.CreateInstance(typeof(T));
                if (Preferences.ContainsKey(SettingsKey))
                {
                    string jsonSettings = Preferences.Get(SettingsKey, string.Empty);
                    if (!string.IsNullOrEmpty(jsonSettings))
                    {
                        // Malformed JSON makes DeserializeObject throw, faulting the returned Task
                        // rather than falling back to defaults.
                        T storedSettings = JsonConvert.DeserializeObject<T>(jsonSettings);
                        if (storedSettings != null)
                        {
                            settings = storedSettings;
                        }
                    }
                }
                return settings;
            });
        }

        public static T GetData<T>()
        {
            // Same load rules as GetDataAsync, run on the calling thread.
            T settings = (T)System.Activator.CreateInstance(typeof(T));
            if (Preferences.ContainsKey(SettingsKey))
            {
                string jsonSettings = Preferences.Get(SettingsKey, string.Empty);
                if (!string.IsNullOrEmpty(jsonSettings))
                {
                    T storedSettings = JsonConvert.DeserializeObject<T>(jsonSettings);
                    if (storedSettings != null)
                    {
                        settings = storedSettings;
                    }
                }
            }
            return settings;
        }

        public static Task SaveDataAsync<T>(T data)
        {
            return Task.Run(() =>
            {
                // Null data is ignored and the previously stored JSON stays in place.
                if (data != null)
                {
                    string jsonSettings = JsonConvert.SerializeObject(data);
                    if (!string.IsNullOrEmpty(jsonSettings))
                    {
                        Preferences.Set(SettingsKey, jsonSettings);
                    }
                }
            });
        }

        /// <summary>
        /// Same save rules as SaveDataAsync, run on the calling thread.
        /// </summary>
        public static void SaveData<T>(T data)
        {
            if (data != null)
            {
                string jsonSettings = JsonConvert.SerializeObject(data);
                if (!string.IsNullOrEmpty(jsonSettings))
                {
                    Preferences.Set(SettingsKey, jsonSettings);
                }
            }
        }
        #endregion ******************************************************************************
    }
}
