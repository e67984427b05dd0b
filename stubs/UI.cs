// Stand-in of the Unity engine's scripting API, not the engine: the UI components whose values the
// game reads and sets, and the event system.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class InputField : Component
    {
        public string text = string.Empty;
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        /// <summary>No field ever has the focus here.</summary>
        public GameObject currentSelectedGameObject;
    }
}
