/*
 * Converts users between contract and model, copying the id, user name, name and system roles.
 * Role mapping is not symmetric. On the way in, unrecognized contract roles are dropped from the
 * list. On the way out, unrecognized model roles are kept as ClientUnknown. Both directions always
 * produce a non-null role list, even when the source list is null.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Converters
{
    public class UserConverter
    {
        public User Convert(UserContract userContract)
        {
            if (userContract == null)
            {
                return null;
            }

            // The role list is built even when systemRoles is null, so the resulting User always
            // gets a list, which may be empty.
            List<Role> roles = new List<Role>();
            if (userContract.systemRoles != null)
            {
                foreach (var roleContract in userContract.systemRoles)
                {
                    var role = Convert(roleContract);
                    // Only roles with a known mapping are kept; for example, [ROLE_ADMIN,
                    // ClientUnknown] becomes [Admin].
                    if (role.HasValue)
                    {
                        roles.Add(role.Value);
                    }
                }
            }

            return new User(userContract.id, roles, userContract.userName, userContract.name);
        }

        public UserContract Convert(User user)
        {
            if (user == null)
            {
                return null;
            }

            // Every model role produces one contract entry, and unmapped ones become ClientUnknown
            // instead of being dropped, so the output has the same count as the input.
            List<RoleContract> roleContracts = new List<RoleContract>();
            if (user.systemRoles != null)
            {
                foreach (var role in user.systemRoles)
                {
                    roleContracts.Add(Convert(role));
                }
            }

            return new UserContract(user.id, roleContracts, user.userName, user.name);
        }

        /// <summary>
        /// Returns a nullable so the caller can tell an unmapped contract role apart and leave it
        /// out of the user's roles.
        /// </summary>
        private Role? Convert(RoleContract roleContract)
        {
            switch (roleContract)
            {
                case RoleContract.ROLE_SUPERVISOR:
                    return Role.Supervisor;
                case RoleContract.ROLE_ADMIN:
                    return Role.Admin;
                case RoleContract.ROLE_SDK:
                    return Role.Sdk;
                case RoleContract.ROLE_SAMPLER:
                    return Role.Sampler;
                case RoleContract.RETAILER_ADMIN_RO:
                    return Role.AdminRo;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps the same five roles back; the default returns ClientUnknown rather than null,
        /// because the contract list keeps every entry.
        /// </summary>
        private RoleContract Convert(Role role)
        {
            switch (role)
            {
                case Role.Supervisor:
                    return RoleContract.ROLE_SUPERVISOR;
                case Role.Admin:
                    return RoleContract.ROLE_ADMIN;
                case Role.Sdk:
                    return RoleContract.ROLE_SDK;
                case Role.Sampler:
                    return RoleContract.ROLE_SAMPLER;
                case Role.AdminRo:
                    return RoleContract.RETAILER_ADMIN_RO;
                default:
                    return RoleContract.ClientUnknown;
            }
        }
    }
}
