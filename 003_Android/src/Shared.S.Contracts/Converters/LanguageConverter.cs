/*
 * Converts supported-language contracts into Language models, adding a device code for one
 * specific language code.
 */
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model.App;

namespace Shared.MivaLin.Contracts.Converters {
    public class LanguageConverter {

        /// <summary>
        /// A null list gives an empty list, and a null element adds a null entry instead of being
        /// skipped.
        /// </summary>
        public List<Language> Convert(List<LanguageContract> contracts) {
            var languages = new List<Language>();

            if (contracts == null) {
                return languages;
            }

            foreach (var languageContract in contracts) {
                languages.Add(Convert(languageContract));
            }

            return languages;
        }

        public Language Convert(LanguageContract contract) {
            if (contract == null) {
                return null;
            }

            // The device code stays null for every code except "cs", which is given "sk"; the
            // original code is still passed through unchanged.
            string deviceCode = null;
            if (contract.code == "cs") {
                deviceCode = "sk";
            }

            return new Language(contract.code, contract.name, contract.localName, deviceCode);
        }
    }
}
