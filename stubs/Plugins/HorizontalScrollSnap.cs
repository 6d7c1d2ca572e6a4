// Stand-in for Unity UI Extensions' HorizontalScrollSnap, written from the game's calls (HudWorld): a paged scroll view showing its starting screen until the player goes to another page; no drag or snap animation.
namespace UnityEngine.UI.Extensions
{
    [RequireComponent(typeof(ScrollRect))]
    public class HorizontalScrollSnap : MonoBehaviour
    {
        public int _currentPage;
        public bool _lerp;
        public bool _pointerDown;
        public ScrollRect _scroll_rect;
        int startingScreen;

        public int StartingScreen
        {
            get => startingScreen;
            set => startingScreen = _currentPage = value;
        }

        void Awake()
        {
            if (_scroll_rect == null) _scroll_rect = GetComponent<ScrollRect>();
        }

        public void GoToScreen(int screenIndex)
        {
            _currentPage = screenIndex;
        }
    }
}
