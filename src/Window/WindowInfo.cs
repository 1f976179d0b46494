using UnityEngine;

namespace Assets.Sources.Scripts.Window
{
    /// <summary>
    /// A window that WindowController shows over the main window. A window opened over another
    /// keeps it as PrevWindow, which opens again when this one is hidden.
    /// </summary>
    public class WindowInfo : MonoBehaviour
    {
        public WindowInfo PrevWindow;

        public void Init()
        {
            PrevWindow = null;
        }

        public void Show()
        {
            if (WindowController.Instance.WindowIsActive() && WindowController.CurrentWindowShow != this)
            {
                PrevWindow = WindowController.CurrentWindowShow;
                PrevWindow.gameObject.SetActive(false);
            }
            WindowController.CurrentWindowShow = this;
            gameObject.SetActive(true);
            WindowController.Instance.Show();
        }

        public void Hide(bool closeAll, bool keepPrevWindow)
        {
            gameObject.SetActive(false);
            WindowController.Instance.Close(closeAll);
            if (!keepPrevWindow)
            {
                PrevWindow = null;
            }
        }
    }
}
