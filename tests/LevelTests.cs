/*
 * Drives the level_1 scene through the test host as a player would, then checks scene text dumps,
 * inventory counts, sprites and controller state. The constructor gives every test a new profile
 * and a freshly loaded scene, so no test carries another's inventory or progress. The static
 * helpers only read or poke that scene: Held asks the level controller for a count, Image and
 * Active look under a named object, and Collect clicks a dropped marker and waits. The waits are
 * sized to land either before or after the work each click starts.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using game;
using UnityEngine;
using Xunit;

// The level scene played as the player would: hover, click, right click, wait.
public class LevelTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test; the profile is
    /// reset before Host.Start so the game starts on an empty profile, and the short wait lets the
    /// scene run its first frames.
    /// </summary>
    public LevelTests()
    {
        Fresh.Profile();
        Host.Start();
        Host.Scene("level_1");
        Host.Wait(0.2f);
    }

    /// <summary>
    /// The controller is asked with a sprite built from the resource name, not with the string
    /// itself.
    /// </summary>
    static int Held(string resource) => CLevelController.Instance.GetInventoryObjectCount(Build.Sprite(resource));
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// The null-conditional on sprite makes an empty renderer give null instead of throwing.
    /// </summary>
    static string Image(string name) => GameObject.Find(name).transform.Find("main_image").GetComponent<SpriteRenderer>().sprite?.name;
    /// <summary>
    /// The path is split at its first slash: "mill/main_image/mill_1" finds "mill", then the child
    /// path "main_image/mill_1" under it. Without a slash, IndexOf gives -1 and Substring(0) keeps
    /// the whole name, so a child of that same name is looked for. activeSelf ignores whether the
    /// parents are active.
    /// </summary>
    static bool Active(string path) => GameObject.Find(path.Split('/')[0]).transform.Find(path.Substring(path.IndexOf('/') + 1)).gameObject.activeSelf;

    /// <summary>
    /// The default five seconds gives the collection time to finish before a test reads the
    /// inventory.
    /// </summary>
    static void Collect(float seconds = 5)
    {
        Host.Click("Resource(Clone)");
        Host.Wait(seconds);
    }

    [Fact]
    public void HoverShowsNameNeedsAndIncomeAndLeaveHidesIt()
    {
        // Every object finds its main image: loading logs nothing.
        Assert.Equal("", Fresh.Log(() => Host.Scene("level_1")));
        Host.Hover("stone");
        // Carriage returns are stripped so the line-by-line dump compares the same on any line
        // ending.
        Assert.Equal("bubble_name: \"Big stone\"\nbubble_need: \"food 2\"\nbubble_incom: \"gold 3\"\nbubble_times: \"\"\n", Host.Show("bubble").Replace("\r", ""));
        Host.Leave("stone");
        Assert.Equal("", Host.Show("bubble"));
        // With the hero away the house's crew of four can't all come: it shows as a worker need.
        for (int i = 0; i < 3; i++)
            Host.Click("portal");
        // Three portal clicks move it to portal_1, as the clicker test shows, which is when the
        // hero counts as away.
        Host.Hover("house");
        Assert.Contains("bubble_need: \"wood 5, worker_icon 4\"", Host.Show("bubble"));
    }

    [Fact]
    public void ClickPaysWalksWorksAndMovesTheStageOn()
    {
        // Danger is read first so the later check is relative to the scene's start value.
        int danger = CLevelController.Instance.Danger;
        Vector3 start = GameObject.Find("worker_2").transform.position;
        // Food starts at 10; the stone's order takes 2 at the click, giving 8 before any work is
        // done.
        Host.Click("stone");
        Assert.Equal(8, Held("food"));
        Assert.Contains("check_mark(Clone): [check_mark]", Host.Show("stone"));
        // After 0.3 s the worker has already left its start position, so the order was taken up.
        Host.Wait(0.3f);
        Assert.NotEqual(start, GameObject.Find("worker_2").transform.position);
        // Three more seconds finish the work: cleared sprite, check mark gone, gold marker dropped
        // and an effect spawned.
        Host.Wait(3);
        Assert.Equal("stone_cleared", Image("stone"));
        Assert.Equal("", Host.Show("check_mark(Clone)"));
        Assert.Contains("[gold]", Host.Show("Resource(Clone)"));
        Assert.Contains("vfx(Clone): [vfx]", Host.Show());
        // The stone and the fog its stage end clears.
        Assert.Equal(danger - 2, CLevelController.Instance.Danger);
        // After the stage ends, no stone counts as stone_0, while one counts under the empty stage
        // name.
        Assert.Equal(0, CLevelController.Instance.GetObjectCount("stone", "stone_0"));
        Assert.Equal(1, CLevelController.Instance.GetObjectCount("stone", ""));
    }

    [Fact]
    public void NotEnoughTakesNothingAndRightClickCancelsAndRefunds()
    {
        // Gold stays at 5, no mark appears and the bubble plays need_resources, so a short order
        // takes nothing.
        Host.Click("workshop");
        Assert.Equal(5, Held("gold"));
        Assert.Equal("", Host.Show("check_mark(Clone)"));
        AudioSource sound = Find<AudioSource>("bubble");
        Assert.True(sound.isPlaying && sound.clip.name == "need_resources");

        Host.Click("stone");
        // The right click cancels the order just placed and returns the 2 food, 8 back to 10.
        Host.RClick("stone");
        Assert.Equal(10, Held("food"));
        Assert.Equal("", Host.Show("check_mark(Clone)"));
        // Four seconds later the sprite is still "stone", so no work ran after the cancel.
        Host.Wait(4);
        Assert.Equal("stone", Image("stone"));
        // Cancelled, the crew is free for the next order.
        Host.Click("berries");
        Host.Wait(4);
        Assert.Contains("[food]", Host.Show("Resource(Clone)"));
    }

    [Fact]
    public void WorkerCollectsTheMarkerWithTheRefiningBonus()
    {
        Host.Click("mill");
        Host.Wait(4);
        // Active checks the mill_1 image itself, not its parents.
        Assert.True(Active("mill/main_image/mill_1"));
        // Upgraded again on the same resource, it keeps its bonus and adds none.
        Host.Click("mill");
        Host.Wait(4);
        Host.Click("forest");
        Host.Wait(4);
        Collect();
        // 10 - 4 for the mill, 2 from the tree, 2 of the mill's flat bonus.
        Assert.Equal(10, Held("wood"));
        // The marker is gone once collected.
        Assert.Equal("", Host.Show("Resource(Clone)"));
        // The inventory text lists every resource, zero counts included.
        Assert.Equal("wood 10, food 10, gold 5, key 0", Find<UnityEngine.UI.Text>("inventory").text);
    }

    [Fact]
    public void RepeatedResourceGrowsBackAndRestorableCoolsDownThenLocks()
    {
        // Five seconds empty the bush; a click while it grows back places no order, and five more
        // seconds refill it.
        Host.Click("bush");
        Host.Wait(5);
        Assert.Equal("bush_empty", Image("bush"));
        Host.Click("bush");
        Assert.Equal("", Host.Show("check_mark(Clone)"));
        Host.Wait(5);
        Assert.Equal("bush_full", Image("bush"));

        var well = Find<CRestorable>("well");
        var mask = Find<SpriteMask>("timebar");
        // Round 1 checks the cooldown: the well is disabled after its work, the time bar's mask
        // cutoff is partway, and three more seconds free it. Round 2 uses it a second time.
        for (int round = 1; round <= 2; round++)
        {
            Host.Click("well");
            Host.Wait(4.5f);
            Assert.True(well.InteractionDisabled);
            if (round == 1)
            {
                Assert.InRange(mask.alphaCutoff, 0.1f, 0.9f);
                Host.Wait(3);
                Assert.False(well.InteractionDisabled);
            }
        }
        // Four seconds after the second use it is still disabled, so it stays locked.
        Host.Wait(4);
        Assert.True(well.InteractionDisabled);
    }

    [Fact]
    public void ClickerFinishesAStageInWorkTimeClicksWithNoWorkers()
    {
        var portal = Find<InteractableClicker>("portal");
        Host.Click("portal");
        Host.Click("portal");
        // Two clicks leave the portal on portal_0 and the third moves it on; no check mark shows,
        // so no worker was ordered.
        Assert.Equal("portal_0", portal.CurrentStage.StageName);
        Host.Click("portal");
        Assert.Equal("portal_1", portal.CurrentStage.StageName);
        Assert.Equal("", Host.Show("check_mark(Clone)"));
    }

    [Fact]
    public void ForestOrdersNearestTreesThreeAtOnceAndFogClearsOnAStageEnd()
    {
        // Trees are read in hierarchy order under the forest.
        var trees = Find<InteractableForest>("forest").GetComponentsInChildren<CObstacle>();
        for (int i = 0; i < 4; i++)
            Host.Click("forest");
        // Four clicks flag only three trees, so the fourth click adds nothing.
        Assert.Equal(new[] { true, true, true, false }, trees.Select(t => t.isWorkTarget));
        Host.RClick("forest");
        Assert.Equal(2, trees.Count(t => t.isWorkTarget));
        // The first two trees in hierarchy order sit at local x -1 and 1.
        Assert.Equal(new[] { -1f, 1f }, trees.Take(2).Select(t => t.transform.localPosition.x));

        Host.Click("stone");
        Host.Wait(6);
        // Once the stone's work ends, every fog renderer still enabled has alpha 0; disabled ones
        // are not checked.
        Assert.All(GameObject.Find("fog").GetComponentsInChildren<SpriteRenderer>().Where(r => r.enabled), r => Assert.Equal(0f, r.color.a));
    }

    [Fact]
    public void BuildingsUpgradeToTheCapProduceAndOfferChoices()
    {
        Host.Click("tower");
        Host.Wait(4);
        Host.Click("tower");
        Host.Wait(4);
        // After two upgrades the tower shows tower_2, hides its icon and has no stage left; wood
        // went from 10 to 3, so 7 were spent.
        Assert.True(Active("tower/main_image/tower_2"));
        Assert.False(Active("tower/icon"));
        Assert.Null(Find<UpgradingBuilding>("tower").CurrentStage);
        Assert.Equal(3, Held("wood"));

        // The farm produces once upgraded, with the tower's 50 percent bonus: 2 + 1.
        Host.Click("farm");
        Host.Wait(4);
        Assert.True(Active("farm/main_image/farm_1"));
        // Right after the upgrade no marker has dropped yet; the crop comes after three more
        // seconds.
        Assert.Equal("", Host.Show("Resource(Clone)"));
        Host.Wait(3);
        Collect();
        Assert.Equal(13, Held("food"));

        Host.Click("converter");
        // The converter opens a choice panel; with \r removed, option_1 shows as a button with its
        // label.
        Assert.Equal("option_1: [conv_4] (button)\noption_1_text: \"conv_1: \"\n", Host.Show("option_1").Replace("\r", ""));
        Host.Click("option_1");
        // Choosing an option closes the choices at once, before any work.
        Assert.Equal("", Host.Show("choices"));
        Host.Wait(4);
        Assert.True(Active("converter/main_image/conv_5"));
        // worker_3 is no longer inactive once the converter reaches conv_5.
        Assert.False(Find<CWorker>("worker_3").isInactive);
    }

    [Fact]
    public void FarmUpgradedWhileItsCropWaitsGoesOnProducing()
    {
        Host.Click("farm");
        // Eight seconds cover the upgrade and the first crop before the first collection.
        Host.Wait(8);
        Collect();
        // The upgrade ends while the next crop waits: its marker shows again and pays the raised output.
        Host.Click("farm");
        Host.Wait(15);
        Collect();
        Assert.Equal(15, Held("food"));
    }

    [Fact]
    public void WorkshopUpgradesThenMovesToTheChosenRecipe()
    {
        Host.Click("stone");
        Host.Wait(4);
        Collect();
        Host.Click("workshop");
        Host.Wait(6);
        Assert.True(Active("workshop/main_image/ws_1"));
        Host.Click("workshop");
        Assert.Contains("option_2: [coin]", Host.Show("choices"));
        Host.Click("option_2");
        // The chosen recipe's image swaps in at the click, with no wait, and ws_1 is hidden.
        Assert.True(Active("workshop/main_image/ws_3"));
        Assert.False(Active("workshop/main_image/ws_1"));
    }

    [Fact]
    public void TeleportTimerProfitChangerAndShield()
    {
        for (int i = 0; i < 3; i++)
            Host.Click("portal");
        // With the portal on portal_1 the hero's dump is empty.
        Assert.Equal("", Host.Show("hero"));
        Host.Click("house");
        // Wood stays at 10: the house takes nothing while its crew can't come.
        Assert.Equal(10, Held("wood"));
        Host.Click("portal");
        Host.Click("portal");
        Host.Wait(4);
        Assert.Contains("[hero]", Host.Show("hero"));

        // Each of the four comes to a slot of its own.
        var house = Find<CRepairable>("house");
        int crew = 0;
        // The listener records how many distinct workers the house's stage holds when its
        // interaction starts.
        house.Stages[0].interaction.StartInteraction.AddListener(t => crew = house.CurrentStage.RequiredWorkers.Select(w => w.Worker).Distinct().Count());
        Host.Click("house");
        Host.Wait(10);
        Assert.Equal(4, crew);
        Assert.Equal("house_fixed", Image("house"));
        // The timer pays a gold a count, again and again.
        int gold = Held("gold");
        Host.Wait(4.1f);
        // Two gold in 4.1 s, from the gold held just before.
        Assert.Equal(gold + 2, Held("gold"));
        // The house raised the food income by 2.
        Host.Click("berries");
        Host.Wait(5);
        int food = Held("food");
        Collect();
        Assert.Equal(food + 4, Held("food"));

        Host.Click("well");
        Host.Wait(1);
        // worker_1 shows while the well's work runs and is gone two seconds later.
        Assert.Contains("[worker_1]", Host.Show("worker_1"));
        Host.Wait(2);
        Assert.Equal("", Host.Show("worker_1"));
    }

    [Fact]
    public void LevelCompleteKeepsTheBestMedal()
    {
        CLevelController level = CLevelController.Instance;
        // goldTime 0 gives medal 2; goldTime 120 gives 3; with both times 0 the saved 3 stays,
        // because only a better medal replaces the kept one.
        CLevelConfig.Instance.goldTime = 0;
        level.SetLevelComplete();
        Assert.Equal(2, CProfileManager.getProperty("level1_medal"));
        CLevelConfig.Instance.goldTime = 120;
        level.SetLevelComplete();
        Assert.Equal(3, CProfileManager.getProperty("level1_medal"));
        CLevelConfig.Instance.goldTime = CLevelConfig.Instance.silverTime = 0;
        level.SetLevelComplete();
        Assert.Equal(3, CProfileManager.getProperty("level1_medal"));
    }
}
