using System;
using System.IO;
using game;
using UnityEngine;
using UnityEngine.UI;
using B = Example.Build;

namespace Example
{
    /// <summary>
    /// The main menu: the maps, the cartoons, quit, the collection-closed panel and the music panel.
    /// </summary>
    public static class MainMenuScene
    {
        public static void Build()
        {
            // The scene's music, the first AudioSource, which the music panel plays through too.
            var music = B.Go("scene_music").AddComponent<AudioSource>();
            music.clip = AudioClip.Create("menu_theme", 1, 1, 44100, false);
            music.Play();
            B.Go("scene_manager").AddComponent<CSceneManager>();
            Transform canvas = B.Ui("Canvas", null).transform;
            canvas.gameObject.AddComponent<Canvas>();
            var menu = B.Go("MainMenu").AddComponent<CMainMenuScene>();
            B.Button("standart_map", canvas, menu.MoveToMapSceneStandart);
            B.Button("collection_map", canvas, menu.MoveToMapSceneCollection);
            B.Button("cartoons", canvas, menu.MoveToAllCartoonScene);
            B.Button("quit", canvas, menu.QuitGame);

            Panel closed = Panel("collection_close_panel", canvas);
            B.Text("collection_closed_text", closed.transform, "The collection opens once level 61 has a medal");
            B.Button("collection_close_ok", closed.transform, closed.Close);
            B.Set(menu, "collection_close_panel", closed);

            Panel panel = Panel("music_panel", canvas);
            B.Button("music", canvas, panel.Open);
            var player = panel.gameObject.AddComponent<CMusicPanelController>();
            player.playSprite = B.Sprite("play");
            player.stopSprite = B.Sprite("stop");
            player.AudioClips = new[] { AudioClip.Create("track_0", 1, 1, 44100, false), AudioClip.Create("track_1", 1, 1, 44100, false) };
            for (int i = 0; i < 2; i++)
            {
                // The track number is the name's seventh character.
                Image image = B.Button("track_" + i, panel.transform).GetComponent<Image>();
                image.sprite = player.playSprite;
                image.GetComponent<Button>().onClick.AddListener(() => player.playBottonClick(image));
            }
            // Blank track files named after the copy buttons; ost_2 has none.
            player.resource_path = Path.Combine(AppContext.BaseDirectory, "music");
            Directory.CreateDirectory(player.resource_path);
            for (int i = 0; i < 3; i++)
            {
                if (i < 2)
                    File.WriteAllBytes(Path.Combine(player.resource_path, "ost_" + i + ".mp3"), new byte[0]);
                Button copy = null;
                copy = B.Button("ost_" + i, panel.transform, () => player.copyFile(copy));
            }
            player.SaveText = B.Text("save_text", panel.transform).gameObject;
            B.Button("open_folder", panel.transform, player.goToFolder);
            B.Button("music_close", panel.transform, panel.Close);
        }

        /// <summary>A closed panel.</summary>
        public static Panel Panel(string name, Transform parent)
        {
            GameObject go = B.Ui(name, parent);
            go.SetActive(false);
            return go.AddComponent<Panel>();
        }
    }
}
