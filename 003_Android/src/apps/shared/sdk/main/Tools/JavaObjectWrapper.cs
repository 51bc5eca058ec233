/*
 * Holds a managed value of type T inside a Java.Lang.Object subclass, for APIs that accept only
 * Java objects.
 */
using System;
using Android.Runtime;
using Java.Lang;

namespace com.mivalin.android.core.sdk.tools
{
    public class JavaObjectWrapper <T> : Java.Lang.Object
    {
        public T Obj { get; set; }
    }
}
