using Android.OS;
using Shared;

namespace com.mivalin.android.core.sdk
{
  /// <summary>
  /// Parcelable that carries the app's saved state (the lifecycle managers' SaveState, encoded by BinarySerializer)
  /// in the Activity's Bundle; RestoreState gives it back to them.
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

    public void RestoreState()
    {
      SmartResolver.GetInstance<IApplicationLifecycleManager>().RestoreState(new BinaryDeserializer(data));
    }
  }
}
