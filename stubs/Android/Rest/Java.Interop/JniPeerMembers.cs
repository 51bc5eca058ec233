// Stand-in for the Android platform: Java.Interop.JniPeerMembers, the Java peer description of a bound type (kept as a name and a type).
using System;

namespace Java.Interop
{
    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName; ManagedPeerType = managedPeerType;
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
    }
}
