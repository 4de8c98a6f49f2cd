using System.Text;
using Newtonsoft.Json;

namespace Sellerix.Protocol
{
	/// <summary>
	/// UTF-8 JSON, which honours the [DataContract] and [DataMember] attributes.
	/// </summary>
	public static class Serializer
	{
		/// <summary>
		/// Returns null for null.
		/// </summary>
		public static byte[] Serialize(object value)
		{
			return value == null ? null : Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
		}

		public static T Deserialize<T>(byte[] bytes)
		{
			return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes));
		}
	}
}
