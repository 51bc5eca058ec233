/*
 * Describes a language by code, name and localName, all plain strings.
 */
namespace Shared.MivaLin.Contracts.Model.App
{
    public class LanguageContract
    {
        public string code { get; set; }
        public string name { get; set; }
        public string localName { get; set; }
    }
}
