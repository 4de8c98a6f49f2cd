/*
 * Internal nullable-analysis attribute that marks a method as never returning normally; it is not
 * inherited.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace System.Diagnostics.CodeAnalysis
{
	[AttributeUsage(AttributeTargets.Method, Inherited = false)]
	[ExcludeFromCodeCoverage]
	[DebuggerNonUserCode]
	internal sealed class DoesNotReturnAttribute : Attribute
	{
		public DoesNotReturnAttribute()
		{
		}
	}
}
