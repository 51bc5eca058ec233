/*
 * Keeps the linked barcode map as lifecycle state. The map is written with the serializer's
 * string-array dictionary writer, read back on restore, and set to null on Clear after the base
 * clear runs.
 */
using System.Collections.Generic;

namespace Shared
{
    public class LinkedItemBarcodesModelInspector : BaseLifecycleModelInspector, ILinkedItemBarcodesModelInspector
    {
        public Dictionary<string, string[]> linkedBarcodes { get; set; }

        protected override void OnSaveState(ISerializer serializer, int flags) {
            serializer.WriteStringArrayDictionary(linkedBarcodes);
        }

        protected override void OnRestoreState(IDeserializer deserializer) {
            linkedBarcodes = deserializer.ReadStringArrayDictionary();
        }

        public override void Clear() {
            base.Clear();
            linkedBarcodes = null;
        }
    }
}
