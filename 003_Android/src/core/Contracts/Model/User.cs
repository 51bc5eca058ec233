/*
 * Carries a user's id, login name, display name and system roles, all set through the constructor
 * and still writable afterward.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts
{
    public class UserContract
    {
        public long id { get; set; }
        public List<RoleContract> systemRoles { get; set; }
        public string userName { get; set; }
        public string name { get; set; }

        public UserContract(long id, List<RoleContract> systemRoles, string userName, string name)
        {
            this.id = id;
            this.systemRoles = systemRoles;
            this.userName = userName;
            this.name = name;
        }
    }
}
