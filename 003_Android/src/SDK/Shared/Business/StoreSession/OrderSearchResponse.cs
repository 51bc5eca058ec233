/*
 * Order search result with a list of order contracts and a total count, which is private and set
 * only by the constructor.
 */
using Shared.MivaLin.Contracts.Model;
using System.Collections.Generic;

namespace Shared
{  
  public class OrderSearchResponse : BaseResponse
	{
		public List<SmartOrderContract> orders { get; set; }

    private int total { get; set; }

    public OrderSearchResponse(List<SmartOrderContract> orders, int total)
		{
			this.orders = orders;
      this.total = total;
    }
  }
}
