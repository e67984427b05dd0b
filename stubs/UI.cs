// Stand-in of the Unity engine's scripting API, not the engine: the UI components whose values the
// game reads and sets, the namespaces that mainScript.cs imports, and the Boo runtime's unboxing.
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

namespace UnityEngine.SceneManagement
{
    /// <summary>Imported by mainScript.cs and not used: it holds nothing.</summary>
    public static class SceneManager
    {
    }
}

namespace UnityScript.Lang
{
    /// <summary>Imported by mainScript.cs and not used: it holds nothing.</summary>
    public static class Extensions
    {
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static int UnboxInt32(object o) => (int)o;
    }
}
