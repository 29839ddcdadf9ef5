// Stand-in Android device: the screen as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using StandIn;

namespace Device
{
    // The top activity's title and views in tree order, its dialogs, then toasts and outside intents (shown once).
    internal static class Screen
    {
        internal static string Render(Exception crash)
        {
            if (crash != null)
                return "app crashed: " + crash + "\n";
            var sb = new StringBuilder();
            Activity top = Host.Top;
            if (top != null && !Host.Killed)
            {
                string title = top.Window.Title ?? top.GetType().GetCustomAttribute<ActivityAttribute>()?.Label ?? top.GetType().Name;
                bool full = (top.Window.Flags & WindowManagerFlags.Fullscreen) != 0;
                sb.Append("== ").Append(title).Append(full ? " (full screen)" : "").Append(" ==\n");
                foreach (View v in top.Content.Children)
                    Write(sb, v, 0, "");
                foreach (Dialog d in top.Dialogs)
                {
                    sb.Append("-- dialog").Append(d.Title != null ? ": " + d.Title : "").Append(" --\n");
                    if (d.Message != null)
                        sb.Append("  message ").Append(Quote(d.Message)).Append('\n');
                    if (d.Content != null)
                        Write(sb, d.Content, 1, "");
                    if (d.Buttons.Count > 0)
                        sb.Append("  buttons: ").Append(string.Join(" ", d.Buttons.Select(b => "[" + b.Text + "]"))).Append('\n');
                }
            }
            foreach (string toast in Host.Toasts)
                sb.Append("toast: ").Append(Quote(toast)).Append('\n');
            foreach (Intent intent in Host.Outside)
                sb.Append("outside: ").Append(Describe(intent)).Append('\n');
            // A toast is shown at the next render only and then dropped; on Android it stays up
            // for its set duration.
            Host.Toasts.Clear();
            Host.Outside.Clear();
            if (Host.Killed)
                sb.Append("app ended\n");
            else if (Host.Ended)
                sb.Append("app ended: no screen left\n");
            return sb.ToString();
        }

        // One line a view: Kind id "text" states; list rows under their list, numbered.
        // A view with nothing to show (no id, text, state or children shown) is left out.
        static void Write(StringBuilder sb, View v, int depth, string prefix)
        {
            string line = Line(v);
            var below = new StringBuilder();
            if (v.Visibility == ViewStates.Visible)
                WriteBelow(below, v, depth);
            if (prefix == "" && line == v.GetType().Name && below.Length == 0)
                return;
            sb.Append(' ', depth * 2).Append(prefix).Append(line).Append('\n').Append(below);
        }

        static void WriteBelow(StringBuilder sb, View v, int depth)
        {
            if (v is ExpandableListView e && e.ExpandableAdapter != null)
            {
                BaseExpandableListAdapter a = e.ExpandableAdapter;
                for (int g = 0; g < a.GroupCount; g++)
                {
                    // Every group is drawn with its children as if expanded, while Android's
                    // ExpandableListView shows children only for groups that have been expanded.
                    Write(sb, a.GetGroupView(g, true, null, e), depth + 1, "[" + g + "] ");
                    for (int c = 0; c < a.GetChildrenCount(g); c++)
                        Write(sb, a.GetChildView(g, c, c == a.GetChildrenCount(g) - 1, null, e), depth + 2, "[" + g + " " + c + "] ");
                }
            }
            else if (v is ListView list && list.Adapter != null)
            {
                for (int i = 0; i < list.Adapter.Count; i++)
                    Write(sb, list.Adapter.GetView(i, null, list), depth + 1, "[" + i + "] ");
            }
            else if (v is ViewGroup group && !(v is WebView))
            {
                foreach (View child in group.Children)
                    Write(sb, child, depth + 1, "");
            }
        }

        static string Line(View v)
        {
            var parts = new List<string> { v.GetType().Name };
            if (v.Id != -1)
                parts.Add(Res.IdName(v.Id) ?? v.Id.ToString());
            if (v is TextView t && (t.Text != "" || v.Id != -1))
                parts.Add(Quote(t.Text));
            if (v is WebView w)
                parts.Add(Quote(WebText(w.Html)));
            if (v is CompoundButton b && b.Checked)
                parts.Add("checked");
            if (!v.Enabled)
                parts.Add("disabled");
            if (v.Visibility != ViewStates.Visible)
                parts.Add("hidden");
            if (v.Background != null)
                parts.Add("bg=" + v.Background);
            if (v is TextView z && z.TextSize == 0)
                parts.Add("size=0");
            if (v is TextView c && c.TextColor != null && !c.TextColor.Value.Equals(Android.Graphics.Color.Black))
                parts.Add("fg=" + c.TextColor);
            if (v is ImageView image && image.ImageId != 0)
                parts.Add("image=" + (Res.Name("Drawable", image.ImageId) ?? Res.Name("Mipmap", image.ImageId) ?? image.ImageId.ToString()));
            return string.Join(" ", parts);
        }

        internal static string Name(View v)
        {
            if (v.Id != -1)
                return Res.IdName(v.Id) ?? v.Id.ToString();
            return v is TextView t ? Quote(t.Text) : v.GetType().Name;
        }

        // The view and all below it, in tree order (list rows are not part of the tree).
        internal static IEnumerable<View> Tree(View v)
        {
            yield return v;
            if (v is ViewGroup g)
                foreach (View child in g.Children.ToList())
                    foreach (View d in Tree(child))
                        yield return d;
        }

        static string WebText(string html)
        {
            const RegexOptions o = RegexOptions.IgnoreCase | RegexOptions.Singleline;
            string s = Regex.Replace(html, "<(head|style|script)\\b.*?</\\1>", "", o);
            s = Regex.Replace(s, "<img[^>]*src=\"([^\"]*)\"[^>]*>", m => "[image " + Path.GetFileName(m.Groups[1].Value) + "]", o);
            s = WebUtility.HtmlDecode(Regex.Replace(s, "<[^>]*>", " "));
            return Regex.Replace(s, "\\s+", " ").Trim();
        }

        static string Describe(Intent i)
        {
            if (i.Target != null)
                return "chooser " + Quote(i.ChooserTitle) + ": " + Describe(i.Target);
            var parts = new List<string> { Short(i.Action) };
            if (i.Data != null)
                parts.Add(i.Data.ToString());
            if (i.MimeType != null)
                parts.Add("type=" + i.MimeType);
            foreach (KeyValuePair<string, object> e in i.Extras)
                parts.Add(Short(e.Key) + "=" + (e.Value is string[] a ? "[" + string.Join(", ", a) + "]" : e.Value is string s ? Quote(s) : e.Value));
            return string.Join(" ", parts);
        }

        static string Short(string name)
        {
            return name == null ? "(no action)" : name.Replace("android.intent.action.", "").Replace("android.intent.extra.", "");
        }

        static string Quote(string s) { return "\"" + (s ?? "").Replace("\n", "\\n") + "\""; }
    }
}
