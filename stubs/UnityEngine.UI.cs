// Stand-in for Unity's UI package (UnityEngine.UI): the Text and Slider members the scripts use.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize = 14;
    }

    /// <summary>Keeps its value within minValue..maxValue, 0..1 unless the scene sets them.</summary>
    public class Slider : MonoBehaviour
    {
        float current;
        public float minValue, maxValue = 1;

        public float value
        {
            get { return current; }
            set { current = Math.Max(minValue, Math.Min(maxValue, value)); }
        }
    }
}
