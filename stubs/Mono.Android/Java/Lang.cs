// Stand-in for Xamarin.Android's Mono.Android (written from the app's callers): Java.Lang.Object.
using System;

namespace Java.Lang
{
    // Base of every Android object. The app stores ints and strings in View.Tag, so those convert to it.
    public class Object : IDisposable
    {
        readonly object value;

        public Object() { }

        Object(object value) { this.value = value; }

        public static implicit operator Object(int value) { return new Object(value); }

        public static implicit operator Object(string value) { return value == null ? null : new Object(value); }

        public override string ToString() { return value != null ? value.ToString() : base.ToString(); }

        public void Dispose() { }
    }
}
