// Stand-in for the Android platform: Android.Database.DataSetObserver (adapters tell their views of changes).
namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
        public virtual void OnInvalidated() { }
    }
}
