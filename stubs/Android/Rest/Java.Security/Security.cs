// Stand-in for the Android platform: Java.Security key store (a store of secret keys, as "AndroidKeyStore", kept in the app's data folder),
// keys, SecureRandom and the security exceptions, over System.Security.Cryptography.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Java.Security.Spec;

namespace Java.Security
{
    public interface IKey
    {
        string Algorithm { get; }
        string Format { get; }
        byte[] GetEncoded();
    }

    public class GeneralSecurityException : Java.Lang.Exception
    {
        public GeneralSecurityException() { }
        public GeneralSecurityException(string message) : base(message) { }
        public GeneralSecurityException(string message, System.Exception inner) : base(message, inner) { }
    }

    public class KeyStoreException : GeneralSecurityException
    {
        public KeyStoreException() { }
        public KeyStoreException(string message) : base(message) { }
    }

    public class NoSuchAlgorithmException : GeneralSecurityException
    {
        public NoSuchAlgorithmException(string message) : base(message) { }
    }

    public class InvalidKeyException : GeneralSecurityException
    {
        public InvalidKeyException(string message) : base(message) { }
    }

    public class InvalidAlgorithmParameterException : GeneralSecurityException
    {
        public InvalidAlgorithmParameterException(string message) : base(message) { }
    }

    public class SecureRandom : Java.Lang.Object
    {
        public SecureRandom() { }
        public SecureRandom(byte[] seed) { }
        /// <summary>
        /// Any algorithm name is accepted here; Java throws NoSuchAlgorithmException for a name no
        /// provider supports.
        /// </summary>
        public static SecureRandom GetInstance(string algorithm) => new SecureRandom();
        public void NextBytes(byte[] bytes) => RandomNumberGenerator.Fill(bytes);
        /// <summary>
        /// The upper bound is exclusive, so int.MaxValue never comes back, whereas Java's NextInt
        /// can return every int.
        /// </summary>
        public int NextInt() => RandomNumberGenerator.GetInt32(int.MinValue, int.MaxValue);
        /// <summary>
        /// A bound of zero or less throws ArgumentOutOfRangeException here instead of Java's
        /// IllegalArgumentException.
        /// </summary>
        public int NextInt(int bound) => RandomNumberGenerator.GetInt32(bound);
    }

    public class KeyStore : Java.Lang.Object
    {
        // The keys of each key store type; kept as files under the app's data folder, so they outlive the process as on the phone.
        static readonly Dictionary<string, Dictionary<string, IEntry>> stores = new Dictionary<string, Dictionary<string, IEntry>>();
        readonly string type;
        bool loaded;

        KeyStore(string type) { this.type = type; }

        public string Type => type;

        public static KeyStore GetInstance(string type)
        {
            if (string.IsNullOrEmpty(type)) throw new KeyStoreException("type is null");
            // Any non-empty type name is accepted and gets its own store; Java throws
            // KeyStoreException for a type no provider supports.
            return new KeyStore(type);
        }

        internal static Dictionary<string, IEntry> Store(string type)
        {
            lock (stores)
            {
                if (!stores.TryGetValue(type, out var s))
                {
                    stores[type] = s = new Dictionary<string, IEntry>();
                    var folder = Folder(type);
                    if (System.IO.Directory.Exists(folder))
                        foreach (var file in System.IO.Directory.GetFiles(folder))
                            s[System.IO.Path.GetFileName(file)] = new SecretKeyEntry(new Javax.Crypto.Spec.SecretKeySpec(System.IO.File.ReadAllBytes(file), "AES"));
                }
                return s;
            }
        }

        static string Folder(string type) => System.IO.Path.Combine(Android.Content.Context.DataRoot, "keystore", type);

        internal static void Save(string type, string alias, byte[] key)
        {
            System.IO.Directory.CreateDirectory(Folder(type));
            System.IO.File.WriteAllBytes(System.IO.Path.Combine(Folder(type), alias), key);
        }

        Dictionary<string, IEntry> Entries
        {
            get
            {
                if (!loaded) throw new KeyStoreException("Uninitialized keystore");
                return Store(type);
            }
        }

        public void Load(ILoadStoreParameter param) { loaded = true; }
        public void Load(System.IO.Stream stream, char[] password) { loaded = true; }

        public IEntry GetEntry(string alias, IProtectionParameter protParam)
        {
            var s = Entries;
            lock (s) return s.TryGetValue(alias, out var e) ? e : null;
        }

        public void DeleteEntry(string alias) { var s = Entries; lock (s) { s.Remove(alias); System.IO.File.Delete(System.IO.Path.Combine(Folder(type), alias)); } }
        public int Size() { var s = Entries; lock (s) return s.Count; }

        public interface IEntry { }
        public interface ILoadStoreParameter { }
        public interface IProtectionParameter { }

        public sealed class SecretKeyEntry : Java.Lang.Object, IEntry
        {
            public SecretKeyEntry(Javax.Crypto.ISecretKey secretKey) { SecretKey = secretKey ?? throw new ArgumentNullException(nameof(secretKey)); }
            public Javax.Crypto.ISecretKey SecretKey { get; }
        }
    }
}

namespace Java.Security.Spec
{
    public interface IAlgorithmParameterSpec { }
    public interface IKeySpec { }
}

namespace Java.Security.Cert
{
    public abstract class Certificate : Java.Lang.Object
    {
        protected Certificate(string type) { Type = type; }
        public string Type { get; }
        public abstract byte[] GetEncoded();
    }

    public class CertificateException : GeneralSecurityException
    {
        public CertificateException() { }
        public CertificateException(string message) : base(message) { }
    }
}
