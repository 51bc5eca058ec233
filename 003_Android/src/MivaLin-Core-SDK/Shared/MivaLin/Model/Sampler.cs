/*
 * Holds a sampler's ids, name, sample count and store; toObj builds one from JSON text through
 * Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace Shared
{
    public class Sampler
    {
        public long id { get; set; }
        public string name { get; set; }
        public long samplesCount { get; set; }
        public string uuid { get; set; }
        public Store store { get; set; }

        public static Sampler toObj(string json)
        {
            return JsonConvert.DeserializeObject<Sampler>(json);
        }
    }
}
