// Stand-in for the Android platform: Android.Security.Keystore key generation specs (alias, purposes, modes, size).
using System;
using Java.Security.Spec;

namespace Android.Security.Keystore
{
    [Flags]
    public enum KeyStorePurpose { Encrypt = 1, Decrypt = 2, Sign = 4, Verify = 8, WrapKey = 32 }

    public sealed class KeyGenParameterSpec : Java.Lang.Object, IAlgorithmParameterSpec
    {
        KeyGenParameterSpec() { }

        public string KeystoreAlias { get; private set; }
        public KeyStorePurpose Purposes { get; private set; }
        public int KeySize { get; private set; } = -1;
        string[] blockModes = new string[0], paddings = new string[0];

        public sealed class Builder : Java.Lang.Object
        {
            readonly KeyGenParameterSpec spec = new KeyGenParameterSpec();

            public Builder(string keystoreAlias, KeyStorePurpose purposes)
            {
                if (string.IsNullOrEmpty(keystoreAlias)) throw new ArgumentException("keystoreAlias must not be empty");
                spec.KeystoreAlias = keystoreAlias; spec.Purposes = purposes;
            }

            public Builder SetBlockModes(params string[] blockModes) { spec.blockModes = blockModes; return this; }
            public Builder SetEncryptionPaddings(params string[] paddings) { spec.paddings = paddings; return this; }
            public Builder SetKeySize(int keySize) { spec.KeySize = keySize; return this; }
            /// <summary>
            /// Each call returns the builder's one spec, so setters used after Build still change
            /// it; Android's Build makes a new spec each time.
            /// </summary>
            public KeyGenParameterSpec Build() => spec;
        }
    }
}
