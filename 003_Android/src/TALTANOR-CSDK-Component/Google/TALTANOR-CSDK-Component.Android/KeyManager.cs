/*
 * Provides AES-GCM encryption with keys kept in the Android Keystore under string aliases, plus
 * two classes built on it. KeyManager.encrypt fetches or creates a 128-bit key for the alias, lets
 * the cipher pick the IV, and returns IV plus ciphertext. Decrypt rebuilds the cipher from that IV
 * and a 128-bit tag length. AndroidUuidManager keeps a device UUID encrypted in the ICacher
 * byte-array store and moves any plaintext value it finds in shared preferences into that store.
 * AndroidAuthenticationManager keeps admin and shopper auth strings as ciphertext in memory only,
 * under one shared alias that clear deletes.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Security.Keystore;
using Java.Security;
using Java.Security.Spec;
using Javax.Crypto;
using Javax.Crypto.Spec;

namespace com.mivalin.android.core.sdk
{
    public class KeyManager
    {
        /// <summary>
        /// Provider name that routes KeyStore and KeyGenerator lookups to the system-backed Android
        /// Keystore.
        /// </summary>
        private const string AndroidKeyStore = "AndroidKeyStore";
        /// <summary>
        /// GCM authenticates as well as encrypts, so decrypting altered data or using the wrong IV
        /// throws in DoFinal, and decrypt turns that into null.
        /// </summary>
        private const string cipherKeyMode = "AES/GCM/NoPadding";

        /// <summary>
        /// Returns null on any exception, including a null textToEncrypt, which makes GetBytes
        /// throw, and any failure to create the key.
        /// </summary>
        public EncryptionData encrypt(string alias, string textToEncrypt)
        {
            try
            {
                ISecretKey key = getKey(alias);
                Cipher cipher = Cipher.GetInstance(cipherKeyMode);
                // No IV is supplied, so the cipher generates a random one. It must be read back
                // and stored, because decrypt cannot work without it.
                cipher.Init(CipherMode.EncryptMode, key);
                byte[] iv = cipher.GetIV();
                // The output carries the 16-byte GCM tag after the ciphertext, so a 36-character
                // UUID becomes 36 UTF-8 bytes in and 52 bytes out.
                byte[] encryptedData = cipher.DoFinal(System.Text.Encoding.UTF8.GetBytes(textToEncrypt));

                return new EncryptionData(iv, encryptedData);
            }
            catch (Exception)
            {

            }

            return null;
        }

        /// <summary>
        /// Never creates a key. A missing alias, a wrong IV, altered bytes or a mismatched tag all
        /// end in null.
        /// </summary>
        public string decrypt(string alias, byte[] iv, byte[] encriptedData)
        {
            try
            {
                KeyStore keyStore = KeyStore.GetInstance(AndroidKeyStore);
                // A KeyStore instance must be loaded before use. Passing null loads the Android
                // Keystore without a password or stream.
                keyStore.Load(null);
                KeyStore.SecretKeyEntry secretKeyEntry = keyStore.GetEntry(alias, null) as KeyStore.SecretKeyEntry;

                if (secretKeyEntry == null)
                    return null;

                ISecretKey key = secretKeyEntry.SecretKey;
                
                Cipher cipher = Cipher.GetInstance(cipherKeyMode);
                // The 128-bit tag length must match the one used when encrypting, or the tag check
                // fails.
                var spec = new GCMParameterSpec(128, iv);
                cipher.Init(CipherMode.DecryptMode, key, spec);

                byte[] decryptedData = cipher.DoFinal(encriptedData);

                return System.Text.Encoding.UTF8.GetString(decryptedData);
            }
            catch (Exception)
            {

            }

            return null;
        }

        /// <summary>
        /// Not wrapped in try, so keystore errors reach the caller. Once the key is deleted, any
        /// ciphertext made under this alias can no longer be decrypted.
        /// </summary>
        public void RemoveKey(string alias)
        {
            var keyStore = KeyStore.GetInstance(AndroidKeyStore);
            keyStore.Load(null);
            keyStore.DeleteEntry(alias);
        }

        /// <summary>
        /// Reuses the stored key when the alias exists. Otherwise it creates one whose allowed mode
        /// and padding match cipherKeyMode exactly, because a keystore key refuses any cipher mode
        /// it was not generated for.
        /// </summary>
        private ISecretKey getKey(string alias)
        {
            var keyStore = KeyStore.GetInstance(AndroidKeyStore);
            keyStore.Load(null);
            var existingEntry = keyStore.GetEntry(alias, null) as KeyStore.SecretKeyEntry;
            if (existingEntry != null)
                return existingEntry.SecretKey;

            var keyGenerator = KeyGenerator.GetInstance("AES", AndroidKeyStore);

            var keyGenSpec = new KeyGenParameterSpec.Builder(alias, KeyStorePurpose.Encrypt | KeyStorePurpose.Decrypt)
                              .SetBlockModes("GCM")
                              .SetEncryptionPaddings("NoPadding")
                              .SetKeySize(128)
                              .Build();

            keyGenerator.Init(keyGenSpec);

            // Generating the key also stores it in the keystore under the alias, so the next
            // getKey or decrypt finds it.
            return keyGenerator.GenerateKey();
        }
    }

    public class AndroidUuidManager : Shared.IUuidManager
    {
        private const string alias = "uuidAlias";

        /// <summary>
        /// There are three cases. A plaintext "id" in preferences is deleted, re-stored encrypted
        /// in the cache and returned. With no preference value, the cached ciphertext is decrypted.
        /// If that still yields nothing, a new UUID is generated, stored encrypted and returned.
        /// </summary>
        public virtual string getUuid()
        {
            var pref = Android.App.Application.Context.GetSharedPreferences("UUID", FileCreationMode.Private);
            var uuid = pref.GetString("id", "");
            if (!String.IsNullOrEmpty(uuid))
            {
                var editor = pref.Edit();
                editor.Remove("id");
                // Commit writes synchronously, so the plaintext entry is gone before Encrypt runs.
                editor.Commit();
                Encrypt(uuid);
            }
            else
            {
                uuid = Decrypt();
            }

            if (String.IsNullOrEmpty(uuid))
            {
                uuid = generateUUID();
                Encrypt(uuid);
            }

            return uuid;
        }

        /// <summary>
        /// Guid.ToString uses the hyphenated 36-character form. Virtual, so subclasses can supply
        /// their own identifier.
        /// </summary>
        protected virtual string generateUUID()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// If encryption fails, nothing is written and the cache keeps whatever it held before.
        /// </summary>
        protected void Encrypt(string uuid)
        {
            var keyManager = new KeyManager();
            var data = keyManager.encrypt(alias, uuid);

            if (data == null)
            {
                return;
            }

            var cacheManager = Shared.SmartResolver.GetInstance<Shared.ICacher>();
            
            cacheManager.SaveByteArray("smartUuid_encrypted", data.encryptedStr);
            cacheManager.SaveByteArray("smartUuid_encryptedIv", data.iv);
        }

        protected string Decrypt()
        {
            var keyManager = new KeyManager();
            var cacheManager = Shared.SmartResolver.GetInstance<Shared.ICacher>();

            var encryptedStr = cacheManager.GetByteArray("smartUuid_encrypted");
            var ivStr = cacheManager.GetByteArray("smartUuid_encryptedIv");

            // Either part missing or empty yields null, which makes getUuid generate a fresh UUID.
            if (encryptedStr == null || encryptedStr.Length == 0 || ivStr == null || ivStr.Length == 0)
            {
                return null;
            }

            return keyManager.decrypt(alias, ivStr, encryptedStr);
        }

    }

    public class EncryptionData
    {
        /// <summary>
        /// IV and ciphertext as raw bytes. encryptedStr is a byte array that includes the GCM tag,
        /// not text.
        /// </summary>
        public byte[] iv { get; private set; }
        public byte[] encryptedStr { get; private set; }

        public EncryptionData(byte[] iv, byte[] encryptedStr)
        {
            this.iv = iv;
            this.encryptedStr = encryptedStr;
        }
    }

    /// <summary>
    /// Both auth values exist only as ciphertext in these fields, so they are lost with the
    /// instance and never persisted.
    /// </summary>
    public class AndroidAuthenticationManager : Shared.IAuthenticationManager
    {
        private const string alias = "authAlias";
        private byte[] adminAuth;
        private byte[] adminAuthIv;

        private byte[] shopperAuth;
        private byte[] shopperAuthIv;

        #region IAuthenticationManager implementation

        /// <summary>
        /// On encryption failure, the previous admin ciphertext and IV are kept unchanged.
        /// </summary>
        public void encryptAdminAuth(string auth)
        {
            var data = setAuth(auth);

            if (data == null)
            {
                return;
            }

            adminAuth = data.encryptedStr;
            adminAuthIv = data.iv;
        }

        public void encryptShopperAuth(string auth)
        {
            var data = setAuth(auth);

            if (data == null)
            {
                return;
            }

            shopperAuth = data.encryptedStr;
            shopperAuthIv = data.iv;
        }

        public string getAdminAuth()
        {
            return getAuth(adminAuth, adminAuthIv);
        }

        public string getShopperAuth()
        {
            return getAuth(shopperAuth, shopperAuthIv);
        }

        /// <summary>
        /// Deletes the shared key first, so a later encrypt call generates a new key under the same
        /// alias.
        /// </summary>
        public void clear()
        {
            var keyManager = new KeyManager();
            keyManager.RemoveKey(alias);
            adminAuth = null;
            adminAuthIv = null;
            shopperAuth = null;
            shopperAuthIv = null;
        }

        #endregion

        #region IMPRIVATE

        private EncryptionData setAuth(string auth)
        {
            var keyManager = new KeyManager();

            return keyManager.encrypt(alias, auth);
        }

        private string getAuth(byte[] encrytedData, byte[] iv)
        {
            var keyManager = new KeyManager();
            
            // Returns null before decrypting when nothing has been stored, or after clear has
            // nulled the buffers.
            if (encrytedData == null || encrytedData.Length == 0 || iv == null || iv.Length == 0)
            {
                return null;
            }

            return keyManager.decrypt(alias, iv, encrytedData);
        }


        #endregion
    }
}
