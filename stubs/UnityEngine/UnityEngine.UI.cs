// Stands in for the Unity engine's UI (UnityEngine.UI): the state the app's scripts read and set.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Object
    {
        public string text = "";
    }

    public class InputField : Object
    {
        public string text = "";
    }

    public class Toggle : Object
    {
        public bool isOn;
    }

    public class Dropdown : Object
    {
        public List<string> options = new List<string>();
        public int value;

        public void ClearOptions() => options.Clear();

        public void AddOptions(List<string> options) => this.options.AddRange(options);
    }

    public class Button : Object
    {
        public bool interactable = true;
    }

    public class Image : Object
    {
        public Color color = Color.white;
        public Sprite sprite;
    }
}
