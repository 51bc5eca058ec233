/*
 * A department with id, name, saleable flag and sequence, sortable by sequence and written to or
 * read from a serializer field by field.
 */
using System;
using MivaLin;

namespace Shared
{
  public class Department : IComparable, ISerializable, IDeserializable<Department>
  {
    public long id { get; set; }
    public string name { get; set; }
    public bool saleable { get; set; }
    public long departmentSequence { get; set; }

    public Department()
    {
    }

    public Department(long id, string name, bool saleable, long departmentSequence)
    {
      this.id = id;
      this.name = name;
      this.saleable = saleable;
      this.departmentSequence = departmentSequence;
    }

    public override string ToString()
    {
      // Pads ids up to 9 with one zero, so id 5 with name Meat gives 05 - Meat, while id 12 gives
      // 12 - Meat.
      return (id <= 9 ? "0" + id : id + "") + " - " + name;
    }

    public int CompareTo(object obj)
    {
      Department compareToDepartment = obj as Department;
      if ( compareToDepartment == null )
      {
        // A null or non-Department argument counts as smaller, so this department sorts after it.
        return 1;
      }
      // Equal sequences return -1, so the result is never 0.
      return departmentSequence <= compareToDepartment.departmentSequence ? -1 : 1;
    }
        
    public void Serialize(ISerializer serializer, int flags)
    {
      serializer.WriteLong(id);
      serializer.WriteString(name);
      serializer.WriteBoolean(saleable);
      serializer.WriteLong(departmentSequence);
    }

    /// <summary>
    /// Reads in exactly the order Serialize writes (long, string, boolean, long), so changing one
    /// side alone breaks stored data.
    /// </summary>
    public void Deserialize(IDeserializer deserializer)
    {
      id = deserializer.ReadLong();
      name = deserializer.ReadString();
      saleable = deserializer.ReadBoolean();
      departmentSequence = deserializer.ReadLong();
    }
  }
}
