/*
 * Plays level_1 through the host from a new profile and checks the goal counters, the
 * level-complete panel and saved medal, the tutorial hints and arrows, the tutorial-off setting
 * and easy difficulty, the gate blocker and the puzzle part. Each test starts with Level, which
 * makes a new profile and resets the static Time.timeScale before the host starts and builds the
 * scene. Clicks and waits then drive the level by object name. The assertions read texts, shown
 * flags, arrow counts and saved profile properties.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GoalsTests
{
    // A level with a new profile in a folder of its own.
    static void Level(Action beforeLoad = null)
    {
        Fresh.Profile();
        // timeScale is static and one test sets it to 0, so each level starts again from 1.
        Time.timeScale = 1;
        // Runs after the profile is made and before the host starts, so a setting such as the
        // difficulty is already in place when the scene is built.
        beforeLoad?.Invoke();
        Host.Start();
        Host.Scene("level_1");
    }

    static GameObject Go(string name) => GameObject.Find(name);
    static string Text(string name) => Go(name).GetComponent<Text>().text.Trim();
    /// <summary>
    /// Looks below goals_ui and tests activeInHierarchy, so a panel that exists but sits under a
    /// hidden parent counts as not shown.
    /// </summary>
    static bool Shown(string path) => Go("goals_ui").transform.Find(path).gameObject.activeInHierarchy;
    // The arrows shown.
    static Transform[] Arrows() => UnityEngine.Object.FindObjectsOfType<CTutorialArrow>()
        .Where(a => a.GetComponentInChildren<Image>().enabled).Select(a => a.transform).ToArray();

    // Opens both chests and collects their keys.
    static void Keys()
    {
        Host.Click("chest_1");
        Host.Click("chest_2");
        Host.Wait(6);
        // Each Resource(Clone) click collects one key, as the goal_1 count in the first test
        // shows.
        Host.Click("Resource(Clone)");
        Host.Wait(3);
        Host.Click("Resource(Clone)");
        Host.Wait(4);
    }

    [Fact]
    public void ObjectivesCountDownAndCompleteTheLevel()
    {
        Level();
        Assert.Equal(new[] { "Level 1", "Keys to find: 2", "Chests to open: 2", "Gates to open: 1" },
            new[] { "level_number_text", "goal_1", "goal_2", "goal_3" }.Select(Text));
        Host.Click("chest_1");
        Host.Wait(4);
        Assert.Equal("Chests to open: 1", Text("goal_2"));
        Host.Click("chest_2");
        Host.Wait(4);
        Assert.True(Shown("objectives/goal_2/tick_2"));
        AudioSource sound = Go("objectives").GetComponent<AudioSource>();
        // The task_ready sound plays on the objectives object once both chests are open.
        Assert.True(sound.isPlaying && sound.clip.name == "task_ready");
        Host.Click("Resource(Clone)");
        Host.Wait(3);
        Assert.Equal("Keys to find: 1", Text("goal_1"));
        Host.Click("Resource(Clone)");
        Host.Wait(4);
        // Holding both keys doesn't end the level, because the gate is still to open.
        Assert.False(Shown("level_complete_panel"));
        Host.Click("gate");
        Host.Wait(20);
        Assert.Equal("Gates to open: 0", Text("goal_3"));
        Assert.True(Shown("level_complete_panel"));
        Assert.Equal(3, CProfileManager.getProperty("level1_medal"));
        // The new profile's folder holds one file, so Single finds the save and the medal is
        // checked as written to disk.
        Assert.Contains("level1_medal", File.ReadAllText(Directory.GetFiles(Application.persistentDataPath).Single()));
        Host.Click("to_map_button");
        // Leaving for the map removes the level's goals UI.
        Assert.Null(Go("goals_ui"));
    }

    [Fact]
    public void TutorialHintsFollowTheirNeedsArrowsAndTime()
    {
        Level();
        Host.Wait(0.2f);
        Assert.Equal("Open a chest: it holds a key.", Text("hint_1_text"));
        // The first arrow points at chest_1, and after chest_1 moves, the arrow follows it within
        // 0.1 s.
        Assert.Equal(Go("chest_1").transform.position, Arrows().Single().position);
        Assert.Equal(21, Go("tutorial").GetComponent<Canvas>().sortingOrder);
        Go("chest_1").transform.position = new Vector3(-1, 3);
        Host.Wait(0.1f);
        Assert.Equal(new Vector3(-1, 3), Arrows().Single().position);
        Host.Click("chest_1");
        Host.Wait(4);
        Assert.Empty(Arrows());
        Assert.NotNull(Go("hint_1_panel"));
        Host.Click("Resource(Clone)");
        Host.Wait(3);
        Assert.Equal("Read the level's task here.", Text("hint_2_text"));
        Host.Click("help_button");
        Assert.Equal("Open the gate: the chests hold its keys.", Text("dialog_text"));
        // The tutorial canvas sorts at 19 while the help dialog is open, against 21 before it
        // opened.
        Assert.Equal(19, Go("tutorial").GetComponent<Canvas>().sortingOrder);
        Host.Click("chest_2");
        Host.Wait(4);
        Host.Click("Resource(Clone)");
        Host.Wait(4);
        // While the dialog is open, hint 2 is gone once both keys are held, and hint 3 waits until
        // the dialog closes.
        Assert.Null(Go("hint_2_panel"));
        Assert.Null(Go("hint_3_panel"));
        Host.Click("dialog_close");
        Host.Wait(0.2f);
        Assert.Equal("Press pause twice.", Text("hint_3_text"));
        Host.Click("pause_button");
        // The first pause press shows one arrow; the second hides it and leaves time running at
        // scale 1.
        Assert.Single(Arrows());
        Host.Click("pause_button");
        Assert.Empty(Arrows());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TutorialOffIsRememberedAndEasySkipsItsHint()
    {
        Level();
        Host.Wait(0.2f);
        Host.Click("skip_button");
        Host.Click("off_button");
        // Turning the tutorial off removes the hint and every arrow, and stores isShowHint as 0 in
        // the common properties.
        Assert.Null(Go("hint_1"));
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<CTutorialArrow>());
        Assert.Equal(0, CProfileManager.getCommonProperty("isShowHint"));
        // Reloading the level keeps the hint away, since the common property is kept.
        Host.Scene("level_1");
        Host.Wait(1);
        Assert.Null(Go("hint_1"));

        // A second level with a new profile on easy difficulty: hint 1 is hidden, and hint 3 never
        // comes after the keys.
        Level(() => CProfileManager.CurrentProfileDifficulty = DIFFICULTY_NAMES.EASY);
        Host.Wait(0.2f);
        Host.Click("hide_button");
        Assert.Null(Go("hint_1_panel"));
        Keys();
        Host.Wait(3);
        Assert.Null(Go("hint_3_panel"));
    }

    [Fact]
    public void BlockerHoldsTheGateUntilTheKeysAreHeld()
    {
        Level();
        Host.Click("gate");
        Host.Wait(1);
        // Before any key is held, the gate shows a 0/2 counter and no check mark or arrow.
        Assert.Null(Go("check_mark(Clone)"));
        Assert.Equal("0/2", Text("count_text"));
        Assert.Null(Go("Arrow"));
        Keys();
        // With both keys held, the arrow, icon and GoldFX appear and the counter is gone.
        Assert.Equal(new[] { true, true, true, false }, new[] { "Arrow", "icon", "GoldFX", "count" }.Select(n => Go(n) != null));
        Host.Click("gate");
        Host.Wait(20);
        Assert.Null(Go("Arrow"));
        Assert.NotNull(Go("fx-build-up"));
        // After the build-up effect, the gate's main image switches to the gate_open sprite.
        Assert.Equal("gate_open", Go("gate").transform.Find("main_image").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void PuzzlePartShowsItsPanelAndStaysCollected()
    {
        Level();
        // While time is stopped the click is ignored; at timeScale 1 the panel opens and is gone
        // after a 4 s wait.
        Time.timeScale = 0;
        Host.Click("puzzle_part");
        Assert.Null(Go("new_puzzle_panel"));
        Time.timeScale = 1;
        Host.Click("puzzle_part");
        Assert.NotNull(Go("first_text"));
        Host.Wait(4);
        Assert.Null(Go("new_puzzle_panel"));
        Assert.Equal(1, CProfileManager.getProperty("Owl (1)"));
        // After the profile is reloaded and the level rebuilt, the collected part stays away,
        // backed by the saved Owl (1) property.
        Fresh.Profile(reload: true);
        Host.Scene("level_1");
        Assert.Null(Go("puzzle_part"));
    }
}
