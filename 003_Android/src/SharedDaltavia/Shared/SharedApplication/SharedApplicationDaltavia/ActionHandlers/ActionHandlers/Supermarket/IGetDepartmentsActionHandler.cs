/*
 * Action handler that gets the departments; its Initialize takes no arguments.
 */
namespace Shared
{
    public interface IGetDepartmentsActionHandler : IActionHandlerBase
    {
        void Initialize();
    }
}
