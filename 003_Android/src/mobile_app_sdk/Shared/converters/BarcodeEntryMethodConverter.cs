/*
 * Converts a barcode entry method, an action paired with a reason, between contract and model
 * forms. Each direction checks for null and then hands the two enum fields to the action and
 * reason converters built in the constructor. Their defaults, SCANNED and ORDER, absorb any
 * unlisted values.
 */
using System;
using System.Text;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class BarcodeEntryMethodConverter
    {
        /// <summary>
        /// Neither child converter has fields, so one instance of each serves every call.
        /// </summary>
        private BarcodeEntryActionConverter entryActionConverter;
        private BarcodeEntryReasonConverter entryReasonConverter;

        public BarcodeEntryMethodConverter()
        {
            this.entryActionConverter = new BarcodeEntryActionConverter();
            this.entryReasonConverter = new BarcodeEntryReasonConverter();
        }

        public BarcodeEntryMethod Convert(BarcodeEntryMethodContract entryMethodContract)
        {
            // A null input yields null, not a method with the default action and reason.
            if (entryMethodContract == null)
            {
                return null;
            }
            return new BarcodeEntryMethod(entryActionConverter.Convert(entryMethodContract.action),
                                          entryReasonConverter.Convert(entryMethodContract.reason));
        }

        public BarcodeEntryMethodContract Convert(BarcodeEntryMethod entryMethod)
        {
            if (entryMethod == null)
            {
                return null;
            }
            return new BarcodeEntryMethodContract(entryActionConverter.Convert(entryMethod.action),
                                                  entryReasonConverter.Convert(entryMethod.reason));
        }
    }
}
