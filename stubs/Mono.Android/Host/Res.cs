// Stand-in for Xamarin.Android's Mono.Android (written from the app's callers): resources by constant name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace StandIn
{
    // The app's CCNA.Resource constants, and the files under Resources/ and Properties/ in the app's folder.
    internal static class Res
    {
        internal const string Android = "http://schemas.android.com/apk/res/android";
        static readonly Dictionary<string, Dictionary<int, string>> names = new Dictionary<string, Dictionary<int, string>>();
        static Dictionary<string, string> values;
        static string packageName;

        internal static string Dir { get { return AppContext.BaseDirectory; } }

        static Type Kind(string kind)
        {
            if (Host.App == null)
                throw new InvalidOperationException("the app has not been started");
            Type resource = Host.App.GetTypes().FirstOrDefault(t => t.Name == "Resource" && !t.IsNested);
            return resource?.GetNestedType(kind);
        }

        internal static int? Constant(string kind, string name)
        {
            FieldInfo f = Kind(kind)?.GetField(name, BindingFlags.Public | BindingFlags.Static);
            return f != null && f.IsLiteral ? (int)f.GetRawConstantValue() : (int?)null;
        }

        internal static string IdName(int id) { return Name("Id", id); }

        // The constant's name, or null.
        internal static string Name(string kind, int value)
        {
            if (!names.TryGetValue(kind, out Dictionary<int, string> map))
            {
                map = new Dictionary<int, string>();
                Type t = Kind(kind);
                if (t != null)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral))
                        map[(int)f.GetRawConstantValue()] = f.Name;
                names[kind] = map;
            }
            return map.TryGetValue(value, out string name) ? name : null;
        }

        internal static string NameOf(string kind, int value)
        {
            return Name(kind, value) ?? throw new InvalidOperationException("no Resource." + kind + " constant has the value " + value);
        }

        // Resources/values/*.xml: <integer name="..">, <string name="..">.
        internal static string Value(string tag, string name)
        {
            if (values == null)
            {
                values = new Dictionary<string, string>();
                string dir = Path.Combine(Dir, "Resources", "values");
                if (Directory.Exists(dir))
                    foreach (string file in Directory.GetFiles(dir, "*.xml"))
                        foreach (XElement e in XDocument.Load(file).Root.Elements())
                            values[e.Name.LocalName + "/" + (string)e.Attribute("name")] = e.Value;
            }
            if (values.TryGetValue(tag + "/" + name, out string value))
                return Unescape(value);
            throw new InvalidOperationException("no <" + tag + " name=\"" + name + "\"> in Resources/values/*.xml");
        }

        // A literal or @string/NAME.
        internal static string Text(string text)
        {
            if (text == null)
                return null;
            return text.StartsWith("@string/") ? Value("string", text.Substring(8)) : Unescape(text);
        }

        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\""); }

        internal static string PackageName
        {
            get
            {
                if (packageName == null)
                    packageName = (string)XDocument.Load(Path.Combine(Dir, "Properties", "AndroidManifest.xml")).Root.Attribute("package");
                return packageName;
            }
        }
    }
}
