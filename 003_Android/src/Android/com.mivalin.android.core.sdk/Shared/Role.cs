/*
 * User roles, Supervisor 0 to AdminRo 4, in the same order as RoleContract.
 */
namespace Shared
{
    public enum Role
    {
        Supervisor,
        Admin,
        Sdk,
        Sampler,
        AdminRo
    }
}
