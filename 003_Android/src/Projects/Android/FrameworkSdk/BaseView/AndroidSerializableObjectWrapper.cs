using Android.OS;
using Android.Runtime;
using Shared;

namespace com.mivalin.android.core.sdk
{
  /// <summary>
  /// Parcelable that carries the app's saved state (the lifecycle managers' SaveState) in the Activity's Bundle.
  /// </summary>
  public class AndroidSerializableObjectWrapper : Java.Lang.Object, IParcelable
  {
    private readonly byte[] data;

    public AndroidSerializableObjectWrapper()
    {
      BinarySerializer serializer = new BinarySerializer();
      SmartResolver.GetInstance<IApplicationLifecycleManager>().SaveState(serializer, 0);
      data = serializer.ToByteArray();
    }

    // Called when the Bundle is read back from its Parcel.
    public AndroidSerializableObjectWrapper(Parcel source)
    {
      data = source.CreateByteArray();
      SmartResolver.GetInstance<IApplicationLifecycleManager>().RestoreState(new BinaryDeserializer(data));
    }

    public int DescribeContents()
    {
      return 0;
    }

    public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
    {
      dest.WriteByteArray(data);
    }
  }
}
