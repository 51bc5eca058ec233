/*
 * Fills the first {...} placeholder in a text with localized values joined by " / ".
 */
using System;
namespace Shared
{
    public class PlaceHolderTextHandler
    {
        public string replacePlaceHolder(string key, string[] placeHolderValues)
        {
            var placeHolder = getPlaceHolder(key);
            var languageSupportsMidSentencecapitals = SmartResolver.GetInstance<ILanguageBehavior>()?.languageSupportsMidSentenceCapitals();

            // If no ILanguageBehavior resolves, the result is null and is treated as true.
            languageSupportsMidSentencecapitals = (languageSupportsMidSentencecapitals != null ? languageSupportsMidSentencecapitals : true);

            // Without values or a placeholder, the text comes back unchanged.
            if (placeHolderValues == null || placeHolderValues.Length == 0 || string.IsNullOrEmpty(placeHolder))
            {
                return key;
            }

            string value = "";
            for (int index = 0; index < placeHolderValues.Length; index++)
            {
                var localisedPlaceHolderValue = LanguageUtils.LocalizedString(placeHolderValues[index]);
                if (index == 0)
                {
                    value += localisedPlaceHolderValue;
                }
                else if (index > 0)
                {
                    value += " / " + localisedPlaceHolderValue;
                }
            }

            // Lowercased when the flag is true; e.g. "Card" and "Cash" give "card / cash", so "Pay
            // with {x}" becomes "Pay with card / cash".
            value = (bool)languageSupportsMidSentencecapitals ? value.ToLower() : value;
            return key.Replace(placeHolder, value);
        }

        private string getPlaceHolder(string input)
        {
            var placeHolderStart = input.IndexOf('{');
            // E.g. "a{b}c" has start 1 and '}' at 3, so the length is 3 and the result is "{b}"; a
            // missing or earlier '}' makes the length zero or less, which gives "".
            var placeHolderLenght = input.IndexOf('}') - placeHolderStart + 1;

            if (placeHolderStart == -1 || placeHolderLenght <= 0)
            {
                return "";
            }

            return input.Substring(placeHolderStart, placeHolderLenght);
        }
    }
}
