/*
 * Stores and reads typed values in Android SharedPreferences, using one string key to choose both
 * the preferences file and the entry inside it. Every public method first passes the key through
 * parseKey. It then opens that file in private mode and reads or edits a single entry. Byte arrays
 * go through the string methods as Base64 text.
 */
using System;
using Android.App;
using Android.Content;
using Shared;
using Android;
using Android.Preferences;

namespace com.mivalin.android.core.sdk
{
    public class Cacher : ICacher
    {
        /// <summary>
        /// Pairs the preferences file name (tableKey) with the entry name inside that file
        /// (rowKey).
        /// </summary>
        private class CacherKeyPair
        {
            public string tableKey
            {
                get;
            }
            public string rowKey
            {
                get;
            }

            public CacherKeyPair(string tableKey, string rowKey)
            {
                this.tableKey = tableKey;
                this.rowKey = rowKey;
            }
        }

        /// <summary>
        /// Each Save method opens its own editor and calls Commit, which writes to disk
        /// synchronously before returning.
        /// </summary>
        public void SaveBool(string key, bool value)
        {
            CacherKeyPair keyPair = parseKey(key);

            var prefsEditor = Application.Context.GetSharedPreferences(keyPair.tableKey, FileCreationMode.Private).Edit();
            prefsEditor.PutBoolean(keyPair.rowKey, value);
            prefsEditor.Commit();
        }

        public void SaveInt(string key, int value)
        {
            CacherKeyPair keyPair = parseKey(key);

            var prefsEditor = Application.Context.GetSharedPreferences(keyPair.tableKey, FileCreationMode.Private).Edit();
            prefsEditor.PutInt(keyPair.rowKey, value);
            prefsEditor.Commit();
        }

        public void SaveString(string key, string value)
        {
            CacherKeyPair keyPair = parseKey(key);

            var prefsEditor = Application.Context.GetSharedPreferences(keyPair.tableKey, FileCreationMode.Private).Edit();
            prefsEditor.PutString(keyPair.rowKey, value);
            prefsEditor.Commit();
        }

        public void SaveLong(string key, long value)
        {
            CacherKeyPair keyPair = parseKey(key);

            var prefsEditor = Application.Context.GetSharedPreferences(keyPair.tableKey, FileCreationMode.Private).Edit();
            prefsEditor.PutLong(keyPair.rowKey, value);
            prefsEditor.Commit();
        }


        /// <summary>
        /// The bytes are stored as Base64 text under the same key, so GetString on that key returns
        /// the encoded text rather than the raw bytes.
        /// </summary>
        public void SaveByteArray(string key, byte[] value)
        {
            string stringData = System.Convert.ToBase64String(value);
            SaveString(key, stringData);
        }

        /// <summary>
        /// Missing entries return the default passed here: false for bools, 0 for ints and longs,
        /// and "" for strings.
        /// </summary>
        public bool GetBool(string key)
        {
            CacherKeyPair keyPair = parseKey(key);

            var prefSaved = Application.Context.GetSharedPreferences(keyPair.tableKey, FileCreationMode.Private);
            return prefSaved.GetBoolean(keyPair.rowKey, false);
        }

        public int GetInt(string key)
        {
            CacherKeyPair keyPair = parseKey(key);

            var prefSaved = Application.Context.GetSharedPreferences(keyPair.tableKey, FileCreationMode.Private);
            return prefSaved.GetInt(keyPair.rowKey, 0);
        }

        public string GetString(string key)
        {
            CacherKeyPair keyPair = parseKey(key);

            var prefSaved = Application.Context.GetSharedPreferences(keyPair.tableKey, FileCreationMode.Private);
            return prefSaved.GetString(keyPair.rowKey, "");
        }

        public long getLong(string key)
        {
            CacherKeyPair keyPair = parseKey(key);

            var prefSaved = Application.Context.GetSharedPreferences(keyPair.tableKey, FileCreationMode.Private);
            return prefSaved.GetLong(keyPair.rowKey, 0);
        }

        public byte[] GetByteArray(string key)
        {
            // This decodes whatever GetString returns, so a value saved with SaveString that is
            // not valid Base64 throws FormatException.
            return  System.Convert.FromBase64String(GetString(key));
        }

        public void removeObjectForKey(string key)
        {
            CacherKeyPair keyPair = parseKey(key);

            var prefSaved = Application.Context.GetSharedPreferences(keyPair.tableKey, FileCreationMode.Private);
            var edit = prefSaved.Edit();

            edit.Remove(keyPair.rowKey);
            // Apply updates the in-memory preferences at once but writes to disk in the
            // background, unlike the Commit used by the Save methods.
            edit.Apply();
        }

        private CacherKeyPair parseKey(string key)
        {
            // The key is split only at its first underscore. For example, "user_last_login" gives
            // table "user" and row "last_login". A key with no underscore, such as "token", goes
            // to the fixed default table. A null key throws at Split.
            string[] split = key.Split(new[] { '_' }, 2);

            string tableKey;
            string rowKey;
            if (split.Length > 1)
            {
                tableKey = split[0];
                rowKey = split[1];
            }
            else
            {
                tableKey = "Mivalin";
                rowKey = split[0];
            }

            return new CacherKeyPair(tableKey, rowKey);
        }
    }
}
