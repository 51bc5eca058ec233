/*
 * Lets bag logic redraw the whole table or a single row by index.
 */
namespace Shared.MivaLin.Interfaces
{
    public interface IBagsViewDelegate
    {
        void refreshTable();

        void refreshRow(int row);
    }
}
