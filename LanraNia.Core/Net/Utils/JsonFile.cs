using System;
using System.IO;
using Newtonsoft.Json;
namespace LanraNia.Core.Net.Utils
{
    /// <summary>
    /// Json file helper
    /// </summary>
    public static class JsonFile
    {
        /// <summary>
        /// Load the specified filename.
        /// </summary>
        /// <returns>The load.</returns>
        /// <param name="filename">Filename.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static T Load<T>(string filename)
        {
            // Throws if the file is missing or unreadable; like Create, Load does not catch errors.
            using (StreamReader file = new StreamReader(filename))
            {
                return JsonConvert.DeserializeObject<T>(file.ReadToEnd());
            }
        }

        /// <summary>
        /// Create the specified filePath and obj.
        /// </summary>
        /// <returns>The create.</returns>
        /// <param name="filePath">File path.</param>
        /// <param name="obj">Object.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static void Create<T>(string filePath, object obj)
        {
            // Serializes before CreateText truncates the file, so a failed cast (obj is not a T) or
            // serialization leaves the file as it was; errors reach the caller.
            string data = JsonConvert.SerializeObject((T)obj, Formatting.Indented);

            using (StreamWriter file = File.CreateText(filePath))
            {
                file.Write(data);
            }
        }

        /// <summary>
        /// Create the specified filePath and obj.
        /// </summary>
        /// <returns>The create.</returns>
        /// <param name="filePath">File path.</param>
        /// <param name="obj">Object.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static void Create<T>(string filePath, T obj)
        {
            string data = JsonConvert.SerializeObject(obj, Formatting.Indented);

            using (StreamWriter file = File.CreateText(filePath))
            {
                file.Write(data);
            }
        }
    }
}
