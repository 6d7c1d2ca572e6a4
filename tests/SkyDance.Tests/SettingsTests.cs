using UnityEngine;
using Xunit;

public class SettingsTests
{
    static SaveGame.DataSaveDetailNew Saved => SaveGame._this.dataSaveDetail;

    static void OpenSettings()
    {
        Game.Tap("HudMainMenu", "OnButtonClick", "BT_Setting");
        Game.Frames(60);
        Assert.Equal(HudController.ScreenStatus._SETTING, HudController.Instance.GetLastScreenStatus());
    }

    [Fact]
    public void Music_and_sound_switched_off_in_settings_are_still_off_on_the_next_start()
    {
        Game.Options o = Play.ToMenu();
        OpenSettings();
        Assert.True(HudController.Instance._hudSetting.gameObject.activeSelf);

        Game.Tap("HudSetting", "OnButtonMusicClicked");
        Game.Tap("HudSetting", "OnButtonSoundClicked");
        Assert.True(SoundBackGroundManager._this._audioSource.mute);
        Assert.True(CharacterSoundPlay._this.Jump.mute);
        Assert.Equal("OFF", ((HudSetting)Game.Find("HudSetting"))._txtMusic_ON_OFF.text);

        Play.ToMenu(o);
        Assert.False(Saved.isMusicOn);
        Assert.False(Saved.isSoundOn);
        Assert.True(SoundBackGroundManager._this._audioSource.mute);
        Assert.True(CharacterSoundPlay._this.Button.mute);
    }

    [Fact]
    public void The_main_menu_buttons_open_their_screens_and_a_second_tap_closes_them()
    {
        Play.ToMenu();
        HudController hud = HudController.Instance;
        foreach (var (button, screen) in new[] {
            ("BT_Dancers", HudController.ScreenStatus._DANCER), ("BT_Upgrade", HudController.ScreenStatus._UPGRADE),
            ("BT_Shop", HudController.ScreenStatus._SHOP), ("BT_Setting", HudController.ScreenStatus._SETTING) })
        {
            Game.Tap("HudMainMenu", "OnButtonClick", button);
            Game.Frames(60);
            Assert.Equal(screen, hud.GetLastScreenStatus());
        }
        Assert.True(hud._hudCharacterShop != null && hud._hudUpgrade != null && hud._hudShop != null);
        Assert.True(hud._hudSetting.gameObject.activeSelf);
        Assert.False(hud._hudShop.gameObject.activeSelf);

        Game.Tap("HudMainMenu", "OnButtonClick", "BT_Setting");
        Game.Frames(60);
        Assert.Equal(HudController.ScreenStatus._MAINMENU, hud.GetLastScreenStatus());
        Assert.False(hud._hudSetting.gameObject.activeSelf);
    }

    static void BackKey()
    {
        Input.SimulateKey(KeyCode.Escape);
        Game.Frames(60);
    }

    [Fact]
    public void The_back_key_closes_settings_then_asks_to_quit_and_quits_only_on_yes()
    {
        Play.ToMenu();
        OpenSettings();
        BackKey();
        Assert.Equal(HudController.ScreenStatus._MAINMENU, HudController.Instance.GetLastScreenStatus());

        BackKey();
        Dialog dialog = HudController.Instance._dialog;
        Assert.True(dialog.gameObject.activeSelf);
        Assert.Equal(Dialog.TypeDialog.Quit_Game, dialog._type);
        Assert.Equal("Do you want to quit this game?", dialog.GetDialog()._strDesc.text);
        Assert.Equal(0f, Time.timeScale);

        Game.Tap("Dialog", "OnButtonNo");
        Game.Frames(30);
        Assert.False(dialog.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Engine.QuitRequested);

        BackKey();
        Game.Tap("Dialog", "OnButtonYes");
        Assert.True(Engine.QuitRequested);
    }
}
