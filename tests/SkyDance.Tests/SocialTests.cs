using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Sign-in, friends, top runs and cloud save: each player's device is a data folder; one cloud folder is shared.
public class SocialTests
{
    /// <summary>
    /// Every device shares the one cloud folder; Online is on so sign-in can reach it.
    /// </summary>
    static Game.Options Device(string cloud, string user, string name)
    {
        Game.Options o = Play.Options(null, cloud);
        o.UserId = user;
        o.UserName = name;
        o.Online = true;
        return o;
    }

    // A run's end as the game records it (MainCharacter's death calls SaveProcessingGame, the game over OnGameOver).
    static void RunEnds(double score)
    {
        // The score is set on the character first, since both taps that follow read it.
        MainCharacter._this._currentScore = score;
        Game.Tap("MainTopHud", "SaveProcessingGame");
        Game.Tap("MainTopHud", "OnGameOver");
    }

    // The login button of the GDPR screen, then the in-game login (ProcessLoginFBInGame) runs.
    static void SignIn()
    {
        Game.Tap("GDPRControl", "OnLoginFacebook");
        // The 60 frames let the login and its cloud writes finish before the caller asserts.
        Game.Frames(60);
    }

    // Players who each, on their own device, ended a run and signed in; the last one's game stays on.
    static void PlayersWhoPlayed(string cloud, params (string id, string name, double score)[] players)
    {
        // Each run ends before that player signs in, so the score uploaded at sign-in is that
        // run's.
        foreach ((string id, string name, double score) in players)
        {
            Play.ToMenu(Device(cloud, id, name));
            RunEnds(score);
            SignIn();
        }
    }

    /// <summary>
    /// Throws if no sign-in has written the database file yet.
    /// </summary>
    static JObject Database(string cloud) => JObject.Parse(File.ReadAllText(Path.Combine(cloud, "database.json")));

    /// <summary>
    /// Opens settings, then Top Run, and moves from the tournament tab to the friend tab; each row
    /// reads like "1 Bob 2,000", with the score thousands-separated.
    /// </summary>
    static List<string> TopRuns()
    {
        Game.Tap("HudController", "LoadHudSetting", "0");
        Game.Frames(30);
        Game.Tap("HudSettingNew", "OnClickButtonTopRun");
        Game.Frames(60);
        Game.Tap("HudTopRun", "OnClickButtonTournament");
        Game.Frames(30);
        Game.Tap("HudTopRun", "OnClickButtonFriend");
        Game.Frames(60);
        return HudTopRun.Instance._tagFriendList._listFriend.Select(f => f._rank.text + " " + f._name.text + " " + f._score.text).ToList();
    }

    [Fact]
    public void Signed_in_players_top_runs_and_a_second_device_restoring_the_cloud_save()
    {
        string cloud = Play.NewFolder();
        PlayersWhoPlayed(cloud, ("b1", "Bob", 2000.0), ("c1", "Carol", 500.0));

        // Alice's first device: progress from earlier play, a run; the top runs screen asks her to log in, she does:
        // her save goes up to the cloud.
        Game.Options a = Play.ToMenu(Device(cloud, "u1", "Alice"));
        // The 500 coins saved here are what the second device must later restore from the cloud.
        SaveGame._this.dataSaveDetail.StateTutorial = SaveGame.StateTutorial.Complete;
        SaveGame._this.dataSaveDetail.currentCoin = 500;
        SaveGame._this.dataSaveDetail.ActionPlay = 3;
        SaveGame._this.DataSave();
        Play.ToMenu(a);
        RunEnds(1234);
        Assert.Contains("SD_01=1234", Pine.Unity.IOSGameCenter._this._reports);
        Assert.Contains("YOUR_GOOGLE_PLAY_LEADERBOARD_ID=1234", GoogleService._this._reports);
        // While she is signed out, the friend list is empty and a login dialog is shown instead.
        Assert.Empty(TopRuns());
        Assert.Equal(Dialog.TypeDialog.Login_FB, HudController.Instance._dialog._type);
        Game.Tap("Dialog", "OnButtonYes");
        Game.Frames(60);
        Assert.True(SaveGame._this.dataSaveDetail._isLoginFB);
        Assert.Equal("u1", SaveGame._this.dataSaveDetail._Auth_ID);
        JObject users = (JObject)Database(cloud)["users"];
        // Names are sorted because the key order in the database is not part of what is checked.
        Assert.Equal(new[] { "b1", "c1", "u1" }, users.Properties().Select(p => p.Name).OrderBy(n => n));
        Assert.Equal("Alice", (string)users["u1"]["_Name"]);
        Assert.Equal(1234.0, (double)users["u1"]["_Score"]);
        Assert.True(File.Exists(Path.Combine(cloud, "storage", "users_Data", "u1", "save.dat")));

        // A fresh device: loading doesn't sign in (never signed in here); the login downloads the newer cloud save and reloads.
        Game.Options b = Play.ToMenu(Device(cloud, "u1", "Alice"));
        // A fresh data folder holds none of the first device's coins.
        Assert.Equal(0, SaveGame._this.dataSaveDetail.currentCoin);
        Assert.Equal(SocialController.StateLogin.NONE, Firebase_Auth.Instance._stateLogin);
        SignIn();
        // The wait is bounded, so a reload that never comes fails the test.
        Assert.True(Game.RunUntilLoaded(3000));
        Assert.Equal(500, SaveGame._this.dataSaveDetail.currentCoin);
        Assert.Equal(1234, SaveGame._this.dataSaveDetail.highScore);
        // The downloaded save is also written locally with the login flag set, so the next start
        // signs in.
        JObject saved = JObject.Parse(File.ReadAllText(Path.Combine(b.DataFolder, "savegame.json")));
        Assert.Equal(500, (int)saved["currentCoin"]);
        Assert.True((bool)saved["_isLoginFB"]);

        // Its next start signs in during loading, syncs (this save is as new as the cloud's: it goes up); the menu is reached (Play.ToMenu).
        Play.ToMenu(b);
        Assert.Equal(SocialController.StateLogin.COMPLETE, FBController.Instance._stateLogin);
        Assert.Equal(SocialController.StateLogin.COMPLETE, Firebase_Auth.Instance._stateLogin);
        Assert.Equal(SaveGame.SynResult.LocalIsNew, Firebase_Storage.Instance.resultSyn);
        // Friends are ranked by score: 2000, then Alice's 1234, then 500.
        Assert.Equal(new[] { "1 Bob 2,000", "2 Alice 1,234", "3 Carol 500" }, TopRuns());

        // A run passing Carol and Bob (the run's start and its update check the friends ahead) ends in the friend challenge.
        Game.Tap("EffectInstantGame", "AddFriendChallenge", "true");
        // The score is set before the update check so that it passes both friends (2500 is above
        // 2000 and 500).
        MainCharacter._this._currentScore = 2500;
        Game.Tap("EffectInstantGame", "UpdateCheckFriendChallenge");
        Game.Frames(60);
        RunEnds(2500);
        // Bob, the highest friend passed, is the one challenged.
        Assert.Equal("b1", HudController.Instance._friendID);
        Game.Tap("HudController", "LoadFriendChallenge", "0");
        Game.Frames(30);
        HudFriendChallenge challenge = HudController.Instance._hudFriendChallenge;
        Assert.Equal("1 Alice 2,500", challenge._my._rank.text + " " + challenge._my._name.text + " " + challenge._my._score.text);
        Assert.Equal("2 Bob 2,000", challenge._friend._rank.text + " " + challenge._friend._name.text + " " + challenge._friend._score.text);
    }

    [Fact]
    public void A_run_passing_every_friend_goes_on()
    {
        // The top friends shown in runs: the new player's list of friends (LocalFriendList), all passed by the run's score.
        Play.ReturningPlayer(d => d._isTopFriend = true);
        RunTests.StartRun();
        Game.Tap("EffectInstantGame", "AddFriendChallenge", "true");
        // 1e9 passes every friend, so the check ends with nobody left ahead.
        MainCharacter._this._currentScore = 1e9;
        // The check runs on a background thread, so an endless loop fails on the join time-out
        // instead of hanging the test run.
        Thread check = new Thread(() => Game.Tap("EffectInstantGame", "UpdateCheckFriendChallenge")) { IsBackground = true };
        check.Start();
        Assert.True(check.Join(10000), "the friend check never ended");
    }

    [Fact]
    public void Without_a_user_or_a_network_nobody_is_signed_in()
    {
        // No local user: the login is cancelled and the player stays signed out.
        string cloud = Play.NewFolder();
        Game.Options o = Play.ToMenu(Device(cloud, null, null));
        SignIn();
        Assert.Equal(SocialController.StateLogin.CANCEL, FBController.Instance._stateLogin);
        Assert.False(SaveGame._this.dataSaveDetail._isLoginFB);
        // A cancelled login writes nothing to the cloud, not even the database file.
        Assert.False(File.Exists(Path.Combine(cloud, "database.json")));

        // A player who signed in before: offline, loading skips sign-in; online without the user, Facebook's refusal ends it.
        SaveGame._this.dataSaveDetail._isLoginFB = true;
        // Only the saved flag says she signed in before; no user exists.
        SaveGame._this.DataSave();
        o.Online = false;
        Play.ToMenu(o);
        Assert.Equal(SocialController.StateLogin.NONE, FBController.Instance._stateLogin);
        Assert.Equal(SocialController.StateLogin.NONE, Firebase_Auth.Instance._stateLogin);
        o.Online = true;
        Play.ToMenu(o);
        Assert.Equal(SocialController.StateLogin.CANCEL, FBController.Instance._stateLogin);
        // Firebase sign-in does not start once Facebook refuses.
        Assert.Equal(SocialController.StateLogin.NONE, Firebase_Auth.Instance._stateLogin);
        Assert.Empty(TopRuns());
    }

    [Fact]
    public void A_player_whose_only_friend_played_sees_that_friend_in_top_runs()
    {
        // Alice signs in last, so hers is the game shown; Bob's 2000 ranks above her 700.
        PlayersWhoPlayed(Play.NewFolder(), ("b1", "Bob", 2000.0), ("u1", "Alice", 700.0));
        Assert.Equal(new[] { "1 Bob 2,000", "2 Alice 700" }, TopRuns());
    }

    [Fact]
    public void Restarts_finding_a_newer_save_in_the_cloud_keep_the_friends()
    {
        string cloud = Play.NewFolder();
        PlayersWhoPlayed(cloud, ("b1", "Bob", 2000.0), ("c1", "Carol", 500.0));
        // Alice signs in on her first device and leaves the game (the progress is written).
        Game.Options a = Play.ToMenu(Device(cloud, "u1", "Alice"));
        SignIn();
        // Quitting writes the first device's progress, so it has a local save to compare against
        // later.
        Engine.Quit();

        // She plays on her second device, whose next start puts that save up; the first device's start finds it newer and reloads.
        Game.Options b = Play.ToMenu(Device(cloud, "u1", "Alice"));
        SignIn();
        // Each round raises ActionPlay on the second device, so the first must pick up a newer
        // save every time without losing its friends.
        for (int i = 1; i <= 10; i++)
        {
            SaveGame._this.dataSaveDetail.ActionPlay = i;
            SaveGame._this.DataSave();
            Play.ToMenu(b);
            Play.ToMenu(a);
            Assert.Equal(i, SaveGame._this.dataSaveDetail.ActionPlay);
            Assert.Equal(Firebase_Data.StateInfo.COMPLETE, Firebase_Data.Instance._stateLoadFriend);
            // Local friends are left out; the friends loaded from the cloud, Alice included, must
            // survive every reload.
            Assert.Equal(new[] { "Alice", "Bob", "Carol" }, LocalFriendList.Instance._saveDetail._listFriend.Where(f => !f._localFriend).Select(f => f._Name));
            // Back on b, so the next round's change is made to b's save.
            Play.ToMenu(b);
        }
    }

    [Fact]
    public void A_first_sign_in_completes_its_sync_without_waiting_for_the_time_out()
    {
        Play.ToMenu(Device(Play.NewFolder(), "u1", "Alice"));
        SignIn();
        // These checks come right after SignIn's 60 frames, so a sync waiting for its time-out
        // would still show as processing.
        Assert.True(Firebase_Storage.Instance._syncComplete);
        Assert.False(SocialController.Instance._isProcessing);
        Assert.False(LoadingMini.Instance._canvas.gameObject.activeSelf);
    }
}
