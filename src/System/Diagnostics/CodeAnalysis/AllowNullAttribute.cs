/*
 * Internal nullable-analysis attribute that lets a field, parameter or property accept null; it is
 * not inherited and is excluded from coverage.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace System.Diagnostics.CodeAnalysis
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property,
		Inherited = false)]
	[ExcludeFromCodeCoverage]
	[DebuggerNonUserCode]
	internal sealed class AllowNullAttribute : Attribute
	{
		public AllowNullAttribute()
		{
		}
	}
}
