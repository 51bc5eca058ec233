/*
 * Department search request with no fields; its constructor sets nothing.
 */
namespace Shared
{
	public class DepartmentSearchRequest
	{
		public DepartmentSearchRequest()
		{
		}
	}
}
