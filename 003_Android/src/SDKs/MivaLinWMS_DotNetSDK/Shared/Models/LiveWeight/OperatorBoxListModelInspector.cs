/*
 * Holds the operator box list in a static field shared by all instances. Assignment raises a
 * change notification, Clear nulls the list through the setter, and saved state writes and
 * restores the list directly.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Shared;

namespace Shared
{
    public class OperatorBoxListModelInspector : BaseLifecycleModelInspector, IOperatorBoxListModelInspector
    {
        private static List<SmartBox> _boxes;

        public List<SmartBox> Boxes
        {
            get
            {
                return _boxes;
                
            }
            set
            {
                _boxes = value;
                RaisePropertyChanged(() => Boxes);
            }
        }

        public override void Clear()
        {
            base.Clear();
            Boxes = null;
        }

        protected override void OnSaveState(ISerializer serializer, Int32 flags)
        {
            serializer.WriteSerializableList(_boxes, flags);
        }

        protected override void OnRestoreState(IDeserializer deserializer)
        {
            // Restoring assigns the field directly, so no change notification is raised.
            _boxes = deserializer.ReadDeserializableList<SmartBox>();
        }
    }
}
