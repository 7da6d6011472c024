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
            // Throws if the file is missing or unreadable. Load does not catch errors, unlike
            // Create.
            using (StreamReader file = new StreamReader(filename))
            {
                T obj = JsonConvert.DeserializeObject<T>(file.ReadToEnd());

                return obj;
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
            try
            {
                // CreateText creates or truncates the file before serializing, so if serializing
                // fails the file is left empty.
                using (StreamWriter file = File.CreateText(filePath))
                {
                    // Throws InvalidCastException when obj is not a T, and the catch below absorbs
                    // it.
                    string data = JsonConvert.SerializeObject((T)obj, Formatting.Indented);

                    file.Write(data);
                }
            }
            catch (Exception)
            {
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
            try
            {
                using (StreamWriter file = File.CreateText(filePath))
                {
                    string data = JsonConvert.SerializeObject(obj, Formatting.Indented);

                    file.Write(data);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
