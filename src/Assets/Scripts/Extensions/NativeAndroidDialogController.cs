using UnityEngine;
using System;

/// <summary>
/// Quản lý NativeAndroid
/// </summary>
public class NativeAndroidDialogController {

    public static Action OnMessageDialogClose;
    public static Action<bool> OnConfirmDialogClose;

    /// <summary>
    /// Hiện native dialog/message trên android
    /// </summary>
    /// <param name="title"> Title của dialog/message</param>
    /// <param name="contents"> Nội dung của dialog/message</param>
    /// <param name="onMessageDialogClose"> Callback khi close </param>
    public static void ShowNativeAndroidMessageDialog(string title, string contents, Action onMessageDialogClose){
        AndroidMessage.onMessagePopupComplete += OnNativeMessageDialogClose;

        OnMessageDialogClose = onMessageDialogClose;

        NativeMessage nativeMessage = new NativeMessage(title, contents);
        #if UNITY_EDITOR
            OnNativeMessageDialogClose(MessageState.OK);
        #endif
    }

    private static void OnNativeMessageDialogClose(MessageState state){
        if(OnMessageDialogClose != null) OnMessageDialogClose();
        AndroidMessage.onMessagePopupComplete -= OnNativeMessageDialogClose;

    }

    /// <summary>
    /// Hiện native dialog/, chọn yes/no trên android
    /// </summary>
    /// <param name="title"> Title của dialog/message</param>
    /// <param name="contents"> Nội dung của dialog/message</param>
    /// <param name="onDialogClose"> Callback khi close </param>
    /// <param name="yesButtonText"> chuỗi kí tự của text trong yes button</param>
    /// <param name="noButtonText"> chuỗi kí tự của text trong no button</param>
    public static void ShowNativeConfirmDialog(string title, string contents, Action<bool> onDialogClose, string yesButtonText = "Yes", string noButtonText = "No")
    {
        AndroidDialog.onDialogPopupComplete += OnNativeConfirmDialogClose;

        OnConfirmDialogClose = onDialogClose;

        //Tạo native dialog
        NativeDialog nativeDialog = new NativeDialog(title, contents, yesButtonText, noButtonText);

        #if UNITY_EDITOR
            OnNativeConfirmDialogClose(MessageState.YES);
        #endif
        nativeDialog.init();
    }

    private static void OnNativeConfirmDialogClose(MessageState state)
    {
        bool isOk = false;
        switch(state){
            case MessageState.YES:
                isOk = true;
                break;
            case MessageState.NO:
                isOk = false;
                break;
        }
        if(OnConfirmDialogClose != null) OnConfirmDialogClose(isOk);
        AndroidDialog.onDialogPopupComplete -= OnNativeConfirmDialogClose;
    }
}
