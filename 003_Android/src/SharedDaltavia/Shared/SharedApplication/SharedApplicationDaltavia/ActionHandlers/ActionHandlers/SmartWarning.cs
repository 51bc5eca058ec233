/*
 * A SmartException for warnings, built from a response, copied from another warning, or made from
 * a code whose level defaults to Warning.
 */
namespace Shared
{
	public class SmartWarning : SmartException
	{
		public SmartWarning(BaseResponse response) : base(response)
		{
		}

		public SmartWarning(SmartWarning smartWarning) : base(smartWarning.code, smartWarning.level, smartWarning.okText, smartWarning.cancelText)
		{
		}

		public SmartWarning(int code, ExceptionLevel level = ExceptionLevel.Warning, string okText = null, string cancelText = null) : base(code, level, okText, cancelText)
		{
		}
	}
}
