/*
 * Submits a star rating, free text and an order id through a service agent. It reports Success
 * when the agent's callback fires. Initialize must be called before ExecuteAsync.
 */
using System.Threading.Tasks;
using MivaLin.ServiceAgent;


namespace Shared
{
	public class ShoppingExperienceActionHandler : ActionHandlerBase, IShoppingExperienceActionHandler
	{
		double stars;
		string text;
		long orderId;

		public void Initialize(double stars, string text, long orderId)
		{
			this.stars = stars;
			this.text = text;
			this.orderId = orderId;
		}

		public async Task<ActionHandlerOutcome> ExecuteAsync()
		{
            IShoppingExperienceServiceAgent serviceAgent = SmartResolver.GetInstance<IShoppingExperienceServiceAgent>();
            serviceAgent.Initialize(stars, text, orderId, successCallback);

            await ExecuteAsync(serviceAgent);

			return outcome;
		}

		/// <summary>
		/// Only the success path sets an outcome here. Failures are left to the base class.
		/// </summary>
		private void successCallback() { outcome = ActionHandlerOutcome.Success;  }
	}
}
