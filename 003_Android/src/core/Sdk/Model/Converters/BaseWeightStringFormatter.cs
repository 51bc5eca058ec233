/*
 * Shares the trimming loop for weight text; subclasses supply the cleanup rule and the length
 * limit.
 */
namespace Shared.MivaLin.Views.Converters
{
    public abstract class BaseWeightStringFormatter
    {
        public string format(string weight)
        {
            // Each pass drops the last character and re-cleans, since cleanup can change the
            // length again.
            while(weight.Length > getMaxCharacters() ) // remove extra characters
                weight = reformatWeight(weight.Substring(0,weight.Length-1));

            return reformatWeight(weight);
        }

        public virtual string unformat(string weight)
        {
            return weight;
        }
        protected abstract string reformatWeight(string weight);
        protected abstract int getMaxCharacters();
    }
}
