/*
 * Collects bundles and simple scanned item contracts into two lists that start empty and are never
 * set to null by the add methods. Each add overload appends whatever non-null, non-empty input it
 * receives and ignores the rest. Callers can therefore merge partial results without checking them
 * first.
 */
using System.Collections.Generic;

namespace Shared.MivaLin.Contracts.Model
{
    public class SimpleBundleContainer
    {    
        public List<BundleContract> bundles { get; set;} = new List<BundleContract>();
        public List<SimpleScannedItemContract> scannedItemContracts { get; set; } = new List<SimpleScannedItemContract>();
        
        /// <summary>
        /// Takes one bundle and a list of items; either may be omitted or null. The caller's list
        /// is not kept; only its elements are appended.
        /// </summary>
        public void add(BundleContract bundle = null, List<SimpleScannedItemContract> scannedItemContracts = null)
        {
            if (bundle != null)
            {
                bundles.Add(bundle);
            }

            if (scannedItemContracts != null && scannedItemContracts.Count > 0)
            {
                this.scannedItemContracts.AddRange(scannedItemContracts);
            }
        }

        /// <summary>
        /// Same as the overload above, but for a list of bundles, which are appended in order.
        /// </summary>
        public void add(List<BundleContract> bundles = null, List<SimpleScannedItemContract> scannedItemContracts = null)
        {
            if (bundles != null && bundles.Count > 0)
            {
                this.bundles.AddRange(bundles);
            }

            if (scannedItemContracts != null && scannedItemContracts.Count > 0)
            {
                this.scannedItemContracts.AddRange(scannedItemContracts);
            }
        }

        /// <summary>
        /// Merges another container: a null container is ignored, and its items are appended after
        /// the current ones. For example, 2 items here plus 3 there gives 5.
        /// </summary>
        public void add(SimpleBundleContainer bundleContainer)
        {
            if (bundleContainer == null)
            {
                return;
            }

            if (bundleContainer.bundles != null && bundleContainer.bundles.Count > 0)
            {
                bundles.AddRange(bundleContainer.bundles);
            }

            if (bundleContainer.scannedItemContracts != null && bundleContainer.scannedItemContracts.Count > 0)
            {
                scannedItemContracts.AddRange(bundleContainer.scannedItemContracts);
            }
        }

        /// <summary>
        /// A null item is ignored rather than added.
        /// </summary>
        public void add(SimpleScannedItemContract scannedItem)
        {
            if (scannedItem != null)
            {
                scannedItemContracts.Add(scannedItem);
            }
        }
    }
}
