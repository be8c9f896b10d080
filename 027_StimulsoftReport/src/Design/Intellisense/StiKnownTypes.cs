/*
 * Maps a type keyword or short type name, as written before a dot, to its runtime Type. C# and
 * shared names live in a case-sensitive table, and VB keywords live in a case-insensitive one that
 * is consulted first only for the VB languages. The static constructor fills both tables before
 * any lookup, adding DateOnly and TimeOnly only when the runtime can load them.
 */
using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Design.Intellisense;

/// <summary>
/// Resolves a known C#/VB type alias to its runtime System.Type for member intellisense.
/// The aliases are the ones a user writes before a dot (int.|, string.|).
/// </summary>
internal static class StiKnownTypes
{
    #region Fields
    /// <summary>
    /// Case-sensitive: "int" and "Int32" resolve, "INT" does not.
    /// </summary>
    private static readonly Dictionary<string, Type> commonTypes;
    /// <summary>
    /// Compared ignoring case because VB keywords are case-insensitive, so "integer" and "INTEGER"
    /// both give int.
    /// </summary>
    private static readonly Dictionary<string, Type> vbTypes;
    #endregion

    #region Methods
    public static Type Resolve(string name, StiCodeLanguage language)
    {
        if (string.IsNullOrEmpty(name))
            return null;

        // A VB name missing from vbTypes falls back to commonTypes, so "int" still resolves in VB
        // while "Integer" resolves only in VB.
        if ((language == StiCodeLanguage.VB || language == StiCodeLanguage.VBExpression) &&
            vbTypes.TryGetValue(name, out var vbResult))
        {
            return vbResult;
        }

        // Unknown names give null rather than an exception.
        return commonTypes.TryGetValue(name, out var result) ? result : null;
    }

    private static void TryRegister(string name, string fullTypeName)
    {
        // Type.GetType returns null when the name cannot be found, and the alias is then simply
        // left out.
        var type = Type.GetType(fullTypeName);
        if (type != null)
            commonTypes[name] = type;
    }
    #endregion

    static StiKnownTypes()
    {
        // Keywords and framework names map to the same Type, so "int" and "Int32" return identical
        // results.
        commonTypes = new Dictionary<string, Type>(StringComparer.Ordinal)
        {
            ["bool"] = typeof(bool),
            ["byte"] = typeof(byte),
            ["sbyte"] = typeof(sbyte),
            ["char"] = typeof(char),
            ["decimal"] = typeof(decimal),
            ["double"] = typeof(double),
            ["float"] = typeof(float),
            ["int"] = typeof(int),
            ["uint"] = typeof(uint),
            ["long"] = typeof(long),
            ["ulong"] = typeof(ulong),
            ["short"] = typeof(short),
            ["ushort"] = typeof(ushort),
            ["object"] = typeof(object),
            ["string"] = typeof(string),
            ["Boolean"] = typeof(bool),
            ["Byte"] = typeof(byte),
            ["SByte"] = typeof(sbyte),
            ["Char"] = typeof(char),
            ["Decimal"] = typeof(decimal),
            ["Double"] = typeof(double),
            ["Single"] = typeof(float),
            ["Int16"] = typeof(short),
            ["Int32"] = typeof(int),
            ["Int64"] = typeof(long),
            ["UInt16"] = typeof(ushort),
            ["UInt32"] = typeof(uint),
            ["UInt64"] = typeof(ulong),
            ["String"] = typeof(string),
            ["Object"] = typeof(object),
            ["DateTime"] = typeof(DateTime),
            ["DateTimeOffset"] = typeof(DateTimeOffset),
            ["TimeSpan"] = typeof(TimeSpan),
            ["Guid"] = typeof(Guid),
            ["Math"] = typeof(Math),
            ["Convert"] = typeof(Convert),
            ["Array"] = typeof(Array),
            ["Enum"] = typeof(Enum),
            ["Environment"] = typeof(Environment),
        };

        vbTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            ["Boolean"] = typeof(bool),
            ["Byte"] = typeof(byte),
            ["SByte"] = typeof(sbyte),
            ["Char"] = typeof(char),
            ["Decimal"] = typeof(decimal),
            ["Double"] = typeof(double),
            ["Single"] = typeof(float),
            ["Short"] = typeof(short),
            ["Integer"] = typeof(int),
            ["Long"] = typeof(long),
            ["UShort"] = typeof(ushort),
            ["UInteger"] = typeof(uint),
            ["ULong"] = typeof(ulong),
            ["String"] = typeof(string),
            ["Object"] = typeof(object),
            ["Date"] = typeof(DateTime),
        };

        // DateOnly / TimeOnly are resolved from the loaded runtime; no VB binding.
        TryRegister(nameof(DateOnly), "System.DateOnly");
        // Both go into commonTypes only; VB code reaches them through the fallback in Resolve.
        TryRegister(nameof(TimeOnly), "System.TimeOnly");
    }
}
