/*
 * Keeps the full department list and exposes only the saleable departments in sorted order. The
 * list is written and read back through the serializer and reset to empty on Clear.
 */
using System.Collections.Generic;

namespace Shared
{
	public class DepartmentsModelInspector : BaseLifecycleModelInspector, IDepartmentsModelInspector
	{
		public List<Department> _allDepartments = new List<Department>();
		/// <summary>
		/// The getter builds a new filtered, sorted list on each read, so changes to it never reach
		/// _allDepartments. The setter stores the whole list, non-saleable entries included, so a
		/// read returns only the saleable part of what was set.
		/// </summary>
		public List<Department> SaleableDepartments
		{
			get
			{
				var output = new List<Department>();

				foreach (var department in _allDepartments)
				{
					if (department.saleable)
					{
						output.Add(department);
					}
				}

				// Relies on Department's default ordering.
				output.Sort();

				return output;
			}
			set
			{
				_allDepartments = value;
				RaisePropertyChanged(() => SaleableDepartments);
			}
		}

		public override void Clear()
		{
			base.Clear();
			_allDepartments = new List<Department>();
		}

        protected override void OnSaveState(ISerializer serializer, int flags)
        {
            serializer.WriteSerializableList(_allDepartments, flags);
        }

        protected override void OnRestoreState(IDeserializer deserializer)
        {
			// A restore replaces the list without raising a property change for
			// SaleableDepartments.
			_allDepartments = deserializer.ReadDeserializableList<Department>();
        }
    }
}
