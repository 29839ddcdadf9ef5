// Stand-in Android device: starts the app at its MainLauncher activity and runs the device's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Device
{
    public class Interpreter
    {
        Exception crash;
        bool quit;

        public Interpreter(string dataDir)
        {
            dataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(Path.Combine(dataDir, "Documents"));
            Environment.SetEnvironmentVariable("HOME", dataDir);
            Host.Reset();
            Type launcher = Assembly.Load("CCNA").GetTypes().FirstOrDefault(t =>
                typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException("the app has no [Activity(MainLauncher = true)]");
            Guard(() => Host.Start(launcher));
        }

        // The app was ended (by itself, by a crash, or with quit).
        public bool Ended { get { return quit || crash != null || Host.Ended; } }

        // Runs one command; returns an error line if it could not, then the screen.
        public string Execute(string command)
        {
            string rest = command.Trim();
            string verb = Next(ref rest);
            string error = null, menu = null;
            try
            {
                if (verb == "quit")
                {
                    quit = true;
                    return "device off";
                }
                if (Ended && verb != "screen" && verb != "")
                    throw new DeviceError("the app has ended");
                switch (verb)
                {
                    case "":
                    case "screen": break;
                    case "tap": Tap(Usable(Resolve(Next(ref rest)))); break;
                    case "type": TypeInto(Next(ref rest), rest); break;
                    case "drag": Drag(Next(ref rest), Next(ref rest)); break;
                    case "item": Item(Next(ref rest), Number(Next(ref rest))); break;
                    case "child": Child(Next(ref rest), Number(Next(ref rest)), Number(Next(ref rest))); break;
                    case "menu": menu = Menu(rest); break;
                    case "press": Press(Unquote(rest)); break;
                    case "back": Back(); break;
                    case "wait": Wait(rest); break;
                    default: throw new DeviceError("unknown command '" + verb + "' (tap, type, drag, item, child, menu, press, back, wait, screen, quit)");
                }
            }
            catch (DeviceError e)
            {
                error = "error: " + e.Message + "\n";
            }
            string screen;
            try
            {
                screen = Screen.Render(crash);
            }
            catch (Exception e)
            {
                crash = e;
                screen = Screen.Render(crash);
            }
            return error + screen + menu;
        }

        void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                crash = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            }
        }

        // App code runs as a handler of the host: queued activity starts and finishes follow it.
        void Act(Action handler) { Guard(() => Host.Run(handler)); }

        static Activity Top { get { return Host.Top ?? throw new DeviceError("no screen is showing"); } }

        static Dialog TopDialog { get { return Top.Dialogs.LastOrDefault(); } }

        void Tap(View view) { Act(view.PerformClick); }

        void TypeInto(string id, string text)
        {
            var field = Usable(Resolve(id)) as EditText ?? throw new DeviceError(id + " is not a text field");
            text = Unquote(text);
            if (field.InputType == Android.Text.InputTypes.Null)
                throw new DeviceError(id + " takes no typing");
            if (field.InputType == Android.Text.InputTypes.ClassNumber && !text.All(char.IsDigit))
                throw new DeviceError(id + " takes digits only");
            // The whole text replaces the field in one step, whereas Android's keyboard enters it
            // key by key.
            field.Text = text;
        }

        void Drag(string fromId, string toId)
        {
            View from = Usable(Resolve(fromId)), to = Usable(Resolve(toId));
            if (from.TouchListener == null)
                throw new DeviceError(fromId + " cannot be dragged");
            if (to.DragListener == null)
                throw new DeviceError(toId + " takes no drop");
            // Only a touch-down and a drop are sent. Android also sends drag-started, entered,
            // location, exited and ended events to drag listeners, and none of those reach them
            // here.
            Act(() =>
            {
                Host.Dragged = null;
                from.TouchListener.OnTouch(from, new MotionEvent(MotionEventActions.Down));
                if (Host.Dragged != null)
                    to.DragListener.OnDrag(to, new DragEvent(DragAction.Drop, Host.Dragged));
            });
        }

        void Item(string id, int position)
        {
            var list = Usable(Resolve(id)) as ListView;
            if (list == null || list is ExpandableListView || list.Adapter == null)
                throw new DeviceError(id + " is not a list with rows");
            if (position < 0 || position >= list.Adapter.Count)
                throw new DeviceError(id + " has no row " + position + " (rows 0.." + (list.Adapter.Count - 1) + ")");
            // The list's item click is raised straight from the row number, without touching any
            // row view.
            Act(() => list.RaiseItemClick(position));
        }

        void Child(string id, int group, int child)
        {
            var list = Usable(Resolve(id)) as ExpandableListView;
            if (list == null || list.ExpandableAdapter == null)
                throw new DeviceError(id + " is not an expandable list with rows");
            BaseExpandableListAdapter a = list.ExpandableAdapter;
            if (group < 0 || group >= a.GroupCount || child < 0 || child >= a.GetChildrenCount(group))
                throw new DeviceError(id + " has no child " + group + " " + child);
            Act(() => list.RaiseChildClick(group, child));
        }

        string Menu(string id)
        {
            Activity top = Top;
            if (TopDialog != null)
                throw new DeviceError("a dialog is showing");
            var menu = new StandIn.Menu();
            bool show = true;
            // A fresh menu is built and OnCreateOptionsMenu is called on every menu command.
            // Android builds the options menu once and calls OnPrepareOptionsMenu before each
            // showing.
            Act(() => show = top.OnCreateOptionsMenu(menu));
            if (id == "")
            {
                if (!show || menu.Items.Count == 0)
                    return "menu: (none)\n";
                return "menu:\n" + string.Concat(menu.Items.Select(i => "  " + (Res.IdName(i.ItemId) ?? i.ItemId.ToString()) + " \"" + i.Title + "\"\n"));
            }
            StandIn.MenuItem item = menu.Items.FirstOrDefault(i => Res.IdName(i.ItemId) == id || i.Title == Unquote(id))
                ?? throw new DeviceError("the menu has no item " + id);
            Act(() => top.OnOptionsItemSelected(item));
            return null;
        }

        void Press(string text)
        {
            Dialog dialog = TopDialog ?? throw new DeviceError("no dialog is showing");
            var button = dialog.Buttons.FirstOrDefault(b => string.Equals(b.Text, text, StringComparison.OrdinalIgnoreCase));
            if (button.Text == null)
                throw new DeviceError("the dialog has no button \"" + text + "\"");
            Act(() =>
            {
                button.Handler?.Invoke(dialog, new DialogClickEventArgs(button.Which));
                dialog.Dismiss();
            });
        }

        void Back()
        {
            Dialog dialog = TopDialog;
            if (dialog == null)
            {
                Activity top = Top;
                Act(top.OnBackPressed);
            }
            else if (dialog.Cancelable)
                dialog.Dismiss();
            else
                throw new DeviceError("the dialog cannot be cancelled: press one of its buttons");
        }

        void Wait(string seconds)
        {
            if (!double.TryParse(seconds, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double s) || s < 0)
                throw new DeviceError("wait takes a number of seconds");
            // No real time passes: the host's virtual clock jumps by the given seconds as
            // milliseconds, so "wait 1.5" advances it by 1500, and timers due in that span fire.
            Guard(() => Host.Advance((long)(s * 1000)));
        }

        // ID, "TEXT" or PARENT/ID, looked up on the dialog if one shows, else on the activity.
        static View Resolve(string spec)
        {
            if (spec == "")
                throw new DeviceError("which view? give an id, a number or \"TEXT\"");
            Dialog dialog = TopDialog;
            View scope = dialog != null ? dialog.Content : Top.Content;
            if (scope == null)
                throw new DeviceError("a dialog is showing: press one of its buttons or go back");
            foreach (string part in SplitPath(spec))
            {
                View found = Find(scope, part, spec);
                if (found == null)
                    throw new DeviceError("no view " + spec + (dialog != null ? " on the dialog" : " on this screen"));
                scope = found;
            }
            return scope;
        }

        static View Find(View scope, string part, string spec)
        {
            if (part.StartsWith("\"") && part.EndsWith("\"") && part.Length >= 2)
            {
                string text = part.Substring(1, part.Length - 2);
                return Screen.Tree(scope).FirstOrDefault(v => v is TextView t && t.Text == text);
            }
            int id;
            if (!int.TryParse(part, out id))
                id = Res.Constant("Id", part) ?? throw new DeviceError(part + " is not a Resource.Id name, a number or \"TEXT\"");
            return Screen.Tree(scope).FirstOrDefault(v => v.Id == id);
        }

        static View Usable(View view)
        {
            for (View v = view; v != null; v = v.Parent)
                if (v.Visibility != ViewStates.Visible)
                    throw new DeviceError(Screen.Name(view) + " is hidden");
            if (!view.Enabled)
                throw new DeviceError(Screen.Name(view) + " is disabled");
            return view;
        }

        static IEnumerable<string> SplitPath(string spec)
        {
            int start = 0;
            bool quoted = false;
            for (int i = 0; i < spec.Length; i++)
            {
                if (spec[i] == '"')
                    quoted = !quoted;
                else if (spec[i] == '/' && !quoted)
                {
                    yield return spec.Substring(start, i - start);
                    start = i + 1;
                }
            }
            yield return spec.Substring(start);
        }

        // The next word of the line; a quoted part may hold spaces.
        static string Next(ref string rest)
        {
            rest = rest.TrimStart();
            int i = 0;
            bool quoted = false;
            while (i < rest.Length && (quoted || !char.IsWhiteSpace(rest[i])))
            {
                if (rest[i] == '"')
                    quoted = !quoted;
                i++;
            }
            string word = rest.Substring(0, i);
            rest = rest.Substring(i).TrimStart();
            return word;
        }

        static string Unquote(string s)
        {
            s = s.Trim();
            return s.Length >= 2 && s.StartsWith("\"") && s.EndsWith("\"") ? s.Substring(1, s.Length - 2) : s;
        }

        static int Number(string s)
        {
            return int.TryParse(s, out int n) ? n : throw new DeviceError("'" + s + "' is not a number");
        }

        class DeviceError : Exception
        {
            public DeviceError(string message) : base(message) { }
        }
    }
}
