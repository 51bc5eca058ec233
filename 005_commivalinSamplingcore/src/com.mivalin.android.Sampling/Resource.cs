namespace com.mivalin.android.Sampling
{
	/// <summary>
	///  Resource File of the Sampling library: the app's resources, with the same values
	///  (its nested Id, Layout, Drawable, Color, Dimension, ... classes are those of com.mivalin.android.core.Resource).
	/// </summary>
	public partial class Resource : global::com.mivalin.android.core.Resource
	{
	}
}
