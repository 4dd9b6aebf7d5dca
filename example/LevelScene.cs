using System.Collections.Generic;
using game;
using Interactable;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using B = Example.Build;

namespace Example
{
    /// <summary>
    /// The level scene every level_N loads: the road, the units, the level's services and one object of each kind.
    /// </summary>
    public static class LevelScene
    {
        public static void Build()
        {
            Sprite wood = B.Sprite("wood"), food = B.Sprite("food"), gold = B.Sprite("gold");
            B.Go("Main Camera", null, 0, 0).AddComponent<Camera>().transform.localPosition = new Vector3(0, 0, -10);

            // The road: a line of points with a branch up and down at x = 12.
            GameObject road = B.Go("road");
            Graph graph = road.AddComponent<Graph>();
            foreach (var p in new[] { (0, 0), (6, 0), (12, 0), (18, 0), (24, 0), (12, 6), (12, -6) })
                graph.points.Add(new GraphVertice() { point = new Vector3(p.Item1, p.Item2) });
            foreach (var e in new[] { (0, 1), (1, 2), (2, 3), (3, 4), (2, 5), (2, 6) })
                graph.edges.Add(new Edge() { first = e.Item1, second = e.Item2 });
            road.AddComponent<CWaypoints>();

            B.Go("units").AddComponent<CUnitController>();
            WorkerShield shield = Unit<CWorker>("worker_1", null, 0, 0).gameObject.AddComponent<WorkerShield>();
            Unit<CWorker>("worker_2", null, 1, 0);
            Unit<CHero>("hero", null, -1, 0);

            // The level's root, its dialog and puzzle panels, the inventory.
            GameObject level = B.Go("level");
            CLevelController controller = level.AddComponent<CLevelController>();
            GameObject puzzle = B.Ui("new_puzzle_panel", level.transform);
            B.Image(puzzle, "puzzle_piece");
            B.Text("first_text", puzzle.transform, "first puzzle piece").gameObject.SetActive(false);
            puzzle.SetActive(false);
            Panel dialogPanel = B.Ui("dialog_panel", level.transform).AddComponent<Panel>();
            B.Text("dialog_text", dialogPanel.transform);
            dialogPanel.gameObject.SetActive(false);
            CDialog dialog = level.AddComponent<CDialog>();
            dialog.DialogPanel = dialogPanel;
            B.Set(controller, "basePanel", dialogPanel);
            B.Set(controller, "inventoryText", B.Text("inventory", level.transform));
            B.Set(controller, "startInventory", new ResourceList(Pair(wood, 10), Pair(food, 10), Pair(gold, 5)));

            // The bubble.
            CBubble bubble = B.Go("bubble").AddComponent<CBubble>();
            GameObject bubblePanel = B.Ui("bubble_panel", bubble.transform);
            foreach (string field in new[] { "name", "need", "incom", "times" })
                B.Set(bubble, field + "Text", B.Text("bubble_" + field, bubblePanel.transform));
            bubblePanel.SetActive(false);
            bubble.PeopleTypeToSprite = new[] { B.Sprite("worker_icon"), B.Sprite("time_icon") };
            B.Set(bubble, "panel", bubblePanel);
            B.Set(bubble, "clickClip", AudioClip.Create("click", 1, 1, 44100, false));
            B.Set(bubble, "needResourcesClip", AudioClip.Create("need_resources", 1, 1, 44100, false));
            controller.Bubble = bubble;

            // The default prefabs: the income marker, the check mark and the effect.
            CBuildingResource marker = Obj<CBuildingResource>("Resource", 0, 0, St("collect", 1));
            B.Set(marker, "dangerWeight", 0);
            marker.gameObject.MakePrefab();
            controller.defaultBuildingResource = marker;
            controller.defaultCheckMark = Prefab("check_mark");
            controller.defaultInteractionVFX = Prefab("vfx");

            CLevelConfig config = B.Go("level_config").AddComponent<CLevelConfig>();
            B.Set(config, "upgradeCounts", new List<int>() { 2, 2, 4, 4 });

            GameObject panelRoot = B.Ui("building_panel", null);
            BuildingPanel buildingPanel = panelRoot.AddComponent<BuildingPanel>();
            Panel choices = B.Ui("choices", panelRoot.transform).AddComponent<Panel>();
            var options = new List<Button>();
            for (int i = 0; i < 3; i++)
            {
                options.Add(B.Button("option_" + i, choices.transform));
                B.Text("option_" + i + "_text", options[i].transform);
            }
            choices.gameObject.SetActive(false);
            B.Set(buildingPanel, "panel", choices);
            B.Set(buildingPanel, "options", options);

            // The helpers wired to stage events.
            ResourseProfitChanger profit = B.Go("profit").AddComponent<ResourseProfitChanger>();
            profit.Resourse = food;
            TeleportFeatures teleport = B.Go("teleport").AddComponent<TeleportFeatures>();
            teleport.PeoplesType.Add(E_PEOPLE_TYPE.E_WORKER);
            TimerAction timer = B.Go("timer", null, 15, 8).AddComponent<TimerAction>();
            Images(B.Go("main_image", timer.transform).transform, true, "timer_a", "timer_b");
            timer.IsPause = true;
            timer.CountTime = 2;
            timer.AfterCount.AddListener(() => controller.AddResource(new ResourceList(Pair(gold, 1))));

            // The objects above the road.
            InteractableFog fog = Forest<InteractableFog>("fog", 12, 9, "fog_piece", St("fog_0", 0), (-1, 0), (1, 0), (0, 1));
            var stone = Obj<CObstacle>("stone", 2, 2, St("stone_0", 2, Pair(food, 2), Pair(gold, 3), 1, "stone_cleared"));
            B.Trigger(stone.gameObject, EventTriggerType.PointerClick, stone.HandleInteraction);
            stone.Stages[0].interaction.EndInteraction.AddListener(fog.FinishWorking);
            var house = Obj<CRepairable>("house", 6, 2, St("house_0", 3, Pair(wood, 5), null, 4, "house_fixed"));
            house.Stages[0].interaction.EndInteraction.AddListener(() => profit.AddBonusIncomeResource(2));
            house.Stages[0].interaction.EndInteraction.AddListener(timer.PlayTimer);
            var berries = Obj<CResource>("berries", 10, 2, St("berries_0", 1, null, Pair(food, 2)), St("berries_1", 1, null, Pair(food, 2)), St("berries_2", 1, null, Pair(food, 2)));
            berries.GetComponentInChildren<HitImage>().gameObject.AddComponent<CImageHolder>().sprites = new List<Sprite>() { B.Sprite("berries_few"), B.Sprite("berries_many") };
            var bushStage = St("bush_grow", 5, null, null, 1, "bush_full", E_PEOPLE_TYPE.E_TIME);
            Obj<CRepeatedResource>("bush", 14, 2, bushStage, St("bush_pick", 1, null, Pair(food, 3), 1, "bush_empty"));
            var well = Obj<CRestorable>("well", 18, 2, St("well_0", 2, null, Pair(food, 1)));
            B.Trigger(well.gameObject, EventTriggerType.PointerClick, well.HandleInteraction);
            well.maxRepeatTimes = 2;
            well.cooldownTime = 3;
            GameObject bar = B.Go("timebar", well.transform);
            bar.AddComponent<SpriteMask>();
            bar.AddComponent<CMaskTimeBar>();
            well.Stages[0].interaction.StartInteraction.AddListener(t => shield.EnableShield(true));
            well.Stages[0].interaction.EndInteraction.AddListener(() => shield.EnableShield(false));
            var portal = Obj<InteractableClicker>("portal", 22, 2, St("portal_0", 3, null, null, 0, "portal_open"), St("portal_1", 2, null, null, 0));
            B.Go("ClickFX", portal.transform).AddComponent<ParticleSystem>();
            portal.Stages[0].interaction.EndInteraction.AddListener(teleport.TeleportAwayNow);
            portal.Stages[1].interaction.EndInteraction.AddListener(teleport.TeleportInGame);

            // The buildings below the road, and the forest.
            Forest<InteractableForest>("forest", 2, -3, "tree", St("tree_0", 1, null, Pair(wood, 2), 1, "stump"), (0, -3), (0, -2), (1, -1), (-1, -1));
            var tower = Obj<UpgradingBuilding>("tower", 6, -2, St("tower_0", 2, Pair(wood, 3)), St("tower_1", 2, Pair(wood, 4)), St("tower_2", 0));
            Images(tower.transform.Find("main_image"), false, "tower_0", "tower_1", "tower_2");
            Images(tower.transform, true, "icon");
            tower.Stages[0].interaction.EndInteraction.AddListener(() => profit.AddBonusIncomePercent(50));
            var mill = Obj<RefiningBuilding>("mill", 10, -2, St("mill_0", 1, Pair(wood, 2)), St("mill_1", 1, Pair(wood, 2)), St("mill_2", 0));
            Images(mill.transform.Find("main_image"), false, "mill_0", "mill_1", "mill_2");
            B.Set(mill, "ObjectType", E_UPGRADE_TYPE.E_REFINERY);
            B.Set(mill, "refiningResourses", new List<Sprite>() { wood, wood, wood, wood });
            B.Set(mill, "resourceBonus", 2);
            var workshop = Obj<Workshop>("workshop", 14, -2, St("ws_0", 1, Pair(gold, 8)), St("ws_1", 0), St("ws_2", 0), St("ws_3", 0));
            Images(workshop.transform.Find("main_image"), false, "ws_0", "ws_1", "ws_2", "ws_3");
            B.Set(workshop, "ObjectType", E_UPGRADE_TYPE.E_WORKSHOP);
            B.Set(workshop, "refiningResourses", new List<Sprite>() { wood, wood, food, gold });
            B.Set(workshop, "refiningResoursesIcon", new[] { null, B.Sprite("plank"), B.Sprite("bread"), B.Sprite("coin") });
            B.Set(workshop, "resourceBonus", 1);
            var farm = Obj<ResourcesBuilding>("farm", 18, -2, St("farm_0", 1, Pair(wood, 2)), St("farm_1", 1, Pair(wood, 3)), St("farm_2", 1, Pair(wood, 3)), St("farm_3", 0));
            Images(farm.transform.Find("main_image"), false, "farm_0", "farm_1", "farm_2", "farm_3");
            Images(farm.transform, true, "icon");
            B.Set(farm, "ObjectType", E_UPGRADE_TYPE.E_RESOURCES);
            B.Set(farm, "addedResource", new ResourceList(Pair(food, 2)));
            B.Set(farm, "resourseCountInc", 1);
            B.Set(farm, "resouseGenerationTime", 3f);
            B.Set(farm, "ipgradeImage", B.Sprite("farm_working"));
            var convStages = new Stage[8];
            for (int i = 0; i < 8; i++)
                convStages[i] = St("conv_" + i, 1, Pair(wood, 1));
            var converter = Obj<ConvertibleBuildings>("converter", 22, -2, convStages);
            Images(converter.transform.Find("main_image"), false, "conv_0", "conv_1", "conv_2", "conv_3", "conv_4", "conv_5", "conv_6", "conv_7");
            // The pictures its choices offer are found on active objects: their renderers are off instead.
            foreach (int i in new[] { 2, 4, 6 })
            {
                Transform picture = converter.transform.Find("main_image/conv_" + i);
                picture.gameObject.SetActive(true);
                picture.GetComponent<SpriteRenderer>().enabled = false;
            }
            B.Set(converter, "startStage", 1);
            Unit<CWorker>("worker_3", converter.transform, 0, -1).isInactive = true;
            converter.transform.Find("worker_3").gameObject.SetActive(false);
            LevelGoals.Build(controller, config);
        }

        static KeyValuePair<Sprite, int> Pair(Sprite resource, int count) => new KeyValuePair<Sprite, int>(resource, count);

        static Stage St(string name, float time, KeyValuePair<Sprite, int>? price = null, KeyValuePair<Sprite, int>? incom = null,
            int crew = 1, string sprite = null, E_PEOPLE_TYPE type = E_PEOPLE_TYPE.E_WORKER)
        {
            var stage = new Stage() { StageName = name, WorkTime = time, RequiredWorkers = new List<RequiredWorker>(), Price = new StagePrice(),
                Incom = new StageIncom(), interaction = new Interaction(), StageSprite = sprite == null ? null : B.Sprite(sprite) };
            for (int i = 0; i < crew; i++)
                stage.RequiredWorkers.Add(new RequiredWorker() { workerType = type, Animation = "work" });
            if (price.HasValue)
                stage.Price.Resources.Add(price.Value.Key, price.Value.Value);
            if (incom.HasValue)
                stage.Incom.Resources.Add(incom.Value.Key, incom.Value.Value);
            return stage;
        }

        // An object with a collider and its main image, its name shown from the texts.
        static T Obj<T>(string name, float x, float y, params Stage[] stages) where T : CInteractableObject
        {
            GameObject go = B.Go(name, null, x, y);
            go.AddComponent<BoxCollider2D>();
            GameObject image = B.Go("main_image", go.transform);
            image.AddComponent<HitImage>();
            image.AddComponent<SpriteRenderer>().sprite = B.Sprite(name);
            T obj = go.AddComponent<T>();
            obj.Name = name;
            obj.NameTitle = "obj_" + name;
            B.Set(obj, "stages", new List<Stage>(stages));
            return obj;
        }

        // Children with sprites; the stage images start inactive.
        static void Images(Transform parent, bool active, params string[] names)
        {
            foreach (string n in names)
            {
                GameObject child = B.Go(n, parent);
                child.AddComponent<SpriteRenderer>().sprite = B.Sprite(n);
                child.SetActive(active);
            }
        }

        static GameObject Prefab(string name)
        {
            GameObject go = B.Go(name);
            go.AddComponent<SpriteRenderer>().sprite = B.Sprite(name);
            go.MakePrefab();
            return go;
        }

        static T Forest<T>(string name, float x, float y, string piece, Stage pieceStage, params (float, float)[] places) where T : InteractableForest
        {
            var prefab = Obj<CObstacle>(piece, 0, 0, pieceStage);
            prefab.gameObject.MakePrefab();
            T forest = Obj<T>(name, x, y, St(name + "_0", 0));
            B.Set(forest, "TreePrefab", prefab);
            B.Set(forest, "TreePositions", new List<Vector3>(System.Array.ConvertAll(places, p => new Vector3(p.Item1, p.Item2))));
            return forest;
        }

        static T Unit<T>(string name, Transform parent, float x, float y) where T : CWorker
        {
            GameObject go = B.Go(name, parent, x, y);
            B.Go("image", go.transform).AddComponent<SpriteRenderer>().sprite = B.Sprite(name);
            return go.AddComponent<T>();
        }
    }
}
