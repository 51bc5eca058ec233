/*
 * Fetches the list of departments. Initialize takes only the callback and resolves the search URL.
 * Execute posts a DepartmentSearchRequest with no fields set. The callback converts the returned
 * department contracts into a List<Department> for the stored callback. Initialize must run first,
 * or Execute has no URL to post to.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Shared;
using Shared.MivaLin.Contracts.Converters;

namespace MivaLin.ServiceAgent
{
  public class GetDepartmentsServiceAgent : SmartResponseServiceAgentBase<DepartmentSearchResponse>, IGetDepartmentsServiceAgent
  {
    Action<List<Department>> callbackAction;
    string url;

    public void Initialize(Action<List<Department>> callbackAction)
    {
      this.callbackAction = callbackAction;
      url = SmartResolver.GetInstance<IServiceUrlProvider>().GetDepartmentsSearchResult();
    }

    public async Task Execute()
    {
      DepartmentSearchRequest requestModel = new DepartmentSearchRequest();

      HttpClientParameters parameters = new HttpClientParameters(url, requestModel);

      await GeneralAsyncLoad<DepartmentSearchResponse>(parameters, callback);
    }

    void callback(DepartmentSearchResponse response)
    {
      var departmentContracts = response.departments;
      var converter = new DepartmentConverter();
      callbackAction?.Invoke(converter.Convert(departmentContracts));
    }
  }
}
