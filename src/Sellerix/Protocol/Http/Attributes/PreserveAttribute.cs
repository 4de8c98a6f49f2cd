using System;
namespace Sellerix.Protocol.Http.Attributes
{
#if XAMARINIOS1 || UNITY
	[global::System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
#endif // UNITY || XAMARINIOS

	internal class PreserveAttribute : Attribute
	{
		public PreserveAttribute ()
		{
		}
	}
}
