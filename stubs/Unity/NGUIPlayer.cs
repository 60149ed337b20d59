// Stand-in for NGUI's input: the player's UI verbs (click, type, drag, show) on objects found by
// their "Root/Child/..." path among the live objects.
using System.Text;

namespace UnityEngine
{
    public static partial class EnginePlayer
    {
        // Fires the object's click handlers; a toggle flips first (one of a group turns on). A button
        // in its disabled state or a disabled collider takes no click (a switched-off UIButton
        // component only stops its own colouring).
        public static string Click(string path)
        {
            string missing = Missing(path, out GameObject go);
            if (missing != null) return missing;
            foreach (var button in go.GetComponents<UIButton>())
                if (button.state == UIButtonColor.State.Disabled) return "disabled: " + path;
            foreach (var collider in go.GetComponents<Collider>())
                if (!collider.enabled) return "disabled: " + path;
            var toggles = go.GetComponents<UIToggle>();
            foreach (var toggle in toggles) toggle.Set(toggle.group != 0 || !toggle.value);
            var listeners = go.GetComponents<UIEventListener>();
            if (listeners.Length == 0 || listeners[0].onClick == null)
                return toggles.Length > 0 ? "clicked " + path : "no click handler: " + path;
            listeners[0].onClick(go);
            return "clicked " + path;
        }

        public static string Type(string path, string text)
        {
            string missing = Missing(path, out GameObject go);
            if (missing != null) return missing;
            var popups = go.GetComponents<UIPopupList>();
            if (popups.Length > 0) popups[0].value = text;
            else go.GetComponent<UIInput>().value = text;
            return "typed " + path + " = " + text;
        }

        public static string Drag(string path)
        {
            string missing = Missing(path, out GameObject go);
            if (missing != null) return missing;
            var views = go.GetComponents<UIScrollView>();
            if (views.Length == 0 || views[0].onDragFinished == null) return "no drag handler: " + path;
            views[0].onDragFinished();
            return "dragged " + path;
        }

        // The active objects under path (all root objects for null), one a line, indented by
        // depth, with the values their widgets hold.
        public static string Show(string path)
        {
            var sb = new StringBuilder();
            if (path == null)
            {
                foreach (var root in roots.ToArray())
                    if (root.activeInHierarchy) ShowTree(root.transform, 0, sb);
                return sb.ToString().TrimEnd('\n');
            }
            string missing = Missing(path, out GameObject go);
            if (missing != null) return missing;
            ShowTree(go.transform, 0, sb);
            return sb.ToString().TrimEnd('\n');
        }

        static string Missing(string path, out GameObject go)
        {
            go = FindPath(path);
            if (go == null) return "not found: " + path;
            return go.activeInHierarchy ? null : "not shown: " + path;
        }

        static void ShowTree(Transform t, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(t.name);
            foreach (var c in t.GetComponents<MonoBehaviour>())
            {
                if (c is UILabel label) sb.Append(" text=\"").Append(label.text).Append('"');
                else if (c is UIInput input) sb.Append(" input=\"").Append(input.value).Append('"');
                else if (c is UIPopupList popup) sb.Append(" popup=\"").Append(popup.value).Append('"');
                else if (c is UIToggle toggle) sb.Append(" toggle=").Append(toggle.value ? "on" : "off");
                else if (c is UISlider slider) sb.Append(" slider=").Append(slider.value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
                else if (c is UISprite sprite && sprite.spriteName.Length > 0) sb.Append(" sprite=").Append(sprite.spriteName);
                else if (c is UIButton button && button.normalSprite.Length > 0) sb.Append(" button=").Append(button.normalSprite);
            }
            sb.Append('\n');
            foreach (Transform child in t)
                if (child.gameObject.activeInHierarchy) ShowTree(child, depth + 1, sb);
        }
    }
}
