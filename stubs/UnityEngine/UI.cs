// Stand-in for the Unity engine's UI module: a Text logs what it shows, a grid keeps its layout values.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        string _text;

        public string text
        {
            get { return _text; }
            set
            {
                _text = value;
                Debug.Log("Text " + gameObject.name + ": " + value);
            }
        }
    }

    public class GridLayoutGroup : Component
    {
        public int constraintCount;
        public Vector2 cellSize;
    }
}
