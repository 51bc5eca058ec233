/*
 * Stores typed values by string key and reads them back with one getter per type.
 */
namespace Shared
{
    public interface IViewModelAttributesMediator
    {
        void PutBoolean(string key, bool val);
        void PutLong(string key, long val);
        void PutFloat(string key, float val);
        void PutDouble(string key, double val);
        void PutString(string key, string val);
        void PutInt(string key, int val);

        /// <summary>
        /// Leaving out defaultValue passes null, which differs from passing false or 0; GetString's
        /// default is a plain string.
        /// </summary>
        bool GetBoolean(string key, bool? defaultValue = null);
        long GetLong(string key, long? defaultValue = null);
        float GetFloat(string key, float? defaultValue = null);
        double GetDouble(string key, double? defaultValue = null);
        string GetString(string key, string defaultValue = null);
        int GetInt(string key, int? defaultValue = null);
    }
}
