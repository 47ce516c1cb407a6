/*
 * Joins string arrays with a pipe separator, and converts text to and from Base64 by way of its
 * UTF-8 bytes.
 */
using System;
using System.Text;

public static class Utils
{
    // Joined with '|', read back with Split('|').
    public static string ArrayToString(string[] values)
    {
        return string.Join("|", values);
    }

    public static string Base64Encode(string texto)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(texto));
    }

    public static string Base64Decode(string texto)
    {
        return Encoding.UTF8.GetString(Convert.FromBase64String(texto));
    }
}
