namespace Stimulsoft.Form;

/// <summary>
/// Contains methods extending .NET's hash code functionality.
/// </summary>
public static class StiHashCode
{
    /// <summary>
    /// Combines the hash codes of three objects into one.
    /// </summary>
    public static int Combine<T1, T2, T3>(
        T1 o1, T2 o2, T3 o3)
    {
        // Seed 17, multiplier 31: for hash codes 1, 2 and 3 the result is ((17*31+1)*31+2)*31+3 =
        // 506,711. Order of arguments changes the result.
        int hash = 17;
        // A null reference-type argument throws NullReferenceException here; arithmetic wraps on
        // overflow under the default unchecked context.
        hash = hash * 31 + o1.GetHashCode();
        hash = hash * 31 + o2.GetHashCode();
        hash = hash * 31 + o3.GetHashCode();

        return hash;
    }
    /// <summary>
    /// Combines the hash codes of four objects into one.
    /// </summary>
    public static int Combine<T1, T2, T3, T4>(
        T1 o1, T2 o2, T3 o3, T4 o4)
    {
        int hash = 17;
        hash = hash * 31 + o1.GetHashCode();
        hash = hash * 31 + o2.GetHashCode();
        hash = hash * 31 + o3.GetHashCode();
        hash = hash * 31 + o4.GetHashCode();

        return hash;
    }
    /// <summary>
    /// Combines the hash codes of five objects into one.
    /// </summary>
    public static int Combine<T1, T2, T3, T4, T5>(
        T1 o1, T2 o2, T3 o3, T4 o4, T5 o5)
    {
        int hash = 17;
        hash = hash * 31 + o1.GetHashCode();
        hash = hash * 31 + o2.GetHashCode();
        hash = hash * 31 + o3.GetHashCode();
        hash = hash * 31 + o4.GetHashCode();
        hash = hash * 31 + o5.GetHashCode();

        return hash;
    }
    /// <summary>
    /// Combines the hash codes of eight objects into one.
    /// </summary>
    public static int Combine<T1, T2, T3, T4, T5, T6, T7, T8>(
        T1 o1, T2 o2, T3 o3, T4 o4, T5 o5, T6 o6, T7 o7, T8 o8)
    {
        // Same scheme as the smaller overloads, extended to eight values.
        int hash = 17;
        hash = hash * 31 + o1.GetHashCode();
        hash = hash * 31 + o2.GetHashCode();
        hash = hash * 31 + o3.GetHashCode();
        hash = hash * 31 + o4.GetHashCode();
        hash = hash * 31 + o5.GetHashCode();
        hash = hash * 31 + o6.GetHashCode();
        hash = hash * 31 + o7.GetHashCode();
        hash = hash * 31 + o8.GetHashCode();

        return hash;
    }
}
