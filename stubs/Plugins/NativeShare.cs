// Stand-in for the NativeShare plugin, written from the game's call: sharing a file prints what would be shared and keeps it in a list.
using System.Collections.Generic;
using UnityEngine;

public static class NativeShare
{
    public static readonly List<string> Shared = new List<string>();

    public static void Share(string filePath, bool isImage, string title, string text)
    {
        Shared.Add(filePath);
        Debug.Log("[Share] " + filePath);
    }
}
