using System;
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared
{
#if ROLE_OF_USER_DTO // Shared.Role stands twice: Role.cs (Supervisor, Admin, Sdk, Sampler, AdminRo) is built
	public enum Role
	{
	    USER, ASSISTANT, ADMIN
	}
#endif
	 
	public class User:ISerializable, IDeserializable<User>
	{
		public User ()
		{
			systemRoles = new List<Role>();
		}

		public User (long id, List<Role> systemRoles, String userName, String name)
		{
			this.id = id;
			this.systemRoles = systemRoles;
			this.userName = userName;
			this.name = name;
		}
		
		public long id { get; set; }
	    
		public List<Role> systemRoles { get; set; }

		public String userName { get; set; }

		public String name { get; set; }

		public void Serialize(ISerializer serializer, int flags){
			serializer.WriteLong (id);
			serializer.WriteEnumList<Role> (systemRoles);
			serializer.WriteString (userName);
			serializer.WriteString (name);
		}

		public void Deserialize(IDeserializer deserializer){
			id = deserializer.ReadLong();
			systemRoles = deserializer.ReadEnumList<Role> ();
			userName = deserializer.ReadString ();
			name = deserializer.ReadString ();
		}

		public override String ToString(){
			return String.Format ("{0} - id: {1}, systemRoles: {2}, ", GetType().Name, id, systemRoles.Count > 0 ? String.Format ("size: {0} 0 position: {1}", systemRoles.Count, systemRoles[0]) : "None") + "userName: " + userName + ", name: " + name;
		}
	}
}
