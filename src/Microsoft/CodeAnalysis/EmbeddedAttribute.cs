/*
 * Declares an empty, sealed, internal attribute class named EmbeddedAttribute.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Microsoft.CodeAnalysis
{
	internal sealed class EmbeddedAttribute : Attribute
	{
	}
}
