/*
 * Keeps one shared HUD that forwards to the IHud given through Initialize, which must run before
 * any other member. Show and Hide are counted so overlapping callers share one display: only the
 * first Show reaches the IHud, and its Hide is sent once the count is back to zero.
 */
namespace Shared
{
    public class HUD
    {
        static HUD _instance;
        int counter;

        private IHud hud;

        public static HUD Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new HUD();
                }
                return _instance;
            }
        }

        HUD() { }

        public void Initialize(IHud hud)
        {
            this.hud = hud;
        }

        public void Show(string title = "")
        {
            counter++;
            if (counter == 1)
            {
                hud.Show(title);
            }
        }

        public void Hide()
        {
            // Example: Show, Show, Hide leaves 1 and returns here; the next Hide reaches 0 and
            // hides. An unmatched Hide is clamped from -1 to 0 and still calls hud.Hide.
            counter--;
            if (counter > 0)
            {
                return;
            }
            if (counter < 0)
            {
                counter = 0;
            }

            hud.Hide();
        }

        public void SetTitle(string title)
        {
            hud.SetTitle(title);
        }

        public int SecondsForTimeOut
        {
            set
            {
                hud.SecondsForTimeOut = value;
            }
            get
            {
                return hud.SecondsForTimeOut;
            }
        }
    }
}
