/*
 * Supplies the Newtonsoft JsonSerializerSettings that callers serialize with.
 */
namespace Shared
{
    public interface IJsonSettings
    {
        Newtonsoft.Json.JsonSerializerSettings getSettings();
    }
}
