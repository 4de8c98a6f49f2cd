/*
 * Internal nullable-analysis attribute that marks a field, parameter, property or return value as
 * possibly null even when its type is non-nullable.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace System.Diagnostics.CodeAnalysis
{
	[AttributeUsage(
		AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue,
		Inherited = false)]
	[ExcludeFromCodeCoverage]
	[DebuggerNonUserCode]
	internal sealed class MaybeNullAttribute : Attribute
	{
		public MaybeNullAttribute()
		{
		}
	}
}
