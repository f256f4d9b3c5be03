// Stand-in for the game engine's UI components (UnityEngine.UI): text, images and buttons hold their state; the
// host taps a button while its object is active and it is interactable.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
