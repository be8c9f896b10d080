/*
 * Declares an internal, sealed attribute with no members in the compiler-services namespace.
 */
using System;

namespace System.Runtime.CompilerServices
{
    internal sealed class IsReadOnlyAttribute : Attribute
    {
    }
}
