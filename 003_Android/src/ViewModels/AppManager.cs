/*
 * A process-wide singleton holding a string-keyed bag of arbitrary objects that other code can set
 * and read back.
 */
namespace Shared
{
	using System.Collections.Generic;
	using Android.Content;

	public class AppManager
	{
		public static AppManager instance = new AppManager();

		Dictionary<string, object> AdditionalAttributes = new Dictionary<string, object>();

		private AppManager()
		{

		}

        public void initializeMvxApplication(Context applicationContext)
        {
        }

        /// <summary>
        /// Adding an existing key overwrites its value instead of throwing.
        /// </summary>
        public void AddObjectToAdditionalAttributes(string key, object value)
		{
			if (AdditionalAttributes.ContainsKey(key))
			{
				AdditionalAttributes[key] = value;
			} else
			{
				AdditionalAttributes.Add(key, value);
			}
		}

		public object GetObjectFromAdditionalAttributes(string key)
		{
			if (AdditionalAttributes.ContainsKey(key))
			{
				return AdditionalAttributes[key];
			}
			// A missing key yields the boxed bool false, so the bool getter returns false for it.
			return false;
		}

		public bool GetBoolFromAdditionalAttributes(string key)
		{
			// The stored value's ToString must parse as "True" or "False", in any letter case. For
			// example, a stored "yes" or 1 fails to parse and gives false.
			bool.TryParse(GetObjectFromAdditionalAttributes(key).ToString(), out var value);
			return value;
		}
	}
}
