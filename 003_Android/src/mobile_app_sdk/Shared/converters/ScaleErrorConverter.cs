/*
 * Maps scale errors between the contract and model enums in both directions, through nullable and
 * non-nullable overloads. The nullable overloads pass null through; any other value is unwrapped
 * and handed to the matching non-nullable overload, which switches on the name. Every unlisted
 * value, in either direction, becomes ClientUnknown.
 */
using System;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class ScaleErrorConverter
    {
        public ScaleError? Convert(ScaleErrorContract? scaleErrorContract)
        {
            if (scaleErrorContract == null)
            {
                return null;
            }

            // The cast to the non-nullable type is what selects the switching overload. Passing
            // the nullable value on directly would bind to this same method and recurse without
            // end.
            return Convert((ScaleErrorContract)scaleErrorContract);
        }

        public ScaleErrorContract? Convert(ScaleError? scaleError)
        {
            if (scaleError == null)
            {
                return null;
            }

            return Convert((ScaleError)scaleError);
        }

        /// <summary>
        /// A non-nullable argument binds here rather than to the nullable overload, because the
        /// exact type is the better match.
        /// </summary>
        public ScaleError Convert(ScaleErrorContract scaleErrorContract)
        {
            switch (scaleErrorContract)
            {
                case ScaleErrorContract.ScaleUnstable:
                    {
                        return ScaleError.ScaleUnstable;
                    }
                case ScaleErrorContract.ScaleOverWeight:
                    {
                        return ScaleError.ScaleOverWeight;
                    }
                case ScaleErrorContract.ScaleUnreachable:
                    {
                        return ScaleError.ScaleUnreachable;
                    }
                case ScaleErrorContract.ScaleZeroWeight:
                    {
                        return ScaleError.ScaleZeroWeight;
                    }
                case ScaleErrorContract.ClientUnknown:
                    {
                        return ScaleError.ClientUnknown;
                    }
                // Any contract value other than the five listed, such as a number cast to the enum
                // that has no name, becomes ClientUnknown, so the switch never throws.
                default:
                    return ScaleError.ClientUnknown;
            }
        }

        public ScaleErrorContract Convert(ScaleError scaleError)
        {
            switch (scaleError)
            {
                case ScaleError.ScaleUnstable:
                    {
                        return ScaleErrorContract.ScaleUnstable;
                    }
                case ScaleError.ScaleOverWeight:
                    {
                        return ScaleErrorContract.ScaleOverWeight;
                    }
                case ScaleError.ScaleUnreachable:
                    {
                        return ScaleErrorContract.ScaleUnreachable;
                    }
                case ScaleError.ScaleZeroWeight:
                    {
                        return ScaleErrorContract.ScaleZeroWeight;
                    }
                case ScaleError.ClientUnknown:
                    {
                        return ScaleErrorContract.ClientUnknown;
                    }
                default:
                    return ScaleErrorContract.ClientUnknown;
            }
        }
    }
}
