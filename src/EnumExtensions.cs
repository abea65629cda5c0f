/*
 * Reports whether an enum value is a declared member of its own enum type; flag combinations that
 * are not declared give false.
 */
using System;

public static class EnumExtensions
{
    public static bool IsDefined(this Enum value)
    {
        return Enum.IsDefined(value.GetType(), value);
    }
}
