/*
 * Sets up the temporary player home and profile folders the tests run in, then checks the game's
 * services directly: profile saving, resource lists, texts, awards, time bars, cursors, panels and
 * sound. Fresh points HOME at one temporary folder for the whole run, gives each test a new
 * profile folder under it, and clears the game's cached profile so the next read goes to disk.
 * Fresh.Log swaps the console writer to capture what an action prints.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Example;
using game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The player's profile in a temporary folder, as the game would find it at a start.</summary>
static class Fresh
{
    /// <summary>One temporary home for the run: the profiles and the music export go there, not into the real home.</summary>
    public static readonly string Home = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// The module initializer runs when the test assembly loads, before any test, so the music
    /// export and profiles never touch the real home; the folder is deleted with its contents when
    /// the process exits.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void UseHome()
    {
        System.Environment.SetEnvironmentVariable("HOME", Home);
        System.AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(Home, true);
    }

    /// <summary>A new folder and so a new profile; with <paramref name="reload"/>, the same folder read again.</summary>
    public static void Profile(bool reload = false)
    {
        // A new random folder gives an empty profile; with reload the path stays, so the same
        // files are read back.
        if (!reload)
            Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(Home, Path.GetRandomFileName())).FullName;
        // The private static profile field is set to null so the next profile call loads from the
        // current folder.
        typeof(CProfileManager).GetField("profile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>What the game logs while the action runs.</summary>
    public static string Log(System.Action action)
    {
        var log = new StringWriter();
        TextWriter console = System.Console.Out;
        System.Console.SetOut(log);
        // The console writer is restored in finally, so an action that throws still leaves later
        // output going to the real console.
        try { action(); } finally { System.Console.SetOut(console); }
        return log.ToString();
    }
}

public class ServicesTests
{
    [Fact]
    public void ProfileIsSavedAndReadBack()
    {
        Fresh.Profile();
        Assert.Equal(50, CProfileManager.getCommonProperty("music_volume"));
        Assert.Equal(0, CProfileManager.getProperty("level1_medal"));
        Assert.Equal(DIFFICULTY_NAMES.NORMAL, CProfileManager.CurrentProfileDifficulty);

        CProfileManager.setProperty("level1_medal", 3);
        CProfileManager.setCommonProperty("music_volume", 80);
        CProfileManager.CurrentProfileDifficulty = DIFFICULTY_NAMES.EASY;
        // saveProfile must run before the reload, or nothing would be on disk to read back.
        CProfileManager.saveProfile();

        Fresh.Profile(reload: true);
        Assert.Equal(3, CProfileManager.getProperty("level1_medal"));
        Assert.Equal(80, CProfileManager.getCommonProperty("music_volume"));
        Assert.Equal(DIFFICULTY_NAMES.EASY, CProfileManager.CurrentProfileDifficulty);
    }

    [Fact]
    public void ResourceListRules()
    {
        Sprite wood = Build.Sprite("wood"), stone = Build.Sprite("stone"), gold = Build.Sprite("gold");
        var a = new ResourceList(new KeyValuePair<Sprite, int>(wood, 2), new KeyValuePair<Sprite, int>(stone, 3));
        var b = new ResourceList(new KeyValuePair<Sprite, int>(wood, 5), new KeyValuePair<Sprite, int>(gold, 1));

        ResourceList sum = a + b;
        Assert.Equal((7, 3, 1), (sum[wood], sum[stone], sum[gold]));
        // The product keeps only keys in both lists: wood 2 * 5 = 10; stone and gold are absent
        // and read 0.
        ResourceList product = a * b;
        Assert.Equal((10, 0, 0), (product[wood], product[stone], product[gold]));
        Assert.False(product.ContainsKey(stone));
        Assert.Equal(2, a[wood]);

        ResourceList copy = a.Copy();
        // AddResourceList changes a itself (wood 2 + 5 = 7, gold added as 1), while the copy taken
        // first keeps wood 2 and no gold.
        a.AddResourceList(b);
        Assert.Equal((7, 1), (a[wood], a[gold]));
        Assert.Equal((2, 0), (copy[wood], copy[gold]));

        // A list whose only entry is zero counts as empty.
        Assert.True(new ResourceList(new KeyValuePair<Sprite, int>(wood, 0)).IsEmpty());
        Assert.True(ResourceList.EmptyResourceList.IsEmpty());
        Assert.Null(ResourceList.EmptyResourceList.GetFirstResource());
        Assert.Equal(wood, copy.GetFirstResource());
    }

    [Fact]
    public void TextsByKey()
    {
        Assert.Equal("Welcome to the map! Pick a level to play.", TextReplaceController.GetText("map_dialog"));
        // An unknown key comes back unchanged.
        Assert.Equal("no_such_key", TextReplaceController.GetTextByKey("no_such_key"));
        Assert.Equal("Saved to the folder X_OST", TextReplaceController.GetTextWithParameter("saveTo", "X_OST"));
        Assert.Equal("Level 7", TextReplaceController.GetLevelName(7));
    }

    [Fact]
    public void AwardsFollowTheirThresholds()
    {
        // ach_stars_0 = 1,3,5 with three sprites; ach_stars_1 = 1,3,5 trimmed to its two sprites; ach_tir = 1,2.
        Fresh.Profile();
        CProfileManager.setProperty("ach_stars_0", 3);
        CProfileManager.setProperty("ach_stars_1", 3);
        Host.Start();
        Host.Scene("MapScene");
        Award stars = GameObject.Find("ach|stars|0").GetComponent<Award>();
        Award sector = GameObject.Find("ach_stars_1").GetComponent<Award>();
        Award tir = GameObject.Find("ach_tir").GetComponent<Award>();

        // At 3 of thresholds 1, 3, 5 the award returns 5, its next threshold, and is not gold yet.
        Assert.Equal(5, stars.setRichedValue(3));
        Assert.False(stars.isGoldMedal());
        // Trimmed to two sprites, the second award is complete at 3, so it returns 0 and counts as
        // gold.
        Assert.Equal(0, sector.setRichedValue(3));
        Assert.True(sector.isGoldMedal());
        Assert.Equal(new[] { "First sector", "Three stars on levels 1 to 5", "Earned in full" }, sector.TipText);

        Image medal = tir.GetComponent<Image>();
        Color shadow = medal.color;
        Assert.NotEqual(Color.white, shadow);
        // At 0 the next threshold is 1; the unearned medal's shaded color changes on hover and
        // comes back on leave.
        Assert.Equal(1, tir.setRichedValue(0));
        Host.Hover("ach_tir");
        Assert.NotEqual(shadow, medal.color);
        Host.Leave("ach_tir");
        Assert.Equal(shadow, medal.color);
        Host.Hover("ach|stars|0");
        Assert.Equal(Color.white, stars.GetComponent<Image>().color);
    }

    [Fact]
    public void TimeBarsFillOverTheirTime()
    {
        var bar = Build.Ui("bar", null).AddComponent<Image>().gameObject.AddComponent<CTimeBar>();
        Host.Wait(0.05f);
        // Before StartFilling the fill stays at 0; halfway through a one-second fill it reads
        // about 0.5, and after 1.5 s it holds at exactly 1.
        Assert.Equal(0, bar.GetComponent<Image>().fillAmount);
        bar.StartFilling(1);
        Host.Wait(0.5f);
        Assert.InRange(bar.GetComponent<Image>().fillAmount, 0.4f, 0.6f);
        Host.Wait(1f);
        Assert.Equal(1, bar.GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void CursorFollowsItsType()
    {
        Fresh.Profile();
        GameController.setCursor(CURSOR_TYPE.HIT_CURSOR);
        Assert.Equal("hit_cursor", Cursor.texture.name);
        GameController.setCursor(CURSOR_TYPE.GAME_CURSOR);
        Assert.Equal("game_cursor", Cursor.texture.name);
        CProfileManager.setCommonProperty("isSystemCursor", 1);
        GameController.setCursor(CURSOR_TYPE.HIT_CURSOR);
        // With isSystemCursor set, no custom texture is applied.
        Assert.Null(Cursor.texture);
    }

    [Fact]
    public void PanelsAndDialogs()
    {
        Fresh.Profile();
        Host.Start();
        Host.Click("music");
        Panel music = GameObject.Find("music_panel").GetComponent<Panel>();
        Assert.True(music.IsCurrent);
        Host.Click("collection_map");
        Panel closed = GameObject.Find("collection_close_panel").GetComponent<Panel>();
        Assert.True(closed.IsCurrent);
        Assert.False(music.IsCurrent);
        // OpenPanels keeps opening order and only the last opened is current; closing the top
        // panel makes the one below current again.
        Assert.Equal(new[] { music, closed }, Panel.OpenPanels);
        Host.Click("collection_close_ok");
        Assert.False(closed.gameObject.activeSelf);
        Assert.True(music.IsCurrent);
        Assert.Equal(new[] { music }, Panel.OpenPanels);
    }

    [Fact]
    public void SpritesAndSoundsByIndexAndDelay()
    {
        Fresh.Profile();
        var holder = Build.Go("holder").AddComponent<SpriteRenderer>().gameObject.AddComponent<CImageHolder>();
        holder.sprites = new List<Sprite> { Build.Sprite("full"), Build.Sprite("half") };
        holder.SetSpriteBy(1);
        Assert.Equal("half", holder.GetComponent<SpriteRenderer>().sprite.name);
        // Index 2 is past the two sprites, and the renderer ends with no sprite.
        holder.SetSpriteBy(2);
        Assert.Null(holder.GetComponent<SpriteRenderer>().sprite);

        CProfileManager.setCommonProperty("sound_volume", 30);
        var source = holder.gameObject.AddComponent<AudioSource>();
        // sound_volume 30 gives volume 0.3; the 0.5 s delay means the clip is silent at 0.3 s and
        // playing at 0.6 s.
        CSoundManager.StartSound(holder, source, AudioClip.Create("ding", 1, 1, 44100, false), 0.5f);
        Host.Wait(0.3f);
        Assert.False(source.isPlaying);
        Host.Wait(0.3f);
        Assert.True(source.isPlaying);
        Assert.Equal((0.3f, "ding"), (source.volume, source.clip.name));
    }
}
