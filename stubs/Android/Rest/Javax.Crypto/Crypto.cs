// Stand-in for the Android platform: Javax.Crypto (Cipher, KeyGenerator, secret keys) with real AES over
// System.Security.Cryptography: "AES/GCM/NoPadding", the tag appended to the cipher text as Java does.
using System;
using System.Linq;
using System.Security.Cryptography;
using Android.Security.Keystore;
using Java.Security;
using Java.Security.Spec;
using Javax.Crypto.Spec;

namespace Javax.Crypto
{
    public interface ISecretKey : IKey { }

    public enum CipherMode { EncryptMode = 1, DecryptMode = 2, WrapMode = 3, UnwrapMode = 4 }

    public class BadPaddingException : GeneralSecurityException
    {
        public BadPaddingException() { }
        public BadPaddingException(string message) : base(message) { }
    }

    public class AEADBadTagException : BadPaddingException
    {
        public AEADBadTagException() { }
        public AEADBadTagException(string message) : base(message) { }
    }

    public class IllegalBlockSizeException : GeneralSecurityException
    {
        public IllegalBlockSizeException(string message) : base(message) { }
    }

    public class NoSuchPaddingException : GeneralSecurityException
    {
        public NoSuchPaddingException(string message) : base(message) { }
    }

    public class Cipher : Java.Lang.Object
    {
        CipherMode opmode;
        byte[] key, iv;
        int tagBits = 128;
        bool initialised;

        Cipher(string transformation) { Algorithm = transformation; }

        public string Algorithm { get; }

        public static Cipher GetInstance(string transformation)
        {
            var parts = (transformation ?? "").Split('/');
            if (!parts[0].Equals("AES", StringComparison.OrdinalIgnoreCase)) throw new NoSuchAlgorithmException("Cannot find any provider supporting " + transformation);
            var mode = parts.Length > 1 ? parts[1].ToUpperInvariant() : "ECB";
            var padding = parts.Length > 2 ? parts[2].ToUpperInvariant() : "PKCS5PADDING";
            // Only AES in GCM with NoPadding gets a cipher here, so "AES" alone, CBC or ECB throw;
            // Android also offers AES in CBC and ECB and gives AES/ECB/PKCS5Padding for plain
            // "AES".
            if (mode != "GCM") throw new NoSuchAlgorithmException("Cannot find any provider supporting " + transformation);
            if (padding != "NOPADDING") throw new NoSuchPaddingException(padding);
            return new Cipher(transformation);
        }

        /// <summary>
        /// The provider name is ignored here, while Java throws NoSuchProviderException for a
        /// provider it does not know.
        /// </summary>
        public static Cipher GetInstance(string transformation, string provider) => GetInstance(transformation);

        public void Init(CipherMode opmode, IKey key) => Init(opmode, key, (IAlgorithmParameterSpec)null);

        public void Init(CipherMode opmode, IKey key, IAlgorithmParameterSpec @params)
        {
            var raw = key?.GetEncoded() ?? throw new InvalidKeyException("key is null");
            if (raw.Length != 16 && raw.Length != 24 && raw.Length != 32) throw new InvalidKeyException("Unsupported key size: " + raw.Length + " bytes");
            this.opmode = opmode;
            this.key = raw;
            iv = null;
            if (@params is GCMParameterSpec g) { iv = g.GetIV(); tagBits = g.TLen; }
            if (iv == null)
            {
                if (opmode == CipherMode.DecryptMode) throw new InvalidKeyException("IV required when decrypting. Use IvParameterSpec or AlgorithmParameters to provide it.");
                iv = RandomNumberGenerator.GetBytes(12);
            }
            initialised = true;
        }

        /// <summary>
        /// The random source is ignored here and the IV comes from RandomNumberGenerator, whereas
        /// Java draws a generated IV from the SecureRandom it is given.
        /// </summary>
        public void Init(CipherMode opmode, IKey key, SecureRandom random) => Init(opmode, key);

        public byte[] GetIV() => iv?.ToArray();

        public byte[] DoFinal(byte[] input) => DoFinal(input, 0, input?.Length ?? 0);

        public byte[] DoFinal(byte[] input, int inputOffset, int inputLen)
        {
            if (!initialised) throw new Java.Lang.IllegalStateException("Cipher not initialized");
            var data = new byte[inputLen];
            if (inputLen > 0) Array.Copy(input, inputOffset, data, 0, inputLen);
            return Gcm(data);
        }

        byte[] Gcm(byte[] data)
        {
            int tagLen = tagBits / 8;
            using var gcm = new AesGcm(key, tagLen);
            if (opmode == CipherMode.EncryptMode)
            {
                var output = new byte[data.Length + tagLen];
                gcm.Encrypt(iv, data, output.AsSpan(0, data.Length), output.AsSpan(data.Length));
                return output;
            }
            if (data.Length < tagLen) throw new AEADBadTagException("Input too short - need tag");
            var plain = new byte[data.Length - tagLen];
            try { gcm.Decrypt(iv, data.AsSpan(0, plain.Length), data.AsSpan(plain.Length), plain); }
            catch (CryptographicException) { throw new AEADBadTagException("Tag mismatch!"); }
            return plain;
        }
    }

    public class KeyGenerator : Java.Lang.Object
    {
        readonly string provider;
        int keySize = 128;
        string alias;

        KeyGenerator(string algorithm, string provider) { Algorithm = algorithm; this.provider = provider; }

        public string Algorithm { get; }

        public static KeyGenerator GetInstance(string algorithm) => GetInstance(algorithm, null);

        public static KeyGenerator GetInstance(string algorithm, string provider)
        {
            if (!"AES".Equals(algorithm, StringComparison.OrdinalIgnoreCase)) throw new NoSuchAlgorithmException(algorithm + " KeyGenerator not available");
            return new KeyGenerator("AES", provider);
        }

        /// <summary>
        /// The size is only checked in GenerateKey here; Java's AES generator rejects a size other
        /// than 128, 192 or 256 already in Init.
        /// </summary>
        public void Init(int keysize) { keySize = keysize; }
        public void Init(int keysize, SecureRandom random) { keySize = keysize; }

        public void Init(IAlgorithmParameterSpec @params)
        {
            if (@params is KeyGenParameterSpec spec) { alias = spec.KeystoreAlias; if (spec.KeySize > 0) keySize = spec.KeySize; }
            else throw new InvalidAlgorithmParameterException("Unsupported params: " + @params);
        }

        // A key of the Android key store is kept there under the alias of its spec.
        public ISecretKey GenerateKey()
        {
            if (keySize != 128 && keySize != 192 && keySize != 256) throw new InvalidAlgorithmParameterException("Unsupported key size: " + keySize);
            // The key returned gives its raw bytes from GetEncoded even when it goes to the
            // Android key store, whose real secret keys give null there.
            var key = new SecretKeySpec(RandomNumberGenerator.GetBytes(keySize / 8), Algorithm);
            if (provider != null && alias != null)
            {
                var store = KeyStore.Store(provider);
                lock (store) { store[alias] = new KeyStore.SecretKeyEntry(key); KeyStore.Save(provider, alias, key.GetEncoded()); }
            }
            return key;
        }
    }
}

namespace Javax.Crypto.Spec
{
    public class SecretKeySpec : Java.Lang.Object, ISecretKey, IKeySpec
    {
        readonly byte[] key;

        public SecretKeySpec(byte[] key, string algorithm)
        {
            if (key == null || key.Length == 0) throw new ArgumentException("Empty key");
            this.key = key.ToArray(); Algorithm = algorithm;
        }

        public string Algorithm { get; }
        public string Format => "RAW";
        public byte[] GetEncoded() => key.ToArray();
    }

    public class GCMParameterSpec : Java.Lang.Object, IAlgorithmParameterSpec
    {
        readonly byte[] iv;

        public GCMParameterSpec(int tLen, byte[] src)
        {
            if (src == null) throw new ArgumentException("src array is null");
            TLen = tLen; iv = src.ToArray();
        }

        public int TLen { get; }
        public byte[] GetIV() => iv.ToArray();
    }
}
