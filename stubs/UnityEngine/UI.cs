// Stands in for Unity's UI (UnityEngine.UI, not Unity's): what a script sets, it reads back;
// nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
        public bool raycastTarget = true;
        public RectTransform rectTransform = new RectTransform();
    }

    public class Button : Behaviour
    {
        public bool interactable = true;

        public Image image => GetComponent<Image>();
    }
}

namespace UnityEngine
{
    // Unity's is the object's transform; here it holds only the size that the scripts set.
    public class RectTransform
    {
        public Vector2 sizeDelta;
    }
}
