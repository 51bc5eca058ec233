/*
 * Holds a single flag recording whether a rescan has finished.
 */
namespace Shared
{
	public class Settings
	{
		public bool IsRescanComplete { get; set; }
	}
}
