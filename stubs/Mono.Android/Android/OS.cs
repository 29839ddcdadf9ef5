// Stand-in for Xamarin.Android's Mono.Android (written from the app's callers): Android.OS.
using StandIn;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object { }

    public interface IBinder { }

    public static class Process
    {
        public static int MyPid() { return 4242; }

        // Ends the app: the host records it; the device says so and stops.
        public static void KillProcess(int pid) { Host.Killed = true; }
    }

    // Runs on the host's virtual clock: time passes only when the device waits.
    public abstract class CountDownTimer : Java.Lang.Object
    {
        internal readonly long Interval;
        readonly long millis;
        internal long Due, Stop;

        protected CountDownTimer(long millisInFuture, long countDownInterval)
        {
            millis = millisInFuture;
            Interval = countDownInterval;
        }

        public abstract void OnTick(long millisUntilFinished);

        public abstract void OnFinish();

        public CountDownTimer Start()
        {
            Stop = Host.Now + millis;
            Due = Host.Now;
            Host.Timers.Remove(this);
            Host.Timers.Add(this);
            return this;
        }

        public void Cancel() { Host.Timers.Remove(this); }

        // Called by the host when Due has come, as Android's handler message does.
        internal void Fire()
        {
            long left = Stop - Host.Now;
            if (left <= 0)
            {
                Host.Timers.Remove(this);
                OnFinish();
                return;
            }
            Due = Host.Now + System.Math.Min(Interval, left);
            OnTick(left);
        }
    }
}
