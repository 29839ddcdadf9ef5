// Stand-in for Xamarin.Android's Mono.Android (written from the app's callers): the host that runs activities.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace StandIn
{
    // The part of Android the device drives: the activity stack, dialogs, toasts, outside intents, the clock.
    internal static class Host
    {
        internal static readonly List<Activity> Stack = new List<Activity>();
        internal static readonly List<string> Toasts = new List<string>();
        internal static readonly List<Intent> Outside = new List<Intent>();
        internal static readonly List<CountDownTimer> Timers = new List<CountDownTimer>();
        static readonly Queue<Action<HashSet<Activity>>> pending = new Queue<Action<HashSet<Activity>>>();
        internal static Assembly App;
        internal static long Now;
        internal static bool Killed, Started;
        internal static Java.Lang.Object Dragged;

        internal static Activity Top { get { return Stack.Count > 0 ? Stack[Stack.Count - 1] : null; } }

        internal static bool Ended { get { return Killed || (Started && Stack.Count == 0); } }

        internal static void Reset()
        {
            Stack.Clear();
            Toasts.Clear();
            Outside.Clear();
            Timers.Clear();
            pending.Clear();
            Now = 0;
            Killed = Started = false;
            Dragged = null;
        }

        internal static void Start(Type launcher)
        {
            App = launcher.Assembly;
            Started = true;
            Run(() => StartActivity(new Intent(null, launcher)));
        }

        internal static void StartActivity(Intent intent)
        {
            if (intent.Component == null)
            {
                Outside.Add(intent);
                return;
            }
            pending.Enqueue(created =>
            {
                var activity = (Activity)Activator.CreateInstance(intent.Component);
                activity.Intent = intent;
                Stack.Add(activity);
                created.Add(activity);
                // A new activity gets only OnCreate, with a null bundle, and OnAttachedToWindow,
                // unlike Android, which also calls OnStart and OnResume; OnResume comes here only
                // when an activity shows again.
                activity.OnCreate(null);
                activity.OnAttachedToWindow();
            });
        }

        internal static void Finish(Activity activity)
        {
            if (activity.Finishing)
                return;
            activity.Finishing = true;
            // The activity is only taken off the stack, with no OnPause, OnStop or OnDestroy as
            // Android would call.
            pending.Enqueue(created => Stack.Remove(activity));
        }

        // Runs one handler, then what Android does after it: queued starts and finishes in order,
        // OnResume on an activity that shows again, timers that are due.
        internal static void Run(Action handler)
        {
            Activity before = Top;
            var created = new HashSet<Activity>();
            handler();
            while (!Killed)
            {
                if (pending.Count > 0)
                {
                    pending.Dequeue()(created);
                    continue;
                }
                Activity top = Top;
                if (top != null && top != before && !created.Contains(top))
                {
                    before = top;
                    top.OnResume();
                    continue;
                }
                CountDownTimer due = NextTimer(Now);
                if (due == null)
                    break;
                due.Fire();
            }
        }

        // The virtual clock moves on; each timer ticks and finishes on time.
        internal static void Advance(long millis)
        {
            long end = Now + millis;
            CountDownTimer next;
            while (!Ended && (next = NextTimer(end)) != null)
            {
                Now = next.Due;
                Run(next.Fire);
            }
            Now = end;
        }

        static CountDownTimer NextTimer(long until)
        {
            CountDownTimer next = null;
            foreach (CountDownTimer t in Timers)
                if (t.Due <= until && (next == null || t.Due < next.Due))
                    next = t;
            return next;
        }

        internal static T Cast<T>(View view, int id) where T : View
        {
            if (view == null || view is T)
                return (T)view;
            throw new InvalidCastException("view " + (Res.IdName(id) ?? id.ToString()) + " is a " + view.GetType().Name + ", not a " + typeof(T).Name);
        }
    }
}
