/*
 * Runs the game round by round. On startup it sizes the UI panel, clip region and fonts to the
 * detected screen profile, builds the boots, mines, elements and records once, then resets
 * per-round state through InitParam. Each frame, downward drag deltas from DragDrop move the
 * background, patterns, boots, records and tree together, and add to _progress, which becomes the
 * score reported to the leaderboard. A mine press sets ExplosionStarted, which freezes scrolling
 * until MinesController calls Lose. Lose plays a timed upward rewind, after which the final window
 * shows the score, the stored best is updated and InitParam starts a new round.
 */
#region

using System.Collections;
using System.Collections.Generic;
using Assets.Sources.Scripts.Elements;
using Assets.Sources.Scripts.Explosion;
using Assets.Sources.Scripts.Help;
using Assets.Sources.Scripts.Rewind;
using Assets.Sources.Scripts.Window;
using UnityEngine;

#endregion

namespace Assets.Sources.Scripts.Controll
{
    public class MainController : MonoBehaviour
    {
        public const bool ProVersion = true;
        /// <summary>
        /// Assigned in Awake; MinesController and MusicControll reach this object through it, so
        /// they depend on this Awake having run first.
        /// </summary>
        public static MainController Instance;
        public static readonly string AppVersion = "1.0.0";

        #region STATIC PARAM

        /// <summary>
        /// Duration in seconds of the lose rewind; Lose divides the rewind distance by it to get
        /// the per-second speed.
        /// </summary>
        private const float TimeFallLose = 1f;
        /// <summary>
        /// PlayerPrefs key holding the best score as a decimal string; GetRecord, ShowRecord and
        /// SetRecord all read or write it.
        /// </summary>
        private const string KeyRecord = "KeyRecord";
        /// <summary>
        /// Shared generator behind RandomFloat, which MinesController uses to place mines.
        /// </summary>
        public static System.Random RandomFunc = new System.Random();

        #endregion

        #region PUBLIC PARAM


        /// <summary>
        /// Resource path prefix for the current screen profile, copied in Awake; MusicControll puts
        /// it in front of its texture paths.
        /// </summary>
        public string PathSufix;

        public Rewind.RewindController RewindContainer;


        public UIPanel Panel;

        public SoundController SoundFxContoll;

        public BootsController BootsContainer;

        public Transform RightTopScreenPoint;

        public TreeControll TreeContainer;

        public UISprite StartTree;
        public UITexture Warning;

        public ExplosionAnimation ExplosionContainer;
        public BgResizer BgLeft;
        public HelpAnimationController HelpController;
        public DragDropObjects DragDrop;

        public PatternsController PatternContainer;

        public MinesController MineContainer;

        public ElementsController ElementsContainer;

        public RecordController RecordContainer;

        public GameObject BgBot;

        public GameObject ContainerScale;

        public List<GameObject> ElemensForInit = new List<GameObject>();

        public UIWidget MaxSizeWidget;

        public FinalWindow FinalWindow;

        public GameObject SpeekRu;
        public GameObject SpeekEn;

        public UILabel GameScore;
        public UILabel GameScoreTree;
        public GameObject GameScoreTreeIcon;
        public UILabel FinalScore;

        public UILabel RecordScore;

        public UILabel TreeName;

        #endregion

        #region PRIVATE PARAM


        /// <summary>
        /// World point of the latest touch. The next frame that scrolls passes it to the tree and
        /// then clears it, so the tree only gets a touch that arrived with movement.
        /// </summary>
        private Vector3? _touchPosition;
        /// <summary>
        /// True from the start of a round until the drag collider has been pulled down to local y
        /// 0; NoBootTrack reports it.
        /// </summary>
        private bool _colliderStartPosition;

        private Vector2 _sizeScreen;

        /// <summary>
        /// Set by MinesController on the first mine press. While true, Update skips all drag
        /// handling; InitParam clears it.
        /// </summary>
        public bool ExplosionStarted;

        /// <summary>
        /// Scroll distance in screen units. It grows with downward drags during play, and during
        /// the lose rewind it runs from a negative start up to 0.
        /// </summary>
        private float _progress;

        /// <summary>
        /// Pending tutorial-wait coroutine, kept so it can be stopped before a replacement is
        /// started.
        /// </summary>
        private IEnumerator _waiteTutorial;

        #endregion

        #region PAGES

        [HideInInspector] public LeadersBoardController Leaders;

        #endregion

        /// <summary>
        /// Works at 1/1000 resolution with an exclusive upper bound. Example: min 0 and max 1.5
        /// become Next(0, 1500)/1000, a value from 0 to 1.499.
        /// </summary>
        public static float RandomFloat(float min, float max)
        {
            return RandomFunc.Next((int) (min*1000), (int) (max*1000))/(1000f);
        }

        private int _gameScoreValue;

        private readonly Dictionary<string, float> _sizeScalePattern = 
            new Dictionary<string, float>()
            {
                {"Low", 0.3298f},
                {"Standart", 0.3298f},
                {"Medium", 0.4f},
                {"HD", 0.5f},
                {"FullHD", 0.8f},
                {"iFull55HD", 0.9f},
                {"iFullPadHD", 0.85f},
                {"Large", 1f},
            };


        /// <summary>
        /// The clip region takes the smaller of the screen size and the profile background size on
        /// each axis, plus 4. Example: a screen 1920 wide with SizeBg.x 1536 gives width 1540.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            StartCoroutine(ClearResources());
            Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
            _sizeScreen = new Vector2(Screen.width, Screen.height);
            SizeScreenConfigurator.SetScreenInfo(_sizeScreen);
            var widthClamp = Screen.width > SizeScreenConfigurator.ScreenInfo.SizeBg.x
                ? SizeScreenConfigurator.ScreenInfo.SizeBg.x + 4
                : Screen.width + 4;
            var heigthClamp = Screen.height > SizeScreenConfigurator.ScreenInfo.SizeBg.y
                ? SizeScreenConfigurator.ScreenInfo.SizeBg.y + 4
                : Screen.height + 4;
            // The Low profile turns clipping off and shrinks the whole container to 1/1.6, a scale
            // of 0.625.
            if (SizeScreenConfigurator.ScreenInfo.Name == "Low")
            {
                Panel.clipping = UIDrawCall.Clipping.None;
                ContainerScale.transform.localScale = Vector3.one/1.6f;
            }
            else
            {
                // When the screen is smaller than the background on both axes, clipping is turned
                // off as well.
                if (Screen.width < SizeScreenConfigurator.ScreenInfo.SizeBg.x &&
                    Screen.height < SizeScreenConfigurator.ScreenInfo.SizeBg.y)
                {
                    Panel.clipping = UIDrawCall.Clipping.None;
                }
            }
            // From here on, each size reported by the left background resizes the drag collider
            // through SetBgSize.
            BgLeft.GetSizeSprite += SetBgSize;
            Panel.baseClipRegion = new Vector4(0, 0, widthClamp, heigthClamp);

            SetLabelSize();

            PathSufix = SizeScreenConfigurator.ScreenInfo.Path;

            MaxSizeWidget.height = (int)SizeScreenConfigurator.ScreenInfo.SizeBg.y;
            MaxSizeWidget.width = (int)SizeScreenConfigurator.ScreenInfo.SizeBg.x;
        }

        /// <summary>
        /// Start runs after every Awake, so the controllers it uses are already set up. Leaders is
        /// added at runtime, which is why it is hidden in the inspector.
        /// </summary>
        private void Start()
        {
            Leaders = gameObject.AddComponent<LeadersBoardController>();
            // An English system language shows the English speech object; every other language
            // shows the Russian one.
            if (Application.systemLanguage == SystemLanguage.English)
            {
                SpeekEn.SetActive(true);
                SpeekRu.SetActive(false);
            }
            else
            {
                SpeekEn.SetActive(false);
                SpeekRu.SetActive(true);
            }
            foreach (var elem in ElemensForInit)
            {
                elem.SetActive(true);
            }
            SoundFxContoll.MusicToogle();
            SoundFxContoll.FxToogle();
            FinalWindow.FinalWindowContainer.Hide(false, false);
            if (_waiteTutorial != null)
            {
                StopCoroutine(_waiteTutorial);
            }
            // The first help prompt comes after 3.5 s; every later wait is 9 s.
            _waiteTutorial = WaiteTutorial(3.5f);
            StartCoroutine(_waiteTutorial);
            StartCoroutine(InitLeadresIe());

            DragDrop.TouchBegan += TouchBegan;
            DragDrop.TouchEnded += TouchEnded;
            DragDrop.NoTouch += NoTouch;

            // InitFirst runs only after the touch handlers are attached.
            InitFirst();
        }

        /// <summary>
        /// Converts the screen point to world space through the UI camera, starts the boot
        /// animation for that finger, reveals mines within reach, stores the point for the tree and
        /// restarts the tutorial timer.
        /// </summary>
        void TouchBegan(Vector3 position, int fingerID)
        {
            var newPunch = UICamera.mainCamera.ScreenToWorldPoint(position);
            StartCoroutine(BootsContainer.AnimationStarted(newPunch, fingerID));
            MineContainer.VerificationNearMines(newPunch);
            _touchPosition = newPunch;
            TutorialClickEvent();
        }

        void NoTouch()
        {
            BootsContainer.AnimationEnded();
        }

        void TouchEnded(int fingerID)
        {
            BootsContainer.AnimationEnded(fingerID);
            TutorialClickEvent();
        }

        /// <summary>
        /// Waits half a second, then passes the stored best score to the leaderboard as a string.
        /// </summary>
        IEnumerator InitLeadresIe()
        {
            yield return new WaitForSeconds(0.5f);
            Leaders.Init(GetRecord().ToString());
        }

        /// <summary>
        /// Each base size is multiplied by the profile ScaleSize, truncated, then made even by
        /// FontSize. Example: 128 × 0.9 = 115.2, truncated to 115, lowered to 114.
        /// </summary>
        private void SetLabelSize()
        {
            GameScoreTree.fontSize = FontSize((int)(128 * SizeScreenConfigurator.ScreenInfo.ScaleSize));
            GameScore.fontSize = FontSize((int)(198 * SizeScreenConfigurator.ScreenInfo.ScaleSize));
            FinalScore.fontSize = FontSize((int)(288 * SizeScreenConfigurator.ScreenInfo.ScaleSize));
            RecordScore.fontSize = FontSize((int)(128 * SizeScreenConfigurator.ScreenInfo.ScaleSize));
            TreeName.fontSize = FontSize((int)(128 * SizeScreenConfigurator.ScreenInfo.ScaleSize));

            RecordContainer.RecordPrefab.LeftLabel.fontSize = FontSize((int)(54 * SizeScreenConfigurator.ScreenInfo.ScaleSize));
            RecordContainer.RecordPrefab.RightLabel.fontSize = FontSize((int)(54 * SizeScreenConfigurator.ScreenInfo.ScaleSize));
            RecordContainer.RecordPrefab.BotLabel.fontSize = FontSize((int)(54 * SizeScreenConfigurator.ScreenInfo.ScaleSize));
        }
        /// <summary>
        /// Odd sizes are lowered by one, even ones kept; a negative odd value such as -3 becomes
        /// -4.
        /// </summary>
        int FontSize(int size)
        {
            if (size % 2 == 0)
            {
                return size;
            }
            return (size - 1);
        }



        /// <summary>
        /// Unloads unused assets every 10 seconds. The loop never exits, so it runs for as long as
        /// this component runs coroutines.
        /// </summary>
        IEnumerator ClearResources()
        {
            while (true)
            {
                yield return new WaitForSeconds(10);
                Resources.UnloadUnusedAssets();
            }
        }


        /// <summary>
        /// Creation runs once at startup; InitParam then prepares the first round.
        /// </summary>
        private void InitFirst()
        {
            RecordContainer.RecordPrefab.LineContainer.localScale = SizeScreenConfigurator.ScreenInfo.ScaleSize * Vector3.one;
            PatternContainer.InitStart();
            BootsContainer.CreateBoots();
            MineContainer.CreateMines();
            ElementsContainer.CreateElements();
            RecordContainer.CreateRecords();
            TreeName.text = string.Empty;
            InitParam();
        }

        /// <summary>
        /// The width is the screen width in container units minus the reported background width.
        /// Example: screen 1080 at scale 0.625 gives 1728 − size.x. The height is 1.5 screen
        /// heights.
        /// </summary>
        void SetBgSize(Vector2 size)
        {
            DragDrop.DragCollider.size = new Vector3(
                Screen.width/Instance.ContainerScale.transform.localScale.x - size.x,
                1.5f*Screen.height,
                1);
        }

        /// <summary>
        /// Resets everything for a new round. It is called from InitFirst and again from
        /// ShowLoseWindow, behind the final window.
        /// </summary>
        private void InitParam()
        {
            GameScore.text = string.Empty;
            _progress = 0;
            _gameScoreValue = 0;
            BgBot.transform.localPosition = Vector3.zero;
            PatternContainer.InitNewParam();
            BootsContainer.InitNewParam();
            MineContainer.InitNewParam();
            ElementsContainer.InitNewParam();
            RecordContainer.HideAllRecords();
            _colliderStartPosition = true;
            // The drag collider starts half a screen up; Update drags it down to 0 as the player
            // scrolls.
            DragDrop.DragCollider.transform.localPosition = new Vector3(0, Screen.height / 2f, 0);
            TreeContainer.InitParam(GetRecord());
            _touchPosition = null;

            // The start tree sprite is picked from the stored best and stays hidden when
            // TreeContainer returns no name.
            var treeScale = GetRecord();
            var treeSprite = TreeContainer.GetTreeSprite(treeScale);
            StartTree.enabled = false;
            if (!string.IsNullOrEmpty(treeSprite))
            {
                StartTree.enabled = true;
                StartTree.spriteName = treeSprite;
            }
            SoundFxContoll.AnimationMusic(0.15f);
            SoundFxContoll.InitMusic();
            GameScoreTree.text = string.Empty;
            GameScoreTreeIcon.SetActive(false);
            ExplosionStarted = false;
            Warning.transform.localPosition = new Vector3(Screen.width / 4, Screen.height / 2f, 0);
            RewindContainer.gameObject.SetActive(false);
        }

        /// <summary>
        /// Has two modes: the lose rewind, which runs until _progress reaches 0, and normal play,
        /// which applies at most one drag delta per frame.
        /// </summary>
        void Update()
        {
            if (_lose)
            {
                // _progress starts at minus eight screen heights and climbs by _speedLose per
                // second. Once it reaches 0, the lose window opens.
                if (_progress < 0)
                {
                    var deltaProgress = Time.deltaTime*_speedLose;
                    var delta = new Vector3(0, deltaProgress, 0);
                    _progress += deltaProgress;

                    BgBot.transform.localPosition += delta;
                    PatternContainer.ShiftLoseAnimation(delta);
                    BootsContainer.AnimationShift(delta);
                    RecordContainer.AnimationRecords(delta);

                    TreeContainer.AnimationShiftLose(delta);
                    ExplosionContainer.ShiftAnimation(delta);
                }
                else
                {
                    _lose = false;
                    ShowLoseWindow();
                }
            }
            else
            {
                // While the explosion plays, drag input is neither read nor cleared.
                if (ExplosionStarted)
                {
                    return;
                }
                DragDrop.InitUpdate();
                // Only negative, downward deltas scroll; upward drags and frames without movement
                // change nothing.
                if (DragDrop.DeltaPosition != null && DragDrop.DeltaPosition < 0)
                {
                    var delta = new Vector3(0, DragDrop.DeltaPosition.Value, 0);
                    // The collider follows the drag until it crosses y 0. It is then snapped to
                    // zero and stops following for the rest of the round.
                    if (_colliderStartPosition)
                    {
                        DragDrop.DragCollider.transform.localPosition += delta;
                        if (DragDrop.DragCollider.transform.localPosition.y < 0)
                        {
                            DragDrop.DragCollider.transform.localPosition = Vector3.zero;
                            _colliderStartPosition = false;
                        }
                    }

                    BgBot.transform.localPosition += delta;
                    PatternContainer.ShiftAnimation(delta);
                    BootsContainer.AnimationShift(delta);
                    RecordContainer.AnimationRecords(delta);
                    // The delta is negative, so subtracting it makes _progress grow by the
                    // distance dragged.
                    _progress += -DragDrop.DeltaPosition.Value;


                    var gameRecord = GetRecordValue(_progress);
                    
                    SoundFxContoll.MusicVolumeByDistance(_progress);

                    TreeContainer.AnimationShift(delta, gameRecord, _touchPosition);


                    // The score only changes when it beats this round's best so far, so the label
                    // and the leaderboard report never go backwards.
                    if (gameRecord > _gameScoreValue)
                    {
                        // When a leaderboard entry has exactly this score, its record marker is
                        // shown as the player passes it.
                        if (Leaders.AllUsers.ContainsKey(gameRecord))
                        {
                            RecordContainer.SetRecord(Leaders.AllUsers[gameRecord], true, null, false, string.Empty);
                        }
                        Leaders.ReportProgress(gameRecord);
                        // A tree distance of 0 hides the tree icon and blanks its label; a score
                        // of 0 blanks the main label.
                        var treeRecord = TreeContainer.GetValueDistance(gameRecord);
                        if (treeRecord == 0)
                        {
                            GameScoreTreeIcon.SetActive(false);
                        }
                        else
                        {
                            GameScoreTreeIcon.SetActive(true);
                        }
                        if (gameRecord > 0)
                        {
                            GameScore.text = StringFormating.FormatingInt(gameRecord, "{0:0000}");
                        }
                        else
                        {
                            GameScore.text = string.Empty;
                        }
                        if (treeRecord > 0)
                        {
                            GameScoreTree.text = StringFormating.FormatingInt(treeRecord, "{0:000}");
                        }
                        else
                        {
                            GameScoreTree.text = string.Empty;
                        }
                        _gameScoreValue = gameRecord;
                    }
                    _touchPosition = null;
                }
                // Cleared after each handled frame so that a delta is applied only once.
                DragDrop.DeltaPosition = null;
            }
        }


        #region STATIC METHOD

        public bool NoBootTrack()
        {
            return _colliderStartPosition;
        }

        #endregion

        /// <summary>
        /// Converts _progress into the score: progress ÷ screen height × container y scale × 5,
        /// truncated. Example: 2160 on a 1080 screen at scale 1 gives 10.
        /// </summary>
        private int GetRecordValue(float progress)
        {
            return (int) (_progress/Screen.height*ContainerScale.transform.localScale.y*5);
        }

        /// <summary>
        /// The labels are disabled while their text is set and turned back on a frame later by
        /// EnableText; InitParam then resets the round behind the window.
        /// </summary>
        private void ShowLoseWindow()
        {
            FinalWindow.FinalWindowContainer.Show();
            FinalScore.enabled = false;
            RecordScore.enabled = false;
            RecordScore.text = ShowRecord(_gameScoreValue);
            var treeStr = TreeContainer.GetTreeName(GetRecord());
            TreeName.text = treeStr;
            FinalWindow.ShowTreeName(treeStr);
            FinalScore.text = _gameScoreValue.ToString();
            StartCoroutine(EnableText());
            InitParam();
        }

        /// <summary>
        /// Waiting until the end of the frame lets the shown window lay out before the label
        /// anchors are recomputed.
        /// </summary>
        IEnumerator EnableText()
        {
            yield return new WaitForEndOfFrame();
            FinalScore.enabled = true;
            RecordScore.enabled = true;
            FinalScore.ResetAndUpdateAnchors();
            RecordScore.ResetAndUpdateAnchors();
        }


        /// <summary>
        /// Returns the best score after this round as text. Example: stored 40 and current 55 show
        /// the new-record state, play the record sound and return "55". Stored 60 and current 55
        /// return "60".
        /// </summary>
        private string ShowRecord(int currentRecord)
        {
            var prefRecord = PlayerPrefs.GetString(KeyRecord, string.Empty);
            var record = 0;
            if (!string.IsNullOrEmpty(prefRecord))
            {
                // A stored value that cannot be parsed counts as 0.
                try
                {
                    record = System.Convert.ToInt32(prefRecord);
                }
                catch
                {
                }
            }
            if (currentRecord > record)
            {
                FinalWindow.ShowScore(true);
                // Leaderboard entries at the old and new scores are dropped before SetRecord
                // stores the player's own entry.
                if (Leaders.AllUsers.ContainsKey(record))
                {
                    Leaders.AllUsers.Remove(record);
                }
                if (Leaders.AllUsers.ContainsKey(currentRecord))
                {
                    Leaders.AllUsers.Remove(currentRecord);
                }
                record = currentRecord;
                SoundFxContoll.PlayRecord();
            }
            else
            {
                FinalWindow.ShowScore(false);
            }
            SetRecord(record);
            return record.ToString();
        }

        /// <summary>
        /// Writes only a higher score. The player's entry is keyed by score, so entries at both the
        /// old and new keys are removed before Add, which would otherwise throw on a duplicate key.
        /// A lower or equal value just reports the stored best again.
        /// </summary>
        public void SetRecord(int record)
        {
            var oldRecord = GetRecord();
            if (oldRecord < record)
            {
                PlayerPrefs.SetString(KeyRecord, record.ToString());
                PlayerPrefs.Save();
                Leaders.SetRecord(record);
                if (Leaders.AllUsers.ContainsKey(oldRecord))
                {
                    Leaders.AllUsers.Remove(oldRecord);
                }
                if (Leaders.AllUsers.ContainsKey(record))
                {
                    Leaders.AllUsers.Remove(record);
                }
                Leaders.AllUsers.Add(System.Convert.ToInt32(record), "[88492B]Me[-]");
            }
            else
            {
                Leaders.SetRecord(oldRecord);
            }
        }

        /// <summary>
        /// Gives 0 when the key is missing or its text is not an integer.
        /// </summary>
        public int GetRecord()
        {
            var result = 0;
            try
            {
                result = System.Convert.ToInt32(PlayerPrefs.GetString(KeyRecord, string.Empty));
            }
            catch
            {
            }
            return result;
        }

        #region LOSE CONTAINER

        private float _speedLose;
        private bool _lose;

        /// <summary>
        /// Rewinds eight screen heights in TimeFallLose seconds. Example: a height of 1080 sets
        /// _progress to −8640 at 8640 per second, so Update finishes the rewind after about one
        /// second.
        /// </summary>
        public void Lose()
        {
            RewindContainer.StartAnimation();
            _speedLose = _sizeScreen.y*8/TimeFallLose;
            _progress = -_sizeScreen.y*8;
            _lose = true;
            BgBot.transform.localPosition = new Vector3(0, _progress, 0);
        }

        #endregion

        #region TUTORIAL

        /// <summary>
        /// Any touch hides the help animation and restarts the wait at 9 s.
        /// </summary>
        private void TutorialClickEvent()
        {
            HelpController.DisableAnimation();
            if (_waiteTutorial != null)
            {
                StopCoroutine(_waiteTutorial);
            }
            _waiteTutorial = WaiteTutorial(9f);
            StartCoroutine(_waiteTutorial);
        }

        public void OnClickScreenEvent()
        {
            TutorialClickEvent();
        }

        /// <summary>
        /// After the delay, help shows only if no window is open and no finger is down. The
        /// coroutine then schedules a new 9 s wait, so it keeps cycling until it is stopped.
        /// </summary>
        private IEnumerator WaiteTutorial(float time)
        {
            yield return new WaitForSeconds(time);
            if (!WindowController.Instance.WindowIsActive() &&
                Input.touchCount == 0)
            {
                HelpController.StartAnimation();
            }
            _waiteTutorial = WaiteTutorial(9f);
            StartCoroutine(_waiteTutorial);
        }

        #endregion
    }
}
