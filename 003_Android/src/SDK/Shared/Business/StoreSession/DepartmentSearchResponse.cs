/*
 * Department search result: BaseResponse data plus a list of department contracts.
 */
using Shared.MivaLin.Contracts.Model;
using System.Collections.Generic;

namespace Shared
{
  public class DepartmentSearchResponse : BaseResponse
  {
    public List<DepartmentContract> departments { get; set; }

    public DepartmentSearchResponse()
    {

    }
  }
}
