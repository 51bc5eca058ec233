using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Responses;

namespace Shared.MivaLin.Contracts.Converters
{
    /// <summary>
    /// The old configuration by category is a list of name/value pairs carrying the keys of the mobile
    /// configuration; they are read as a mobile configuration and converted as one.
    /// </summary>
    [Obsolete("[3.16.0] AppConfigurationConverter is deprecated, please use MobileConfigurationConverter instead")]
    public class AppConfigurationConverter : IAppConfigurationConverter
    {
        public SmartAppConfiguration Convert(List<AppConfigContract> appConfigContracts)
        {
            JObject configuration = new JObject();
            if (appConfigContracts != null)
            {
                foreach (var appConfigContract in appConfigContracts)
                {
                    if (appConfigContract?.name != null)
                    {
                        configuration[appConfigContract.name] = Value(appConfigContract.value);
                    }
                }
            }

            var mobileConfiguration = configuration.ToObject<MobileConfigurationResponse>();
            return new MobileConfigurationConverter().Convert(mobileConfiguration);
        }

        // a value holding a list or an object is its JSON text
        private JToken Value(string value)
        {
            var text = value?.Trim();
            if (text != null && (text.StartsWith("[") || text.StartsWith("{")))
            {
                return JToken.Parse(text);
            }
            return value;
        }
    }
}
