using Newtonsoft.Json;
using System;
using System.IO;

namespace com.galnotia.sw.core.system.io
{
    /// <summary>
    /// Keeps objects as JSON files named Name + ".json" in the program's own folder.
    /// </summary>
    public static class Entity
    {
        private static string PathOf(string Name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Name + ".json");
        }

        /// <summary>
        /// The stored object, or null when there is no file or it cannot be read.
        /// </summary>
        public static T Read<T>(string Name) where T : class
        {
            try
            {
                string FilePath = PathOf(Name);
                if (!File.Exists(FilePath)) return null;
                return JsonConvert.DeserializeObject<T>(File.ReadAllText(FilePath));
            }
            catch
            {
                return null;
            }
            finally
            {
            }
        }

        public static bool Write(object Entity, string Name)
        {
            try
            {
                File.WriteAllText(PathOf(Name), JsonConvert.SerializeObject(Entity, Formatting.Indented));
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
            }
        }
    }
}
