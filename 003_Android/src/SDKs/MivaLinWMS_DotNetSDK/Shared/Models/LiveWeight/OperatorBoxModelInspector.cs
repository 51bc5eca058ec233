/*
 * Holds the selected box id with its latest weight and image. Each property assignment raises a
 * change notification, and the three values are saved and restored as part of the lifecycle state.
 */
using System;
using System.Linq.Expressions;
using Shared;

namespace Shared
{
    public class OperatorBoxModelInspector : BaseLifecycleModelInspector, IOperatorBoxModelInspector
    {
        private long _boxId;
        
        private double _liveWeight;
        
        private byte[] _liveImage;

        public long BoxId
        {
            get 
            {
                return _boxId;
            }
            set 
            {
                _boxId = value;
                RaisePropertyChanged(() => BoxId);
            }
        }
        
        public double LiveWeight
        {
            get
            {
                return _liveWeight;
                
            }
            set
            {
                _liveWeight = value;
                RaisePropertyChanged(() => LiveWeight);
            }
        }

        public byte[] LiveImage
        {
          get
          {
            return _liveImage;

          }
          set
          {
            _liveImage = value;
            RaisePropertyChanged(() => LiveImage);
          }
        }
      
        public override void Clear()
        {
            // Clear writes the fields directly, so listeners get no change notifications. It sets
            // the box id to -1 rather than 0.
            base.Clear();
            _liveWeight = 0;
            _liveImage = null;
            _boxId = -1;
        }
        
        protected override void OnSaveState(ISerializer serializer, Int32 flags)
        {
            // The write order of long, double, then byte array must match OnRestoreState exactly,
            // or the restored values are read from the wrong positions.
            serializer.WriteLong(_boxId);
            serializer.WriteDouble(_liveWeight);
            serializer.WriteByteArray(_liveImage);
        }

        protected override void OnRestoreState(IDeserializer deserializer)
        {
            _boxId = deserializer.ReadLong();
            _liveWeight = deserializer.ReadDouble();
            _liveImage = deserializer.ReadByteArray();
        }
    }
}
