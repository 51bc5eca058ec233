/*
 * Lists which barcode symbologies are accepted for each kind of scan: general, items, member
 * cards, carts, waves, payment towers, gift cards and manager approvals. Every getter builds a new
 * list on each call, so a caller may change the result without affecting later calls. All getters
 * are virtual, so a subclass can narrow or widen one category alone. getAllSupportedTypes gathers
 * seven of these lists in a fixed order, and getManagerApproval is not among them.
 */
using com.mivalin.devices.api;
using System.Collections.Generic;

namespace Shared
{
    public class BarcodeTypesBase : IBarcodeTypes
    {
        /// <summary>
        /// This is the broadest set, with twelve symbologies, and it is the only list here that
        /// includes Pdf417.
        /// </summary>
        public virtual List<BarcodeType> getAll()
        {
            List<BarcodeType> supportedTypes = new List<BarcodeType>();
            supportedTypes.Add(BarcodeType.DataBar14);
            supportedTypes.Add(BarcodeType.DataBarLimited);
            supportedTypes.Add(BarcodeType.DataBarExpanded);
            supportedTypes.Add(BarcodeType.DataMatrix);
            supportedTypes.Add(BarcodeType.Code128);
            supportedTypes.Add(BarcodeType.ITF);
            supportedTypes.Add(BarcodeType.EAN8);
            supportedTypes.Add(BarcodeType.EAN13);
            supportedTypes.Add(BarcodeType.QR);
            supportedTypes.Add(BarcodeType.UPCA);
            supportedTypes.Add(BarcodeType.UPCE);
            supportedTypes.Add(BarcodeType.Pdf417);
            return supportedTypes;
        }

        /// <summary>
        /// Same as getAll without QR and Pdf417, leaving ten symbologies.
        /// </summary>
        public virtual List<BarcodeType> getItems()
        {
            List<BarcodeType> supportedTypes = new List<BarcodeType>();
            supportedTypes.Add(BarcodeType.DataBar14);
            supportedTypes.Add(BarcodeType.DataBarLimited);
            supportedTypes.Add(BarcodeType.DataBarExpanded);
            supportedTypes.Add(BarcodeType.DataMatrix);
            supportedTypes.Add(BarcodeType.Code128);
            supportedTypes.Add(BarcodeType.ITF);
            supportedTypes.Add(BarcodeType.EAN8);
            supportedTypes.Add(BarcodeType.EAN13);
            supportedTypes.Add(BarcodeType.UPCA);
            supportedTypes.Add(BarcodeType.UPCE);
            return supportedTypes;
        }

        /// <summary>
        /// Five linear symbologies, listed with EAN8 and EAN13 first rather than in getAll's order.
        /// </summary>
        public virtual List<BarcodeType> getMemberCard()
        {
            List<BarcodeType> supportedTypes = new List<BarcodeType>();
            supportedTypes.Add(BarcodeType.EAN8);
            supportedTypes.Add(BarcodeType.EAN13);
            supportedTypes.Add(BarcodeType.Code128);
            supportedTypes.Add(BarcodeType.DataBar14);
            supportedTypes.Add(BarcodeType.ITF);
            return supportedTypes;
        }

        /// <summary>
        /// Carts accept only the two 2D symbologies DataMatrix and QR, and getWave returns the same
        /// pair.
        /// </summary>
        public virtual List<BarcodeType> getCart()
        {
            List<BarcodeType> supportedTypes = new List<BarcodeType>();
            supportedTypes.Add(BarcodeType.DataMatrix);
            supportedTypes.Add(BarcodeType.QR);
            return supportedTypes;
        }

        public virtual List<BarcodeType> getWave()
        {
            List<BarcodeType> supportedTypes = new List<BarcodeType>();
            supportedTypes.Add(BarcodeType.DataMatrix);
            supportedTypes.Add(BarcodeType.QR);

            return supportedTypes;
        }
        /// <summary>
        /// QR only, the same as getManagerApproval.
        /// </summary>
        public virtual List<BarcodeType> getPaymentTower()
        {
            List<BarcodeType> supportedTypes = new List<BarcodeType>();
            supportedTypes.Add(BarcodeType.QR);

            return supportedTypes;
        }

        /// <summary>
        /// Gift cards accept only DataBarExpanded.
        /// </summary>
        public virtual List<BarcodeType> getGiftCard()
        {
            List<BarcodeType> supportedTypes = new List<BarcodeType>();
            supportedTypes.Add(BarcodeType.DataBarExpanded);
            return supportedTypes;
        }

        public virtual List<BarcodeType> getManagerApproval()
        {
            List<BarcodeType> supportedTypes = new List<BarcodeType>();
            supportedTypes.Add(BarcodeType.QR);
            return supportedTypes;
        }

        /// <summary>
        /// Positions in the result are 0 all, 1 items, 2 member card, 3 cart, 4 wave, 5 payment
        /// tower and 6 gift card. The calls go through the virtual getters, so a subclass override
        /// shows up here too.
        /// </summary>
        public List<List<BarcodeType>> getAllSupportedTypes()
        {
            List<List<BarcodeType>> listOfSupportedTypes = new List<List<BarcodeType>>();
            listOfSupportedTypes.Add(getAll());
            listOfSupportedTypes.Add(getItems());
            listOfSupportedTypes.Add(getMemberCard());
            listOfSupportedTypes.Add(getCart());
            listOfSupportedTypes.Add(getWave());
            listOfSupportedTypes.Add(getPaymentTower());
            listOfSupportedTypes.Add(getGiftCard());
            return listOfSupportedTypes;
        }
    }
}
