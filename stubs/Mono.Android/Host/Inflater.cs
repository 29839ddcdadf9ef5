// Stand-in for Xamarin.Android's Mono.Android (written from the app's callers): layout and menu XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace StandIn
{
    /// <summary>
    /// Builds views and menus from plain XML files read from disk under Res.Dir, whereas Android
    /// inflates compiled resources from the app package; Inflate and InflateMenu each find the file
    /// through Res, then walk its elements.
    /// </summary>
    internal static class Inflater
    {
        static XElement Load(string kind, int id, out string file)
        {
            string name = Res.NameOf(kind, id);
            file = "Resources/" + kind.ToLowerInvariant() + "/" + name + ".xml";
            string path = Path.Combine(Res.Dir, file);
            if (!File.Exists(path))
                throw new FileNotFoundException("Resource." + kind + "." + name + ": no file " + file, path);
            return XDocument.Load(path).Root;
        }

        internal static View Inflate(Context context, int layoutId)
        {
            XElement root = Load("Layout", layoutId, out string file);
            return Build(context, root, file);
        }

        /// <summary>
        /// Only id, text, visibility, enabled, checked and LinearLayout orientation are applied;
        /// layout parameters, padding and the other attributes Android's inflater reads are ignored
        /// here.
        /// </summary>
        static View Build(Context context, XElement e, string file)
        {
            string kind = e.Name.LocalName.Substring(e.Name.LocalName.LastIndexOf('.') + 1);
            View view = Create(kind, context) ?? throw new InvalidOperationException(file + ": the stand-in has no view <" + e.Name.LocalName + ">");
            string id = Attr(e, "id");
            if (id != null)
                view.Id = IdOf(id, file);
            if (view is TextView text && Attr(e, "text") != null)
                text.Text = Res.Text(Attr(e, "text"));
            string visibility = Attr(e, "visibility");
            if (visibility == "gone")
                view.Visibility = ViewStates.Gone;
            else if (visibility == "invisible")
                view.Visibility = ViewStates.Invisible;
            if (Attr(e, "enabled") == "false")
                view.Enabled = false;
            if (view is CompoundButton button && Attr(e, "checked") == "true")
                button.SetCheckedQuietly(true);
            if (view is LinearLayout linear)
                linear.Orientation = Attr(e, "orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
            foreach (XElement child in e.Elements())
            {
                if (!(view is ViewGroup group) || view is AdapterView)
                    throw new InvalidOperationException(file + ": <" + kind + "> cannot hold <" + child.Name.LocalName + ">");
                group.AddView(Build(context, child, file));
            }
            return view;
        }

        static View Create(string kind, Context c)
        {
            switch (kind)
            {
                case "LinearLayout": return new LinearLayout(c);
                case "TableLayout": return new TableLayout(c);
                case "TableRow": return new TableRow(c);
                case "FrameLayout": return new FrameLayout(c);
                case "ScrollView": return new ScrollView(c);
                case "TextView": return new TextView(c);
                case "EditText": return new EditText(c);
                case "Button": return new Button(c);
                case "ImageView": return new ImageView(c);
                case "ImageButton": return new ImageButton(c);
                case "CheckBox": return new CheckBox(c);
                case "RadioButton": return new RadioButton(c);
                case "RadioGroup": return new RadioGroup(c);
                case "Switch": return new Switch(c);
                case "ListView": return new ListView(c);
                case "ExpandableListView": return new ExpandableListView(c);
                case "WebView": return new WebView(c);
                case "View": return new View(c);
                default: return null;
            }
        }

        static string Attr(XElement e, string name) { return (string)e.Attribute(XName.Get(name, Res.Android)); }

        // @+id/NAME or @id/NAME -> Resource.Id.NAME; a missing constant is an error.
        static int IdOf(string value, string file)
        {
            int slash = value.IndexOf('/');
            string name = value.Substring(slash + 1);
            if (!value.StartsWith("@+id/") && !value.StartsWith("@id/"))
                throw new InvalidOperationException(file + ": android:id=\"" + value + "\" is not @+id/NAME");
            return Res.Constant("Id", name) ?? throw new InvalidOperationException(file + ": android:id=\"" + value + "\" has no constant Resource.Id." + name);
        }

        internal static void InflateMenu(int menuId, Menu menu)
        {
            XElement root = Load("Menu", menuId, out string file);
            // Every item element at any depth goes into one flat list, so groups and submenus that
            // Android's MenuInflater keeps apart are flattened.
            foreach (XElement item in root.Descendants(XName.Get("item")))
            {
                string id = Attr(item, "id");
                menu.Items.Add(new MenuItem(id == null ? 0 : IdOf(id, file), Res.Text(Attr(item, "title")) ?? ""));
            }
        }
    }

    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();
    }

    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        internal MenuItem(int itemId, string title)
        {
            ItemId = itemId;
            Title = title;
        }

        public int ItemId { get; }

        internal readonly string Title;
    }
}
