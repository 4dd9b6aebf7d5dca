/*
 * Builds the level map scene in code: a scene manager, a canvas that carries the first visit's
 * dialog and the hover bubble, a scrolled map with three groups of level buttons and the railway,
 * the completion texts and buttons, and the award medals. Each button and pointer trigger calls a
 * method of the one CMapScene added to the MapScene root, so every click or hover on the map
 * reaches that component. Levels builds each button group, and Sprites turns names into sprites
 * through B.Sprite.
 */
using System.Linq;
using game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using B = Example.Build;

namespace Example
{
    /// <summary>
    /// The level map: level buttons on a scrolled map, the railway, the awards, the first visit's dialog.
    /// </summary>
    public static class MapScene
    {
        public static void Build()
        {
            // When the map is loaded again, CSceneManager's Awake destroys this new copy and keeps
            // the first one.
            B.Go("scene_manager").AddComponent<CSceneManager>();
            // The first Canvas, which holds the map's dialog.
            Transform canvas = B.Ui("Canvas", null).transform;
            canvas.gameObject.AddComponent<Canvas>();
            GameObject dialogGo = B.Ui("map_dialog", canvas);
            var dialog = dialogGo.AddComponent<CDialog>();
            dialog.textKey = "map_dialog";
            dialog.DialogPanel = MainMenuScene.Panel("dialog_panel", dialogGo.transform);
            B.Text("dialog_text", dialog.DialogPanel.transform);
            B.Button("dialog_ok", dialog.DialogPanel.transform, dialog.DialogPanel.Close);

            GameObject root = B.Go("MapScene");
            root.AddComponent<InGameDialog>();
            var map = root.AddComponent<CMapScene>();
            // These counts match the groups built below: five standard levels and two extra
            // levels.
            map.debug_levels_count = 5;
            map.extra_levels_count = 2;
            // Both arrays list the same five states (open, closed, one, two and three stars) in
            // the same order.
            map.starSprites = Sprites("level_open", "level_closed", "level_1_star", "level_2_stars", "level_3_stars");
            map.extraSprites = Sprites("extra_open", "extra_closed", "extra_1_star", "extra_2_stars", "extra_3_stars");
            map.bubble = B.Ui("bubble", canvas);
            B.Image(map.bubble, "bubble");
            B.Text("bubble_text", map.bubble.transform);
            // The bubble stays hidden until a pointer enters a level or cartoon button.
            map.bubble.SetActive(false);

            GameObject scroll = B.Ui("scroll", canvas);
            scroll.AddComponent<ScrollRect>();
            Transform move = B.Ui("Move", B.Ui("viewport", scroll.transform).transform).transform;
            // The groups take level ids 1 to 5, 101 to 102, and 1001.
            Levels(map, move, "StandartLevels", 1, 5);
            Levels(map, move, "ExtraLevels", 101, 2);
            Transform collections = Levels(map, move, "ColectionsLevels", 1001, 1);
            for (int i = 1; i <= 3; i++)
            {
                // The variable is set to null first so the lambdas can capture it and see the
                // button once it is created. Each loop pass declares a new variable, so each
                // lambda keeps its own button.
                Button cartoon = null;
                cartoon = B.Button("cartoon_" + i, collections, () => map.MoveToCartoon(cartoon));
                B.Trigger(cartoon.gameObject, EventTriggerType.PointerEnter, () => map.ShowNamedBubble(cartoon));
                B.Trigger(cartoon.gameObject, EventTriggerType.PointerExit, map.HideBubble);
            }
            // The collections group is hidden only after all of its buttons have been added.
            collections.gameObject.SetActive(false);
            Transform rails = B.Ui("railroad", move).transform;
            rails.gameObject.AddComponent<Railroad>();
            for (int i = 1; i <= 4; i++)
                B.Image(B.Ui("rail_" + i, rails), "rail");

            B.Text("done_all_levels", canvas);
            B.Text("done_colections_levels", canvas);
            B.Image(B.Ui("collection_mark", canvas), "collection_mark").enabled = false;
            B.Ui("collection_bubble", canvas);
            GameObject gold = B.Ui("gold_star_buble", canvas);
            B.Image(gold, "gold_star_buble");
            B.Button("gold_star_close", gold.transform, map.HideGoldStarBubble);
            B.Button("play_last_level", canvas, map.PlayLastLevel);
            B.Button("back_to_menu", canvas, map.MoveBackToMenu);

            var awards = B.Ui("awards", canvas).AddComponent<CInGameAwards>();
            awards.message = B.Ui("award_message", awards.transform);
            B.Text("award_message_text", awards.message.transform);
            B.Button("award_message_ok", awards.message.transform, () => awards.message.SetActive(false));
            // The message stays hidden until CInGameAwards.addProgress activates it.
            awards.message.SetActive(false);
            // "|" in a medal's name stands for "_" in its award's name; ach_stars_1 has fewer sprites than thresholds.
            foreach (var (name, count) in new[] { ("ach|stars|0", 3), ("ach_stars_1", 2), ("ach_tir", 2) })
            {
                GameObject medal = B.Ui(name, awards.transform);
                B.Image(medal, "medal");
                var award = medal.AddComponent<Award>();
                // A count of 3 gives sprites medal_1, medal_2 and medal_3, in that order.
                award.Sprites = Enumerable.Range(1, count).Select(k => B.Sprite("medal_" + k)).ToList();
                foreach (string text in new[] { "name", "text", "result" })
                    B.Text(text, medal.transform);
                B.Trigger(medal, EventTriggerType.PointerEnter, award.MouseOver);
                B.Trigger(medal, EventTriggerType.PointerExit, award.MouseExit);
            }
        }

        /// <summary>
        /// The sprites keep the order of the names.
        /// </summary>
        static Sprite[] Sprites(params string[] names) => names.Select(B.Sprite).ToArray();

        /// <summary>A group of level buttons, each with three stars, and its pointer.</summary>
        static Transform Levels(CMapScene map, Transform move, string name, int first, int count)
        {
            // The holder is parented to Move so that it scrolls with the map.
            Transform holder = B.Ui(name, move).transform;
            B.Image(B.Ui("pointer", holder), "pointer");
            // The loop creates ids from first to first + count - 1. For example, first 101 and
            // count 2 give levels 101 and 102.
            for (int i = first; i < first + count; i++)
            {
                Button button = null;
                button = B.Button("level_" + i, holder, () => map.MoveToGame(button));
                // x is 100 times the id modulo 100, and y is 100 times the id divided by 100.
                // Level 1 goes to (100, 0), level 102 to (200, 100), and level 1001 to (100,
                // 1000).
                button.transform.localPosition = new Vector3(100 * (i % 100), 100 * (i / 100));
                for (int j = 1; j <= 3; j++)
                    B.Image(B.Ui("star_" + j, button.transform), "star");
                B.Trigger(button.gameObject, EventTriggerType.PointerEnter, () => map.ShowBubble(button));
                B.Trigger(button.gameObject, EventTriggerType.PointerExit, map.HideBubble);
            }
            // The holder is returned so the caller can add more buttons to it.
            return holder;
        }
    }
}
