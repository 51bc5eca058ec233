/*
 * Maps department contracts into Department models, one at a time or as a list; the list overload
 * calls the single-item overload for each entry and drops any nulls it returns.
 */
using System;
using System.Collections.Generic;
using Shared.MivaLin.Contracts.Model;

namespace Shared.MivaLin.Contracts.Converters
{
    public class DepartmentConverter
    {
        public List<Department> Convert(List<DepartmentContract> departmentContracts)
        {
            // A null list gives null rather than an empty list, and an empty list gives an empty
            // list.
            if (departmentContracts == null)
                return null;

            var departments = new List<Department>();
            foreach (var departmentContract in departmentContracts)
            {
                var department = Convert(departmentContract);
                if (department != null)
                    departments.Add(department);
            }
            return departments;
        }

        public Department Convert(DepartmentContract departmentContract)
        {
            if (departmentContract == null)
                return null;

            return new Department(departmentContract.id, departmentContract.name, departmentContract.saleable, departmentContract.departmentSequence);
        }
    }
}
