/*
 * Immutable four-sided padding in decimal units with value equality. Two paddings are equal
 * exactly when all four sides match, and the hash combines the same four values, so equal paddings
 * hash alike.
 */
#nullable enable
#pragma warning disable IDE0046 // Convert to conditional expression

using System;
using System.Diagnostics;

namespace Stimulsoft.Form.Properties;

[DebuggerDisplay("{Left}, {Top}, {Right}, {Bottom}")]
public struct StiPadding : IEquatable<StiPadding>
{
    public decimal Left { get; }

    public decimal Top { get; }

    public decimal Right { get; }

    public decimal Bottom { get; }

    public StiPadding(decimal left, decimal top, decimal right, decimal bottom)
    {
        Left = left;
        Top = top;
        Right = right;
        Bottom = bottom;
    }

    /// <summary>
    /// Copies the pair onto opposite sides: (4, 2) gives Left 4, Top 2, Right 4, Bottom 2.
    /// </summary>
    public StiPadding(decimal horizontalMargin, decimal verticalMargin) : this(horizontalMargin, verticalMargin, horizontalMargin, verticalMargin)
    {

    }

    public StiPadding(decimal uniformMargin) : this(uniformMargin, uniformMargin, uniformMargin, uniformMargin)
    {

    }

    public bool Equals(StiPadding other)
    {
        return Left == other.Left && Top == other.Top && Right == other.Right && Bottom == other.Bottom;
    }

    public override bool Equals(object? other)
    {
        return other is StiPadding typed && Equals(typed);
    }

    /// <summary>
    /// Must stay in step with Equals: any side added to the comparison has to be added here too.
    /// </summary>
    public override int GetHashCode()
    {
        return StiHashCode.Combine(Left, Top, Right, Bottom);
    }

    public static bool operator ==(StiPadding left, StiPadding right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(StiPadding left, StiPadding right)
    {
        return !left.Equals(right);
    }
}
