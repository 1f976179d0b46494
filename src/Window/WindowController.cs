/*
 * Keeps a single static instance that hides every registered window on Awake and shows or closes
 * the main window together with the lock collider. Closing steps back to the current window's
 * PrevWindow when it has one, and otherwise hides everything. In Update, Escape hides the open
 * window; with no window open, a second Escape within two seconds quits.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Sources.Scripts.Controll;
using UnityEngine;

namespace Assets.Sources.Scripts.Window
{
    public class WindowController : MonoBehaviour
    {
        public static WindowController Instance;
        public static WindowInfo CurrentWindowShow;
        public GameObject MainWindow;
        public GameObject LockCollider;
        public List<WindowInfo> WindowsInfo = new List<WindowInfo>();
        private bool exitForBack;
        private IEnumerator _waiteDoubleBack;

        public virtual void Awake()
        {
            Instance = this;
            // Reset here because static fields outlive the scene that set them.
            CurrentWindowShow = null;
            foreach (var ws in WindowsInfo)
            {
                ws.Init();
                ws.Hide(false, false);
            }

            LockCollider.SetActive(false);
        }

        public void Show()
        {
            MainWindow.SetActive(true);
            LockCollider.SetActive(true);
        }

        public void CloseOnlyEditor()
        {
            if (CurrentWindowShow != null)
            {
                CurrentWindowShow.Hide(false, false);
            }
        }

        public void Close(bool closeAll = false)
        {
            if (closeAll)
            {
                MainWindow.SetActive(false);
                LockCollider.SetActive(false);
                return;
            }
            var result = OpenPrevWindow();
            if (!result)
            {
                MainWindow.SetActive(false);
                LockCollider.SetActive(false);
            }
        }

        /// <summary>
        /// Returns true only when a previous window was shown, which tells Close to keep the main
        /// window up.
        /// </summary>
        bool OpenPrevWindow()
        {
            if (CurrentWindowShow == null)
                return false;

            if (CurrentWindowShow.PrevWindow != null)
            {
                CurrentWindowShow.PrevWindow.Show();
                return true;
            }
            return false;
        }

        void AppQuit()
        {
            // The first Escape arms a two-second window through WaiteDoubleBack, and a second
            // press while it is armed quits.
            if (exitForBack)
            {
                Application.Quit();
            }
            else
            {
                if (_waiteDoubleBack != null) StopCoroutine(_waiteDoubleBack);
                _waiteDoubleBack = WaiteDoubleBack();
                StartCoroutine(_waiteDoubleBack);
            }
        }

        IEnumerator WaiteDoubleBack()
        {
            exitForBack = true;
            yield return new WaitForSeconds(2);
            exitForBack = false;
        }

        public bool WindowIsActive()
        {
            // activeSelf checks only the window's own flag, not whether a parent is inactive.
            if (CurrentWindowShow == null || !CurrentWindowShow.gameObject.activeSelf)
            {
                return false;
            }
            return true;
        }

        public virtual void Update()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (!WindowIsActive())
                {
                    AppQuit();
                }
                else
                {
                    // Only the current window is hidden; MainWindow and LockCollider stay active.
                    CloseOnlyEditor();
                }
            }
        }
    }
}
