/*
 * Plays the main menu, the map scene and the music panel through the test host and checks scene
 * dumps, saved profile properties and the current level number. Each test starts from
 * Fresh.Profile, and some seed properties before Host.Start so the menu and map read them as they
 * load. The final test saves progress through a finished level and reloads the same profile folder
 * to show the medals survive a restart.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuMapTests
{
    [Fact]
    public void MainMenuLeadsToTheMaps()
    {
        Fresh.Profile();
        Host.Start();
        // The map not seen yet: the opening cartoon first, whose scene is not in this code.
        Assert.Contains("'cartoon_1' couldn't be loaded", Fresh.Log(() => Host.Click("standart_map")));
        Assert.Equal("MapScene", PlayerPrefs.GetString("AfterCartooneScene"));
        Host.Click("collection_map");
        Assert.Contains("collection_closed_text", Host.Show());
        Host.Click("collection_close_ok");
        // The cartoons button also tries a scene that fails to load, shown in the captured log.
        Assert.Contains("'AllCartoon' couldn't be loaded", Fresh.Log(() => Host.Click("cartoons")));

        // With these two properties set, the collection map opens straight to level number 1001.
        CProfileManager.setProperty("Map_Dialog", 1);
        CProfileManager.setProperty("level61_medal", 1);
        Host.Click("collection_map");
        Host.Wait(0.1f);
        Assert.Equal(1001, GameController.Current_level_number);
        Assert.True(GameObject.Find("Move"));
        Host.Click("back_to_menu");
        Host.Click("standart_map");
        Host.Wait(0.1f);
        Assert.Equal(1, GameController.Current_level_number);
        Assert.True(GameObject.Find("Move"));
        Host.Click("back_to_menu");
        Host.Click("quit");
        // Quit clears Application.isPlaying; it is set back so later tests in the process start
        // with a playing application.
        Assert.False(Application.isPlaying);
        Application.isPlaying = true;
    }

    [Fact]
    public void MapShowsTheMedals()
    {
        Fresh.Profile();
        CProfileManager.setProperty("level1_medal", 3);
        CProfileManager.setProperty("level2_medal", 1);
        CProfileManager.setProperty("level101_medal", 3);
        Host.Start();
        Host.Scene("MapScene");
        string map = Host.Show();
        // Medals 3 and 1 on levels 1 and 2 open level 3; levels 4 and 5 stay closed and their
        // buttons are off.
        Assert.Contains("level_1: [level_3_stars] (button)\nstar_1: [star]\nstar_2: [star]\nstar_3: [star]\n" +
            "level_2: [level_1_star] (button)\nstar_1: [star]\nlevel_3: [level_open] (button)\n" +
            "level_4: [level_closed] (button, off)\nlevel_5: [level_closed] (button, off)\n", map);
        Assert.Contains("level_101: [extra_3_stars] (button)", map);
        // The pointer sits on the first open level without a medal.
        Assert.Equal(GameObject.Find("level_3").transform.position, GameObject.Find("pointer").transform.position);
        Assert.Contains("done_all_levels: \"2/5\"", map);
        Assert.Contains("rail_2: [rail]", map);
        // Rails are drawn up to rail_2 and no further.
        Assert.DoesNotContain("rail_3", map);
        // Map_Dialog is not set in this profile, so the welcome dialog shows.
        Assert.Contains("dialog_text", map);
        // Three stars on level 1 and on level 101: the achievements grow and are kept.
        Assert.Equal((1, 1, 1), (CProfileManager.getProperty("ach_stars_0"), CProfileManager.getProperty("ach_stars_1"),
            CProfileManager.getProperty("ach_tir")));
        Assert.Contains("award_message_text: \"New award: Sharpshooter\"", map);
        // A medal already earned is drawn white.
        Assert.Equal(Color.white, GameObject.Find("ach|stars|0").GetComponent<Image>().color);
        Assert.Contains("result: \"Progress: 1/3\"", Host.Show("ach|stars|0"));

        Host.Hover("level_3");
        // An open level shows its number in the bubble; a closed one shows no bubble at all.
        Assert.Contains("bubble_text: \"3\"", Host.Show("bubble"));
        Host.Leave("level_3");
        Assert.False(GameObject.Find("bubble"));
        Host.Hover("level_4");
        Assert.False(GameObject.Find("bubble"));

        Host.Click("level_2");
        Host.Wait(0.1f);
        Assert.Equal(2, GameController.Current_level_number);
        Assert.False(GameObject.Find("Move"));

        // Seen again: no dialog, and nothing grew.
        Host.Scene("MapScene");
        map = Host.Show();
        Assert.DoesNotContain("dialog_text", map);
        Assert.DoesNotContain("award_message", map);
        Host.Click("play_last_level");
        Host.Wait(0.1f);
        // play_last_level opens level 3, the first open level.
        Assert.Equal(3, GameController.Current_level_number);
    }

    [Fact]
    public void AwardMessageOnlyWhenAThresholdIsCrossed()
    {
        // ach_stars_0 = 1,3,5
        Fresh.Profile();
        CProfileManager.setProperty("Map_Dialog", 1);
        CProfileManager.setProperty("ach_stars_0", 1);
        Host.Start();
        Host.Scene("MapScene");
        GameObject message = CInGameAwards.Instance.message;
        // Progress goes from 1 to 2, below the next threshold of 3, so no message; adding 2 more
        // reaches 4, crosses 3, and the message shows.
        CInGameAwards.Instance.addProgress("ach_stars_0", 1);
        Assert.False(message.activeSelf);
        CInGameAwards.Instance.addProgress("ach_stars_0", 2);
        Assert.True(message.activeSelf);
    }

    [Fact]
    public void MusicPanelPlaysAndExportsTracks()
    {
        Fresh.Profile();
        // The export folder lies under the temporary home that Fresh points HOME at.
        string ost = Path.Combine(Fresh.Home, "Documents", "Program_OST");
        Host.Start();
        AudioSource music = GameObject.Find("scene_music").GetComponent<AudioSource>();
        Host.Click("music");
        Assert.False(music.isPlaying);
        Host.Click("track_0");
        Assert.Equal(("track_0", true), (music.clip.name, music.isPlaying));
        Assert.Contains("track_0: [stop]", Host.Show("music_panel"));
        Host.Click("track_1");
        Assert.Equal("track_1", music.clip.name);
        Assert.Contains("track_0: [play] (button)\ntrack_1: [stop]", Host.Show("music_panel"));
        Host.Click("track_1");
        Assert.False(music.isPlaying);

        // A file already named ost_1.mp3 is left as it is: after the three export clicks only
        // ost_0 and ost_1 exist, and ost_1 still reads "mine".
        File.WriteAllText(Path.Combine(ost, "ost_1.mp3"), "mine");
        Host.Click("ost_0");
        Host.Click("ost_1");
        Host.Click("ost_2");
        Assert.Equal(new[] { "ost_0.mp3", "ost_1.mp3" }, Array.ConvertAll(Directory.GetFiles(ost), Path.GetFileName).Order());
        Assert.Equal("mine", File.ReadAllText(Path.Combine(ost, "ost_1.mp3")));
        Assert.Contains("save_text: \"Saved to the folder Program_OST\"", Host.Show("music_panel"));

        Host.Click("music_close");
        // Closing the panel brings back the menu theme at volume 0.5.
        Assert.Equal(("menu_theme", true, 0.5f), (music.clip.name, music.isPlaying, music.volume));
    }

    [Fact]
    public void WholeLoopKeepsTheMedals()
    {
        Fresh.Profile();
        Host.Start();
        Host.Click("standart_map");
        // Where the opening cartoon, not in this code, would lead.
        Host.Scene("MapScene");
        Host.Click("level_1");
        Host.Wait(0.1f);
        // The goals met, as the objectives test plays them.
        CLevelController.Instance.SetLevelComplete();
        Host.Click("to_map_button");
        Host.Wait(0.1f);
        string levels = "level_1: [level_3_stars] (button)\nstar_1: [star]\nstar_2: [star]\nstar_3: [star]\nlevel_2: [level_open] (button)\n";
        Assert.Contains(levels, Host.Show("StandartLevels"));

        // Started again: the saved profile is read back.
        Fresh.Profile(reload: true);
        Host.Start();
        Host.Click("standart_map");
        Host.Wait(0.1f);
        Assert.Contains(levels, Host.Show("StandartLevels"));
    }
}
