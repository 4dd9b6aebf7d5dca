/*
 * A UI medal that loads its level thresholds from CAwardLevelsHolder, keyed by the object's name
 * with '|' replaced by '_', and trims them to the number of sprites. It stays shaded until a
 * reported value meets a threshold. setRichedValue records the value, turns the image white once
 * any threshold is met, and returns the next threshold to aim for. parentStart must run before the
 * other methods, because it sets the Image and the level list they read. The hover handlers change
 * the shade only while the medal is not yet white.
 */
using UnityEngine;
using UnityEngine.UI;

namespace game
{
    public class Award : MonoBehaviour
    {
        public int lastValue;
        public System.Collections.Generic.List<Sprite> Sprites;
        System.Collections.Generic.List<int> Levels;
        public string[] TipText; //можно добавить больше текста
        Image self;
        Color startAlphaColor = new Color(0, 0, 0, 40 / 255.0f);
        Color shadowColor = new Color(0.6f, 0.6f, 0.6f);

        public void parentStart()
        {
            self = gameObject.GetComponent<Image>();
            self.color = shadowColor;

            TipText = new string[3];

            Levels = new System.Collections.Generic.List<int>();
            Levels.AddRange(CAwardLevelsHolder.Instance.getLevelsByShortName(name.Replace('|', '_')));

            // Drops trailing levels so there are at most as many levels as sprites; for example, 5
            // levels and 3 sprites removes indices 4 and 3.
            for (int i = Levels.Count; i > Sprites.Count; i--)
            {
                Levels.RemoveAt(i - 1);
            }
        }

        public bool isGoldMedal()
        {
            // Gold means the value reaches the last level in the list.
            return Levels[Levels.Count - 1] <= lastValue;
        }

        public int setRichedValue(int value)
        {
            lastValue = value;
            // Scans from the last level down, so the first match is the highest level reached;
            // with levels 10, 50, 100 and value 60, j = 1 matches and 100 is returned, while a
            // value of 100 or more returns 0.
            for (int j = Levels.Count - 1; j >= 0; j--)
                {
                    if (value >= Levels[j])
                    {
                        self.color = Color.white;
                    if (j == Levels.Count - 1)
                        { return 0; }
                        return Levels[j + 1];
                    }
                }
            // When no level is reached, the first level is the next goal and the colour is left
            // unchanged.
            return Levels[0];
        }

        internal void setFullTipText(string tipName, string tipText, string tipResult)
        {
            TipText[0] = tipName;
            TipText[1] = tipText;
            TipText[2] = tipResult;

            FindTextAndFill("name", tipName);
            FindTextAndFill("text", tipText);
            FindTextAndFill("result", tipResult);
        }

        private void FindTextAndFill(string textName, string text)
        {
            Transform child = transform.Find(textName);
            // A missing child or a child without a Text component is skipped silently.
            if (!child) return;
            Text childText = child.GetComponent<Text>();
            if (!childText) return;
            childText.text = text;
        }

        public void MouseOver()
        {
            // White marks an earned medal, so the hover shading leaves it alone.
            if (self.color == Color.white) return;
            self.color = startAlphaColor;
        }

        public void MouseExit()
        {
            if (self.color == Color.white) return;
            self.color = shadowColor;
        }
    }
}
