/*
 * Extends an intervention result with the shopping bags that were scanned, serialized after the
 * base fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Shared.MivaLin.Model
{
    public class ShoppingBagInterventionResult : AbstractInterventionResult, ISerializable, IDeserializable<ShoppingBagInterventionResult>
    {
        /// <summary>
        /// Set only by the constructor or by Deserialize.
        /// </summary>
        public List<ScannedShoppingBag> scannedShoppingBags { get; private set; }

        public ShoppingBagInterventionResult()
        {
        }

        public ShoppingBagInterventionResult(List<ScannedShoppingBag> scannedShoppingBags)
        {
            this.scannedShoppingBags = scannedShoppingBags;
        }

        public override void Serialize(ISerializer serializer, int flags)
        {
            // Base fields go first, and Deserialize reads them first for the same reason; swapping
            // either pair breaks round trips.
            base.Serialize(serializer, flags);
            serializer.WriteSerializableList(scannedShoppingBags, flags);
        }

        public override void Deserialize(IDeserializer deserializer)
        {
            base.Deserialize(deserializer);
            scannedShoppingBags = deserializer.ReadDeserializableList<ScannedShoppingBag>();
        }
    }
}
