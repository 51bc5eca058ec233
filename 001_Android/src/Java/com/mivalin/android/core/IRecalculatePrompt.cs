/*
 * Recalculation prompt that exposes only show and hide.
 */
namespace Shared
{
    public interface IRecalculatePrompt
    {
        void hide();

        void show();
    }
}
