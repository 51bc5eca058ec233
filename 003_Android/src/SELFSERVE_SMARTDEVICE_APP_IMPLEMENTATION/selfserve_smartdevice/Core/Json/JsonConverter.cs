/*
 * Sets a string value at a key path inside a JSON object and returns the whole object as one line
 * of text.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Shared
{
	public class JsonConverter
	{
		public static string convert(string json, string[] keys, string value)
		{
			JObject obj = JObject.Parse(json);
			JToken token = obj;

			for (int i = 0; i < keys.Length; i++)
			{
				string key = keys [i];

				// Only the last key is written; each earlier key descends one level.
				if (i == keys.Length - 1)
				{
					token [key] = value;
				}
				else
				{
					token = token [key];
				}
			}

			string str = obj.ToString ();
			return str.Replace('\n',' ');
		}
	}
}
