// Stand-in for Unity's immediate-mode GUI (UnityEngine.GUI, GUILayout): a button is pressed when the
// host's click (Host.ClickPosition, GUI coordinates) lies inside it; labels are logged.
namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            Vector2? click = Host.ClickPosition;
            return click.HasValue && click.Value.x >= position.xMin && click.Value.x < position.xMax
                && click.Value.y >= position.yMin && click.Value.y < position.yMax;
        }
    }

    public sealed class GUILayoutOption { }

    public static class GUILayout
    {
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void Label(string text, params GUILayoutOption[] options) => Debug.Log("GUILayout.Label: " + text);
    }
}
