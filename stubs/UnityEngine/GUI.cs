// Stand-in for Unity's immediate-mode GUI and GUILayout (the Unity engine is not on these machines):
// nothing is drawn, and as nobody clicks an immediate-mode button, Button returns false.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static bool Button(string text) { return false; }
    }
}
