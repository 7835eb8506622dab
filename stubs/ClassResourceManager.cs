// Stand-in for SYSLocalLibrary's resource manager.
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace SYSLocalLibrary
{
    public class ClassResourceManager : ResourceManager
    {
        public ClassResourceManager(string baseName, Assembly assembly) : base(baseName, assembly) { }

        /// <summary>
        /// language is a culture name; one with no resources of its own gets the neutral text.
        /// </summary>
        public string GetString(string name, string language)
        {
            return GetString(name, CultureInfo.GetCultureInfo(language));
        }
    }
}
