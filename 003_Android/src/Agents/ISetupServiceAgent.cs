/*
 * Registration contract with a normal Register and a RegisterMock variant; it does not extend the
 * agent base.
 */
namespace MivaLin.ServiceAgent
{
    public interface ISetupServiceAgent
    {
        void Register();

        void RegisterMock();
    }
}
