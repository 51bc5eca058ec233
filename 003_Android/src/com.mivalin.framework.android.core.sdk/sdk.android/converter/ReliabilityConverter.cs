/*
 * Translates reliability values between the contract enum and the client enum. The nullable
 * overloads pass null straight through; otherwise they unwrap the value and call the non-nullable
 * overloads. The four named levels map one to one, and any other value becomes ClientUnknown on
 * the target side.
 */
using System;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ReliabilityConverter
    {

        public Reliability? Convert(Shared.MivaLin.Contracts.Model.ReliabilityContract? reliabilityContract)
        {
            if (reliabilityContract == null)
            {
                return null;
            }

            // Passing .Value selects the non-nullable overload below, so a contract that has a
            // value always produces a non-null result.
            return Convert(reliabilityContract.Value);
        }

        public Shared.MivaLin.Contracts.Model.ReliabilityContract? Convert(Reliability? reliability)
        {
            if (reliability == null)
            {
                return null;
            }

            return Convert(reliability.Value);
        }

        public Reliability Convert(Shared.MivaLin.Contracts.Model.ReliabilityContract reliabilityContract)
        {
            switch (reliabilityContract)
            {
                case Shared.MivaLin.Contracts.Model.ReliabilityContract.NONE:
                    return Reliability.NONE;
                case Shared.MivaLin.Contracts.Model.ReliabilityContract.LIMITED:
                    return Reliability.LIMITED;
                case Shared.MivaLin.Contracts.Model.ReliabilityContract.PERFECT:
                    return Reliability.PERFECT;
                case Shared.MivaLin.Contracts.Model.ReliabilityContract.WEIGHTED:
                    return Reliability.WEIGHTED;
            }

            // Any value outside the four known levels lands here, including the contract's own
            // ClientUnknown. For example, ReliabilityContract.ClientUnknown falls through the
            // switch and returns Reliability.ClientUnknown, so the unknown marker survives a round
            // trip.
            return Reliability.ClientUnknown;
        }

        public Shared.MivaLin.Contracts.Model.ReliabilityContract Convert(Reliability reliability)
        {
            switch (reliability)
            {
                case Reliability.NONE:
                    return Shared.MivaLin.Contracts.Model.ReliabilityContract.NONE;
                case Reliability.LIMITED:
                    return Shared.MivaLin.Contracts.Model.ReliabilityContract.LIMITED;
                case Reliability.PERFECT:
                    return Shared.MivaLin.Contracts.Model.ReliabilityContract.PERFECT;
                case Reliability.WEIGHTED:
                    return Shared.MivaLin.Contracts.Model.ReliabilityContract.WEIGHTED;
            }

            // Likewise, Reliability.ClientUnknown and any unlisted client value are sent back as
            // the contract's ClientUnknown.
            return Shared.MivaLin.Contracts.Model.ReliabilityContract.ClientUnknown;
        }

    }
}
