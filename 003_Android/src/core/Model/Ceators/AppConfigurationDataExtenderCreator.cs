/*
 * Creates an empty AppConfigurationDataExtender for deserialization, whatever className is passed;
 * subclasses can override Create.
 */
namespace Shared.MivaLin.Model.Ceators
{
    public class AppConfigurationDataExtenderCreator : IDeserializableCreator<AppConfigurationDataExtender>
    {
        public virtual IDeserializable<AppConfigurationDataExtender> Create(string className)
        {
            return new AppConfigurationDataExtender();
        }
    }
}
