/*
 * Wraps an optional reliability value and serializes it as a single int.
 */
namespace Shared
{
    public class Score:ISerializable,IDeserializable<Score>
    {
        public int? reliability { set; get; }

        public Score() { }
        public Score(int? reliability)
        {
            this.reliability = reliability;
        }

        public void Serialize(ISerializer serializer, int flags)
        {
			// A null reliability is written as -1.
			serializer.WriteInt(reliability ?? -1);
        }

        public void Deserialize(IDeserializer deserializer)
        {
			// Any negative value is treated as absent and leaves reliability unchanged, which is
			// null on a new Score.
			int temp = deserializer.ReadInt();
			if (temp >= 0) reliability = temp;
        }
    }
}
