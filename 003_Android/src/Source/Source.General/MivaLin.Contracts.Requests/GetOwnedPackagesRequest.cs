/*
 * Asks for the owned packages of one store; storeId is a public field.
 */
namespace Shared.MivaLin.Contracts.Requests
{
	public class GetOwnedPackagesRequest
	{
        public long storeId;
        
		public GetOwnedPackagesRequest(long storeId)
		{
			this.storeId = storeId;
		}
	}
}
