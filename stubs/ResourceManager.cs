// Stand-in for the programming tool's language resources (Pritatro.CommonTool.ResourceManager): it
// reads the product's language strings, Strings.xml beside the program.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Pritatro.CommonTool.ResourceManager
{
    public interface IResourceService
    {
        string GetString(string key, string language);
    }

    public static class ResourceServiceSingleton
    {
        private static readonly IResourceService language = new LanguageFile(Path.Combine(AppContext.BaseDirectory, "Strings.xml"));

        public static IResourceService LanguageResource() => language;
    }

    internal class LanguageFile : IResourceService
    {
        private readonly XElement strings;

        public LanguageFile(string path)
        {
            strings = XElement.Load(path);
        }

        // The language's text, or the key itself where the file has none.
        public string GetString(string key, string language) =>
            (string)strings.Elements("string").FirstOrDefault(s => (string)s.Attribute("key") == key && (string)s.Attribute("lang") == language) ?? key;
    }
}
