// Stand-in for the native Android popups plugin (NativeMessage, NativeDialog, AndroidMessage, AndroidDialog, MessageState), written from the game's calls: a popup is printed and answered at once (a message OK, a yes/no dialog NO).
using System;
using UnityEngine;

public enum MessageState { OK, YES, NO }

public static class AndroidMessage
{
    public static event Action<MessageState> onMessagePopupComplete;

    internal static void Answer(MessageState state) => onMessagePopupComplete?.Invoke(state);
}

public static class AndroidDialog
{
    public static event Action<MessageState> onDialogPopupComplete;

    internal static void Answer(MessageState state) => onDialogPopupComplete?.Invoke(state);
}

public class NativeMessage
{
    public NativeMessage(string title, string message)
    {
        Debug.Log("[Native message] " + title + ": " + message);
        AndroidMessage.Answer(MessageState.OK);
    }
}

public class NativeDialog
{
    readonly string text;

    public NativeDialog(string title, string message, string yes, string no)
    {
        text = title + ": " + message + " [" + yes + "/" + no + "]";
    }

    public void init()
    {
        Debug.Log("[Native dialog] " + text);
        AndroidDialog.Answer(MessageState.NO);
    }
}
