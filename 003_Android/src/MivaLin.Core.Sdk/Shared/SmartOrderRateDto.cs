/*
 * JSON shape for an order rating: a text entry and its numeric rank.
 */
using Newtonsoft.Json;

namespace Shared
{
    public class SmartOrderRateDto
    {
        [JsonProperty(PropertyName = "text")]
        public string Text { get; set; }

        [JsonProperty(PropertyName = "rank")]
        public double Rank { get; set; }
    }
}
