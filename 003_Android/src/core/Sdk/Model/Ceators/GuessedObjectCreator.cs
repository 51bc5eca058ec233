/*
 * Chooses which GuessedObject subclass to create from a type's full name during deserialization.
 */
using System;
using System.Collections.Generic;

namespace Shared.MivaLin.Model.Ceators {

    public class GuessedObjectCreator : IDeserializableCreator<GuessedObject> {

        public virtual IDeserializable<GuessedObject> Create(string className) {
            Dictionary<string, Func<GuessedObject>> arraylist = new Dictionary<string, Func<GuessedObject>>() { { typeof(GuessedItem).FullName, () => new GuessedItem() },
                { typeof(GuessedCategory).FullName, () => new GuessedCategory() }
            };
            // Names other than the full names of GuessedItem or GuessedCategory fall back to
            // GuessedCategory; the map is rebuilt on each call.
            return arraylist.ContainsKey(className) ? arraylist[className].Invoke() : new GuessedCategory();
        }
    }
}
