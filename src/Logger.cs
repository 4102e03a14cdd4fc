/*
 * Sends error messages to Unity's console through Debug.LogError.
 */
using UnityEngine;

public static class Logger
{
    public static void Error(string message)
    {
        Debug.LogError(message);
    }
}
