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
    /// The level's goals: objectives, the tutorial, a gate that two chests' keys unlock, a puzzle piece, the level's end.
    /// </summary>
    public static class LevelGoals
    {
        public static void Build(CLevelController level, CLevelConfig config)
        {
            Sprite key = B.Sprite("key");
            CObstacle chest = Obstacle("chest_1", "chest", -2, 2, key), chest2 = Obstacle("chest_2", "chest", -2, -2, key);
            CObstacle gate = Obstacle("gate", "gate", -4, 0, B.Sprite("gold"));
            gate.Stages[0].Price.SpecialRequirementsSprite = B.Sprite("lock");
            InteractableBlocker blocker = gate.gameObject.AddComponent<InteractableBlocker>();
            B.Set(blocker, "Blockers", new List<CInteractableObject> { chest, chest2 });
            foreach (string part in new[] { "Arrow", "fx-build-up", "icon", "GoldFX" })
                Part(part, gate.transform).SetActive(false);
            B.Text("count_text", Part("count", gate.transform).transform);
            Part("puzzle_part", null, 4, 4).AddComponent<PuzzlePart>().gameObject.AddComponent<BoxCollider2D>();

            config.objectives = new List<CObective> {
                new CObective { inventory_name = key, need_count = -1, dict_text = "goal_keys" },
                new CObective { object_name = "chest", need_count = 2, dict_text = "goal_chests" },
                new CObective { object_name = "gate", need_count = 1, dict_text = "goal_gate" } };

            Transform ui = B.Ui("goals_ui", null).transform;
            Transform list = B.Ui("objectives", ui).transform;
            B.Text("level_number_text", list);
            var texts = new List<Text>();
            for (int i = 1; i <= 3; i++)
            {
                texts.Add(B.Text("goal_" + i, list));
                B.Image(B.Ui("tick_" + i, texts[i - 1].transform), "tick").gameObject.SetActive(false);
            }
            CObjectivesController objectives = list.gameObject.AddComponent<CObjectivesController>();
            objectives.objectives_text = texts;
            objectives.isDecreaseCount = true;
            objectives.TaskReady = AudioClip.Create("task_ready", 1, 1, 44100, false);

            Panel complete = B.Ui("level_complete_panel", ui).AddComponent<Panel>();
            B.Text("level_complete_text", complete.transform, "Level complete!");
            B.Button("to_map_button", complete.transform, () => CSceneManager.Instance.moveToScene("MapScene", false));
            complete.gameObject.SetActive(false);
            B.Set(level, "levelCompletePanel", complete);
            B.Go("scene_manager").AddComponent<CSceneManager>();

            // The level's dialog tells the task; help opens it again.
            CDialog dialog = level.GetComponent<CDialog>();
            dialog.textKey = "level_task";
            B.Button("dialog_close", dialog.DialogPanel.transform, dialog.DialogPanel.Close);
            Button help = B.Button("help_button", ui, () => ui.GetComponent<InGameDialog>().StartInGameDialog(dialog));
            ui.gameObject.AddComponent<InGameDialog>();
            B.Button("pause_button", ui, () => Time.timeScale = 1 - Time.timeScale);

            // The tutorial: three hints in a chain, their arrows cloned from one prefab.
            CTutorialControl control = B.Ui("tutorial", ui).AddComponent<CTutorialControl>();
            control.gameObject.AddComponent<Canvas>();
            Panel skip = B.Ui("skip_menu", ui).AddComponent<Panel>();
            B.Text("skip_text", skip.transform, "Turn the tutorial off?");
            B.Button("off_button", skip.transform, () => { control.OffTutorial(); skip.Close(); });
            B.Button("back_button", skip.transform, skip.Close);
            skip.gameObject.SetActive(false);
            GameObject arrow = B.Ui("arrow", null);
            B.Image(B.Ui("arrow_image", arrow.transform), "arrow");
            CTutorialArrow arrowPrefab = arrow.AddComponent<CTutorialArrow>();
            arrow.MakePrefab();
            CTutorialHint Hint(string name, string text, CTutorialHint next, TutorialArrowConfig config)
            {
                CTutorialHint hint = B.Ui(name, control.transform).AddComponent<CTutorialHint>();
                GameObject panel = B.Ui(name + "_panel", hint.transform);
                B.Image(panel, "hint");
                B.Text(name + "_text", panel.transform, text);
                B.Button("hide_button", panel.transform, hint.hideHint);
                B.Button("skip_button", panel.transform, () => { hint.SkipTutorial(); skip.Open(); });
                hint.nextHint = next;
                hint.TutorialArrowConfigs = new[] { config };
                hint.TutorialArrowPrefrab = arrowPrefab;
                return hint;
            }
            CTutorialHint hint3 = Hint("hint_3", "Press pause twice.", null, new TutorialArrowConfig { tipObjectName = "pause_button", stopCount = 2 });
            hint3.SkipOnEasi = true;
            hint3.needToStart = new ResourceList(new KeyValuePair<Sprite, int>(key, 2));
            CTutorialHint hint2 = Hint("hint_2", "Read the level's task here.", hint3, new TutorialArrowConfig { tipButton = help });
            hint2.timeToEnd = 3;
            Hint("hint_1", "Open a chest: it holds a key.", hint2, new TutorialArrowConfig { universalObject = chest })
                .needToEnd = new ResourceList(new KeyValuePair<Sprite, int>(key, 1));
        }

        static GameObject Part(string name, Transform parent, float x = 0, float y = 0)
        {
            GameObject go = B.Go(name, parent, x, y);
            go.AddComponent<SpriteRenderer>().sprite = B.Sprite(name);
            return go;
        }

        // An obstacle one worker clears in 2 s, leaving its income.
        static CObstacle Obstacle(string name, string kind, float x, float y, Sprite income)
        {
            GameObject go = B.Go(name, null, x, y);
            go.AddComponent<BoxCollider2D>();
            Part("main_image", go.transform).AddComponent<HitImage>().GetComponent<SpriteRenderer>().sprite = B.Sprite(kind);
            CObstacle obj = go.AddComponent<CObstacle>();
            obj.Name = kind;
            B.Set(obj, "nameTitle", kind);
            B.Set(obj, "stages", new List<Stage> { new Stage {
                StageName = "closed", Price = new StagePrice(), Incom = new StageIncom { Resources = new ResourceList(new KeyValuePair<Sprite, int>(income, 1)) },
                RequiredWorkers = new List<RequiredWorker> { new RequiredWorker { workerType = E_PEOPLE_TYPE.E_WORKER, Animation = "work" } },
                WorkTime = 2, StageSprite = B.Sprite(kind + "_open") } });
            B.Trigger(go, EventTriggerType.PointerClick, obj.HandleInteraction);
            return obj;
        }
    }
}
