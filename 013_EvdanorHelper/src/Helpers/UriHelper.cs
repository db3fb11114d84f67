/*
 * Joins two URI parts, adding a slash only when path1 does not already end in one.
 */
using System;

namespace Evdanor.Helper.Helpers;

public static class UriHelper
{
    private const string SLASH = "/";

    public static string Combine(string path1, string path2)
    {
        // Example: "a" and "b" give "a/b", but "a" and "/b" give "a//b".
        if (!path1.EndsWith(SLASH))
            return $"{path1}{SLASH}{path2}";
        else
            return $"{path1}{path2}";

    }
}
