/*
 * Holds a star rating and a comment that are updated through setter calls, read back through
 * getters, and reset with clear.
 */
namespace Shared
{
    public interface IRateModelInspector
    {
        void clear();

        string comment { get; }

        void commentTextChanged(string comment);

        void setStars(double stars);

        double stars { get; }
    }
}
