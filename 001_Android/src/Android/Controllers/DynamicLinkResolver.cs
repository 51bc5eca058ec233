/*
 * Turns an incoming Android intent into a customer id. When the intent carries a data URI, the
 * customer id parsed from its query is stored on the resolved customer card model. Otherwise, or
 * when that yields nothing, the intent goes to the subclass's getDynamicLink. bundleToString only
 * formats the extras for the start log line.
 */
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Widget;
using com.mivalin.android.core.sdk;
using Java.Lang;
using Shared;

namespace com.mivalin.android.core
{
    public abstract class DynamicLinkResolver : IDynamicLinkResolver
    {
        protected abstract void getDynamicLink(Intent intent);

        /// <summary>
        /// Logs first, then tries the deep-link path. getDynamicLink runs when there is no data
        /// URI, no id in its query, or no customer card model to hold it.
        /// </summary>
        public void parseDynamicLink(Intent intent)
        {
            SmartLogger.info(GetType().Name, "DynamicLink - start " + intent.ToString() + " " + bundleToString(intent.Extras));
            if (intent.Data != null)
            {
                if (parseDeepLink(intent))
                {
                    return;
                }
            }

            getDynamicLink(intent);
        }

        /// <summary>
        /// Builds "Bundle[k1=v1, k2=v2]" in KeySet order; e.g. keys a=1 and b=x give "Bundle[a=1,
        /// b=x]", and a null bundle gives "Bundle[null]".
        /// </summary>
        public static string bundleToString(Bundle bundle)
        {
            var extras = new System.Text.StringBuilder("Bundle[");
            if (bundle == null)
            {
                extras.Append("null");
            }
            else
            {
                bool firstPair = true;
                foreach (string key in bundle.KeySet())
                {
                    if (!firstPair)
                    {
                        extras.Append(", ");
                    }
                    var value = bundle.Get(key);
                    extras.Append(key).Append($"={value}");
                    firstPair = false;
                }
            }
            extras.Append("]");

            return extras.ToString();
        }

        private bool parseDeepLink(Intent intent)
        {
            var parser = new Shared.MivaLin.Views.DeepLinkUrlParser();
            // Data and Query are null-propagated, so a missing URI or query reaches the parser as
            // null.
            string uuid = parser.ParseCustomerId(intent?.Data?.Query);

            return !string.IsNullOrEmpty(uuid) && updateUUID(uuid);
        }

        /// <summary>
        /// Returns false when no ICustomerCardDataModelInspector can be resolved, and
        /// parseDynamicLink then falls through to getDynamicLink.
        /// </summary>
        protected bool updateUUID(string customerId)
        {
            var customerCard = SmartResolver.GetInstance<ICustomerCardDataModelInspector>();
            if (customerCard == null)
            {
                return false;
            }

            customerCard.uuid = customerId;
            return true;
        }
    }
}
