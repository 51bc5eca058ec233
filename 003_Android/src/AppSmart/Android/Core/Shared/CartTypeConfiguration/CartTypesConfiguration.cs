/*
 * Works out which cart word (cart or basket) a scan instruction should use, and puts its localized
 * form into the {cartType} placeholder of a localized text. The cart type comes from the first
 * cart of the active order, else from the retailer's configured cart types, with Trolley as the
 * fallback. When several types are configured and the order has no carts, both keys come back. The
 * two lifecycle managers are resolved once in the constructor and may be null, since SmartResolver
 * returns null on failure. A subclass supplies manipulateText, which reshapes the localized cart
 * word before it is substituted.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared
{

    public abstract class CartTypesConfiguration : ICartTypesConfiguration
    {
        private IApplicationLifecycleManager applicationLifecycleManager;
        private ITransactionLifecycleManager transactionLifecycleManager;
        /// <summary>
        /// Filled on the first read of SupportedCartTypes. A set replaces it, and setting null
        /// makes the next read reload from configuration.
        /// </summary>
        private List<Shared.MivaLin.Model.CartType> _supportedCartTypes;       

        /// <summary>
        /// ParseCartTypeText rewrites only texts that contain this marker, and
        /// GetScanInstructionText replaces every occurrence of it.
        /// </summary>
        private readonly string cartTypePlaceHolder = "{cartType}";
        private readonly string cartKey = "cart";
        private readonly string basketKey = "basket";
        private readonly string multiTypeKey = "multi_cart_types";

        public CartTypesConfiguration()
        {
            applicationLifecycleManager = SmartResolver.GetInstance<IApplicationLifecycleManager>();
            transactionLifecycleManager = SmartResolver.GetInstance<ITransactionLifecycleManager>();
        }

        public List<Shared.MivaLin.Model.CartType> SupportedCartTypes
        {
            get
            {
                if (_supportedCartTypes == null)
                {
                    var types = applicationLifecycleManager?.GetAppConfiguration()?.generalConfiguration?.retailerCartTypes;
                    if (types == null)
                    {
                        _supportedCartTypes = new List<Shared.MivaLin.Model.CartType>();
                    }
                    else
                    {
                        // Copies the configured list, so adding the Trolley fallback below does
                        // not change the configuration's own list.
                        _supportedCartTypes = new List<Shared.MivaLin.Model.CartType>(types);
                    }
                }

                // This runs on every read, not just the first. An empty list, whether loaded or
                // set, gets Trolley added, so callers can always index [0].
                if (_supportedCartTypes.Count == 0)
                {
                    _supportedCartTypes.Add(Shared.MivaLin.Model.CartType.Trolley);
                }

                return _supportedCartTypes;
            }
            set
            {
                _supportedCartTypes = value;
            }
        }

        /// <summary>
        /// For example, an order whose first cart is a Basket gives [basket]. No carts with
        /// configured [Trolley, Basket] gives [cart, basket]. No carts and nothing configured gives
        /// [cart] through the Trolley fallback.
        /// </summary>
        public string[] getScanInstructionResourceCartType(SmartOrder activeOrder)
        {
            List<Cart> carts = activeOrder?.carts;
            Shared.MivaLin.Model.CartType? cartType = null;
            if (carts != null && carts.Count > 0)
            {
                // Only the first cart decides the type for the whole order. A null type counts as
                // Trolley, so an order with carts never falls back to the configured list.
                cartType = activeOrder?.carts[0].type;
                cartType = cartType ?? Shared.MivaLin.Model.CartType.Trolley;
            }

            if (cartType == null)
            {
                List <Shared.MivaLin.Model.CartType> supportedCartTypes = SupportedCartTypes;
                // With two or more configured types and no cart to decide, both keys are returned
                // instead of picking one.
                if (supportedCartTypes.Count > 1)
                {
                    return new string[] { cartKey, basketKey };
                }
                cartType = supportedCartTypes[0];
            }

            return getScanInstructionResourceCartType(cartType);
        }

        /// <summary>
        /// Always returns exactly one key. Basket maps to basket; Trolley, any other type and null
        /// all map to cart.
        /// </summary>
        public string[] getScanInstructionResourceCartType(Shared.MivaLin.Model.CartType? cartType)
        {
            string[] scanInstructionResource = new string[1];
            if (cartType != null)
            {
                switch (cartType)
                {
                    case Shared.MivaLin.Model.CartType.Basket:
                        scanInstructionResource[0] = basketKey;
                        break;
                    case Shared.MivaLin.Model.CartType.Trolley:
                        scanInstructionResource[0] = cartKey;
                        break;
                    default:
                        scanInstructionResource[0] = cartKey;
                        break;
                }
            }
            else
            {
                scanInstructionResource[0] = cartKey;
            }

            return scanInstructionResource;
        }

        public string GetScanInstructionText(SmartOrder activeOrder, string key)
        {
            // Only the first key is used, so the two-key case from the order overload resolves to
            // cart.
            string[] cartTypeKey = getScanInstructionResourceCartType(activeOrder);
            return GetScanInstructionText(cartTypeKey[0], key);
        }
        public string GetScanInstructionText(Shared.MivaLin.Model.CartType? cartType, string key)
        {
            string[] cartTypeKey = getScanInstructionResourceCartType(cartType);
            return GetScanInstructionText(cartTypeKey[0], key);
        }

        public string ParseCartTypeText(string instructionText)
        {
            // Text without the placeholder comes back unchanged. Otherwise the cart key is taken
            // from the order the transaction lifecycle manager holds at call time.
            if (instructionText.Contains(cartTypePlaceHolder))
            {
                string[] cartTypeKey = getScanInstructionResourceCartType(transactionLifecycleManager.GetSmartOrder());
                return GetScanInstructionText(cartTypeKey[0], instructionText);
            }

            return instructionText;
        }

        /// <summary>
        /// Loads the localized text and picks the cart word for cartTypeKey. It then lets the
        /// subclass adjust that word, passing the position of the first '{', and replaces every
        /// {cartType} with the result. If the text has no '{', the position passed is -1.
        /// </summary>
        private string GetScanInstructionText(string cartTypeKey, string key)
        {
            string text = LanguageUtils.LocalizedString(key);

            int placeholderIndex = text.IndexOf('{');

            string localizedCartType;
            if (cartTypeKey == multiTypeKey)
            {
                string prefix = getPrefix(text);
                string postfix = getPostfix(text);
                // Repeats the characters attached to the placeholder for each word. For example,
                // text "the x{cartType}y" gives prefix "x" and postfix "y", so the result reads
                // "the x" + cart + "y / x" + basket + "y".
                localizedCartType = LanguageUtils.LocalizedString(cartKey) + postfix + " / " + prefix + LanguageUtils.LocalizedString(basketKey);
            }
            else
            {
                localizedCartType = LanguageUtils.LocalizedString(cartTypeKey);
            }

            localizedCartType = manipulateText(placeholderIndex, localizedCartType);

            text = text.Replace(cartTypePlaceHolder, localizedCartType);
            return text;
        }

        /// <summary>
        /// Subclass hook. It receives the first '{' position in the localized text (or -1) and the
        /// localized cart word, and returns the word to substitute.
        /// </summary>
        protected abstract string manipulateText(int startIndex, string text);

        /// <summary>
        /// Collects the non-space characters directly left of the first '{', walking leftwards
        /// until a space. It returns empty when '{' is the first character.
        /// </summary>
        private string getPrefix(string input)
        {
            int placeholderIndex = input.IndexOf('{');
            if (placeholderIndex == 0)
            {
                return "";
            }
            int index = placeholderIndex - 1;

            string prefix = "";
            bool endOfPrefix = false;

            for (; index > 0 && !endOfPrefix; index--)
            {
                char ch = input[index];

                if (ch == ' ')
                {
                    endOfPrefix = true;
                }
                else
                {
                    prefix += ch;
                }
            }

            return prefix;
        }
        /// <summary>
        /// Collects the characters right after the first '}' up to the next space or the end of the
        /// text. With no '}', IndexOf gives -1, so collection starts at index 0.
        /// </summary>
        private string getPostfix(string input)
        {
            int postfixIndex = input.IndexOf('}') + 1;

            string postfix = "";

            bool endOfPostfix = false;

            for (int maxIndex = input.Length; postfixIndex < maxIndex && !endOfPostfix; postfixIndex++)
            {
                char ch = input[postfixIndex];

                if (ch == ' ')
                {
                    endOfPostfix = true;
                }
                else
                {
                    postfix += ch;
                }
            }

            return postfix;
        }
    }
}
