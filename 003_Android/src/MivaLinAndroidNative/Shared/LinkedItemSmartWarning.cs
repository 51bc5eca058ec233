/*
 * Extends a SmartWarning, built from an existing one through the base constructor, with its list
 * of linked items.
 */
using MivaLin.ServiceAgent;
using System.Collections.Generic;

namespace Shared {
    public class LinkedItemSmartWarning : SmartWarning {

        public List<LinkedItem> items { get; private set; }

        public LinkedItemSmartWarning(SmartWarning warning, List<LinkedItem> items) : base(warning) {
            this.items = items;
        }
    }
}
