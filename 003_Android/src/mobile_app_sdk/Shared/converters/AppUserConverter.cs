/*
 * Builds an AppUser domain object from an AppUserContract, in that direction only. Scalar fields
 * pass straight through, and the nested member contract becomes a Member only when one is present.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class AppUserConverter
    {
        public AppUser Convert(AppUserContract appUserContract)
        {
            if (appUserContract == null)
            {
                return null;
            }

            MemberContract memberContract = appUserContract.member;
            Member member = null;

            // A missing member leaves member null, so the AppUser is still built instead of the
            // whole conversion failing.
            if (memberContract != null) {
                member = new Member(memberContract.dataExtenders, memberContract.customer);
            }


            return new AppUser(appUserContract.id,
                               appUserContract.name,
                               appUserContract.uuid,
                               appUserContract.appVersion,
                               appUserContract.trustLevel,
                               member);
        }
    }
}
