using System;
using System.Linq;
using System.Text;
using game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Does what Unity does around the game's scripts: loads the scenes and passes the player's mouse to them.
    /// </summary>
    public static class Host
    {
        public static void Start()
        {
            SceneManager.Register("MainMenuScene", MainMenuScene.Build);
            SceneManager.Register("MapScene", MapScene.Build);
            foreach (int i in Enumerable.Range(1, 200).Concat(Enumerable.Range(1001, 15)))
                SceneManager.Register("level_" + i, LevelScene.Build);
            SceneManager.LoadScene("MainMenuScene");
            Step();
        }

        /// <summary>Runs one typed command; false when it is not one.</summary>
        public static bool Run(string line)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string arg = words.Length > 1 ? words[1].Trim() : null;
            switch (words.FirstOrDefault())
            {
                case null: return true;
                case "scene": Scene(arg); return true;
                case "click": Click(arg); return true;
                case "rclick": RClick(arg); return true;
                case "hover": Hover(arg); return true;
                case "leave": Leave(arg); return true;
                case "wait": Wait(float.Parse(arg ?? "1", System.Globalization.CultureInfo.InvariantCulture)); return true;
                case "show": Console.Write(Show(arg)); return true;
            }
            Console.WriteLine("commands: scene NAME, click NAME, rclick NAME, hover NAME, leave NAME, wait SECONDS, show [NAME]");
            return false;
        }

        /// <summary>Moves as the game's buttons do, so that a level_N scene plays level N.</summary>
        public static void Scene(string name)
        {
            CSceneManager.Instance.moveToScene(name, false);
            Step();
        }

        /// <summary>One frame, and one more when it swapped the scene, so that the new scene has started.</summary>
        static void Step()
        {
            if (PlayerLoop.Frame(PlayerLoop.step))
                PlayerLoop.Frame(PlayerLoop.step);
        }

        /// <summary>As Unity's event system does, an exception in a pointer callback is logged and the game goes on.</summary>
        static void Safe(UnityEngine.Events.UnityEvent e)
        {
            try
            {
                e.Invoke();
            }
            catch (Exception x)
            {
                Debug.LogException(x);
            }
        }

        /// <summary>A left click: OnMouseDown, OnMouseUp, the click entries of its EventTrigger, a Button's onClick.</summary>
        public static void Click(string name)
        {
            GameObject go = Target(name);
            if (!go)
                return;
            go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
            Raise(go, EventTriggerType.PointerClick);
            Button button = go.GetComponent<Button>();
            if (button && button.interactable && button.enabled)
                Safe(button.onClick);
            Step();
        }

        /// <summary>A right click: the right button released this frame, and OnMouseOver.</summary>
        public static void RClick(string name)
        {
            GameObject go = Target(name);
            if (!go)
                return;
            Input.SetButtonUp(1);
            go.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
            Step();
        }

        public static void Hover(string name) => Pointer(name, "OnMouseEnter", EventTriggerType.PointerEnter);
        public static void Leave(string name) => Pointer(name, "OnMouseExit", EventTriggerType.PointerExit);
        public static void Wait(float seconds) => PlayerLoop.Run(seconds);

        static void Pointer(string name, string message, EventTriggerType type)
        {
            GameObject go = Target(name);
            if (!go)
                return;
            go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
            Raise(go, type);
            Step();
        }

        static GameObject Target(string name)
        {
            GameObject go = GameObject.Find(name ?? "");
            if (!go)
                Console.WriteLine("no active object named " + name);
            else
                Input.mousePosition = go.transform.position;
            return go;
        }

        static void Raise(GameObject go, EventTriggerType type)
        {
            EventTrigger trigger = go.GetComponent<EventTrigger>();
            if (trigger)
                foreach (EventTrigger.Entry e in trigger.triggers.Where(e => e.eventID == type).ToList())
                    Safe(e.callback);
        }

        /// <summary>What the screen shows: each active object with a text, a visible sprite or a button.</summary>
        public static string Show(string name = null)
        {
            var text = new StringBuilder();
            var roots = name == null ? UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).ToArray() : new[] { GameObject.Find(name)?.transform };
            foreach (Transform t in roots.Where(r => r).SelectMany(r => r.GetComponentsInChildren<Transform>()))
            {
                string line = "";
                Text label = t.GetComponent<Text>();
                if (label && label.enabled)
                    line += " \"" + label.text + "\"";
                SpriteRenderer renderer = t.GetComponent<SpriteRenderer>();
                Image image = t.GetComponent<Image>();
                Sprite sprite = renderer && renderer.enabled && renderer.color.a > 0 ? renderer.sprite : image && image.enabled ? image.sprite : null;
                if (sprite)
                    line += " [" + sprite.name + "]";
                Button button = t.GetComponent<Button>();
                if (button)
                    line += button.interactable ? " (button)" : " (button, off)";
                if (line != "")
                    text.AppendLine(t.name + ":" + line);
            }
            return text.ToString();
        }
    }
}
