/*
 * Checks that the loading screen reports completion only after its fade-out tween has run its
 * course. The test registers a scene holding only LoadingControl and loads it to create the
 * instance, then advances frames one at a time and checks the flag, the logo and the save.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PluginTests
{
    [Fact]
    public void Loading_fade_out_completes_loading_when_its_tween_ends()
    {
        Engine.Init(Play.NewFolder());
        // A new SaveGame lets the test see _showBeginning being set by this loading run.
        SaveGame._this = new SaveGame();
        // Cleared so that Instance is the object created by the scene load below.
        LoadingControl.Instance = null;
        SceneManager.RegisterScene("LoadingControlTest", new[] { typeof(LoadingControl) });
        SceneManager.LoadScene("LoadingControlTest");
        LoadingControl loading = LoadingControl.Instance;

        loading.InitLoading();
        loading.OutLoading();
        Engine.Frame();
        Assert.False(loading._loadingComplete); // the 0.3 s fade is still running

        // Fifteen more frames let the tween finish; completing hides the logo and marks the save.
        for (int i = 0; i < 15; i++) Engine.Frame();
        Assert.True(loading._loadingComplete);
        Assert.False(loading._loadingLogo.gameObject.activeSelf);
        Assert.True(SaveGame._this.dataSaveDetail._showBeginning);
    }
}
