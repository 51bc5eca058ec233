/*
 * Binds the order-changing base to OrderResponse for the agents that derive from it.
 */
using Shared;
using Shared.ServiceAgent;
using Shared.MivaLin.Contracts.Converters;
using Shared.MivaLin.Model;

namespace MivaLin.ServiceAgent
{
  public abstract class ChangeOrderServiceAgent : ChangeOrderServiceAgentBase<OrderResponse>
  {

  }
}
