/*
 * Cell kinds of an admin list: title, status and recommendation, with values 0 to 2.
 */
namespace com.mivalin.android.core
{
    public enum AdminCellTypes
    {
        TITLE,
        STATUS,
        RECOMMENDATION
    }
}
