namespace Sellerix.Protocol.Http.Enums
{
#if XAMARINIOS1 || UNITY
	[global::System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
#endif // UNITY || XAMARINIOS
	public enum HttpErrorCode : int
	{
		InvalidOperation = -2,
		InvalidRequestModel = 32667,
		InvalidRequestHeaders = 32668
	}
}
