namespace Sellerix.Protocol.Http.Enums
{
	#if XAMARINIOS1 || UNITY
	[global::System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
	#endif // UNITY || XAMARINIOS
	public enum HttpMethodType: byte
	{
		Get,
		Post,
		Put,
		Delete
	}

}
