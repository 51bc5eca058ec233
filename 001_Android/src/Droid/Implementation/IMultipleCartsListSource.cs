namespace com.mivalin.android.core
{
    public interface IMultipleCartsListSource
    {
    }
}
