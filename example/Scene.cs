// The scene that a Unity scene file would hold, built in code: the game objects with the game's real
// components and the fields that the editor would set. Prefabs stand under an inactive holder, as
// assets outside the scene.
using System.Collections.Generic;
using Assets.Sources.Scripts;
using Assets.Sources.Scripts.Boot;
using Assets.Sources.Scripts.Buttons;
using Assets.Sources.Scripts.Controll;
using Assets.Sources.Scripts.Elements;
using Assets.Sources.Scripts.Explosion;
using Assets.Sources.Scripts.Help;
using Assets.Sources.Scripts.Mine;
using Assets.Sources.Scripts.Record;
using Assets.Sources.Scripts.Rewind;
using Assets.Sources.Scripts.Window;
using UnityEngine;

namespace Example
{
    public class Scene
    {
        public MainController Main;
        public WindowController Windows;
        public WindowInfo SettingsWindow;
        public WindowInfo AboutWindow;
        public WindowInfo FinalWindow;
        public MenuButtons Menu;
        public HelpAnimationController Help;
        public ButtonPause Pause;
        public TreeControll Tree;
        public DragDropObjects DragDrop;
        public MusicControll Music;
        public FxControll Sound;
        public UILabel GameScore;
        public UILabel GameScoreTree;
        public UILabel FinalScore;
        public UILabel RecordScore;
        public UILabel TreeName;
        public GameObject RecordMarker;
        public UISprite StartTree;
        public readonly Dictionary<string, GameObject> Buttons = new Dictionary<string, GameObject>();

        private GameObject _prefabs;

        private static GameObject Create(string name, Transform parent, float x = 0, float y = 0, float z = 0)
        {
            var gameObject = new GameObject(name);
            if (parent != null)
            {
                gameObject.transform.parent = parent;
                gameObject.transform.localScale = Vector3.one;
            }
            gameObject.transform.localPosition = new Vector3(x, y, z);
            return gameObject;
        }

        private static T Widget<T>(string name, Transform parent, int width, int height, float x = 0, float y = 0) where T : UIWidget
        {
            var widget = Create(name, parent, x, y).AddComponent<T>();
            widget.width = width;
            widget.height = height;
            return widget;
        }

        private static UISprite Sprite(string name, Transform parent, string spriteName, int width, int height, float x = 0, float y = 0)
        {
            var sprite = Widget<UISprite>(name, parent, width, height, x, y);
            sprite.spriteName = spriteName;
            return sprite;
        }

        private static UILabel Label(string name, Transform parent, float x, float y, string text = "")
        {
            var label = Widget<UILabel>(name, parent, 400, 100, x, y);
            label.text = text;
            return label;
        }

        private static BoxCollider Collider(GameObject gameObject, float width, float height)
        {
            var collider = gameObject.AddComponent<BoxCollider>();
            collider.size = new Vector3(width, height, 1);
            return collider;
        }

        private GameObject Button(string name, Transform parent, float x, float y, MonoBehaviour target, string method,
                                  string texture = null, bool plus = false)
        {
            var gameObject = Create(name, parent, x, y);
            var button = plus ? gameObject.AddComponent<ButtonPlus>() : gameObject.AddComponent<ChangeTextureButtons>();
            button.Path = "Buttons/";
            button.Normal = (texture ?? name) + "Normal";
            button.Pressed = (texture ?? name) + "Pressed";
            button.Depth = 20;
            gameObject.AddComponent<UIButtonOffset>();
            gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
            Buttons[name] = gameObject;
            return gameObject;
        }

        private T Prefab<T>(string name) where T : Component
        {
            return Create(name, _prefabs.transform).AddComponent<T>();
        }

        public static Scene Build()
        {
            var scene = new Scene();
            scene.BuildObjects();
            return scene;
        }

        private void BuildObjects()
        {
            float width = Screen.width, height = Screen.height;
            _prefabs = Create("Prefabs", null);
            _prefabs.SetActive(false);

            var root = Create("UI Root", null);
            root.transform.localScale = Vector3.one * (2f / height);
            var camera = Create("Camera", root.transform, 0, 0, -1000);
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();

            var mainObject = Create("Main", null);
            Main = mainObject.AddComponent<MainController>();
            var sounds = Create("Sounds", null).AddComponent<SoundController>();
            Windows = Create("WindowController", null).AddComponent<WindowController>();
            var boots = Create("Boots", null).AddComponent<BootsController>();
            var mines = Create("Mines", null).AddComponent<MinesController>();
            var elements = Create("Elements", null).AddComponent<ElementsController>();
            var records = Create("Records", null).AddComponent<RecordController>();
            var patterns = Create("Patterns", null).AddComponent<PatternsController>();

            var panel = Create("Panel", root.transform).AddComponent<UIPanel>();
            var maxSize = Widget<UIWidget>("MaxSize", panel.transform, 0, 0);
            var rightTop = Create("RightTop", panel.transform, width / 2, height / 2);
            var field = Create("Field", panel.transform);
            var bgBot = Create("BgBot", field.transform);

            // The field: two patterns that scroll and wrap, each with its side strips, snow, mines
            // and elements.
            var snowPrefab = Prefab<UISprite>("Snow");
            snowPrefab.spriteName = "Snow";
            var smallTreePrefab = Prefab<UISprite>("SmallTree");
            smallTreePrefab.spriteName = "SmallTree";
            patterns.Top = Pattern("PatternTop", field.transform, snowPrefab.gameObject, smallTreePrefab.gameObject);
            patterns.Bot = Pattern("PatternBot", field.transform, snowPrefab.gameObject, smallTreePrefab.gameObject);

            var minePrefab = Prefab<MineInfo>("Mine");
            minePrefab.MineSprite = Sprite("MineSprite", minePrefab.transform, "Mine", 120, 120);
            minePrefab.MineClicker = Create("MineClicker", minePrefab.transform).AddComponent<MineClicker>();
            minePrefab.MineClicker.MineCollider = Collider(minePrefab.MineClicker.gameObject, 120, 120);
            mines.PrefabMine = minePrefab;
            mines.ContainerTop = patterns.Top.transform.Find("Mines");
            mines.ContainerBot = patterns.Bot.transform.Find("Mines");

            elements.Elements.Add(Element<ElementBall>("Ball"));
            elements.Elements.Add(Element<ElementPetard>("Petard"));
            elements.Elements.Add(Element<ElementPuddle>("Puddle"));
            elements.Elements.Add(Element<ElementSnowMan>("SnowMan"));
            elements.ContainerTop = patterns.Top.transform.Find("Elements");
            elements.ContainerBot = patterns.Bot.transform.Find("Elements");

            Tree = Create("Tree", field.transform, -width / 4).AddComponent<TreeControll>();
            Tree.TreeSprite = Sprite("TreeSprite", Tree.transform, "Tree1", 100, 100);
            Tree.TreeSprite.pivot = UIWidget.Pivot.BottomLeft;
            Tree.TreeGo = Tree.TreeSprite.gameObject.AddComponent<LoadByAtlas>();
            Tree.TreeGo.Sprite = Tree.TreeSprite;
            Tree.TreeGo.Path = "Atlas/Tree";
            Tree.TreeCenter = Create("TreeCenter", Tree.transform).transform;

            var recordPrefab = Prefab<RecordInfo>("Record");
            recordPrefab.WidgetRecord = recordPrefab.gameObject.AddComponent<UIWidget>();
            recordPrefab.LineContainer = Create("Line", recordPrefab.transform).transform;
            recordPrefab.LeftLabel = Label("LeftLabel", recordPrefab.LineContainer, -width / 4, 0);
            recordPrefab.RightLabel = Label("RightLabel", recordPrefab.LineContainer, width / 4, 0);
            recordPrefab.BotLabel = Label("BotLabel", recordPrefab.LineContainer, 0, -60);
            recordPrefab.BootLeft = Sprite("BootLeft", recordPrefab.LineContainer, "Boot1", 60, 60, -width / 2 + 60);
            recordPrefab.BootRight = Sprite("BootRight", recordPrefab.LineContainer, "Boot1", 60, 60, width / 2 - 60);
            records.RecordPrefab = recordPrefab;
            records.ContainerRecord = Create("RecordRows", field.transform).transform;

            var bootPrefab = Prefab<BootObject>("Boot");
            bootPrefab.BootTrack = Sprite("BootTrack", bootPrefab.transform, "BootTrack1", 80, 160);
            bootPrefab.BootText = Sprite("BootText", bootPrefab.transform, "Boot1", 80, 160);
            boots.BootPrefab = bootPrefab;
            boots.BootContainer = Create("BootPrints", field.transform).transform;

            // Behind everything else that takes a touch.
            DragDrop = Create("DragDrop", Create("DragDropHolder", field.transform, 0, 0, 10).transform).AddComponent<DragDropObjects>();
            DragDrop.DragCollider = Collider(DragDrop.gameObject, width, 1.5f * height);

            var explosion = Create("Explosion", field.transform).AddComponent<ExplosionAnimation>();
            explosion.White = Widget<UITexture>("White", explosion.transform, (int) width * 2, (int) height * 2);
            explosion.Black = Widget<UITexture>("Black", explosion.transform, (int) width * 2, (int) height * 2);
            explosion.Boom1 = Widget<UITexture>("Boom1", explosion.transform, 300, 300);
            explosion.Boom2 = Widget<UITexture>("Boom2", explosion.transform, 300, 300);
            explosion.Boom3 = Widget<UITexture>("Boom3", explosion.transform, 300, 300);
            explosion.Boom4 = Widget<UITexture>("Boom4", explosion.transform, 300, 300);
            explosion.Crater = Sprite("Crater", explosion.transform, "Crater", 200, 120).gameObject;
            explosion.Boot = Sprite("ExplosionBoot", explosion.transform, "Boot2", 80, 160).gameObject;
            for (var i = 0; i < 3; i++)
            {
                var smoke = Create("Smoke" + i, explosion.transform).AddComponent<SmokeElement>();
                smoke.SpriteObj = smoke.gameObject.AddComponent<UISprite>();
                smoke.SpriteObj.spriteName = "Smoke";
                smoke.EndPosition = new Vector3((i - 1) * 0.2f, 0.3f, 0);
                smoke.Duration = 1000 + 200 * i;
                smoke.MinScale = 0.5f;
                smoke.MaxScale = 1.5f;
                explosion.Smokes.Add(smoke);
            }
            mines.ExplosionContainer = explosion;

            // The score and tree labels over the field.
            var hud = Create("Hud", panel.transform);
            GameScore = Label("GameScore", hud.transform, 0, height / 2 - 80);
            GameScoreTree = Label("GameScoreTree", hud.transform, -width / 2 + 200, height / 2 - 80);
            var gameScoreTreeIcon = Sprite("GameScoreTreeIcon", hud.transform, "TreeIcon", 60, 60, -width / 2 + 80, height / 2 - 80).gameObject;
            StartTree = Sprite("StartTree", bgBot.transform, "Tree1", 200, 260, 0, -height / 4);
            var warning = Widget<UITexture>("Warning", hud.transform, 200, 200);

            var rewind = Create("Rewind", panel.transform).AddComponent<RewindController>();
            rewind.PlayButton = Widget<UITexture>("PlayButton", rewind.transform, 160, 160);
            rewind.Lines.Add(RewindLine<Lines_1_Animation>("Line1", rewind.transform));
            rewind.Lines.Add(RewindLine<Lines_2_Animation>("Line2", rewind.transform));
            rewind.Lines.Add(RewindLine<Lines_3_Animation>("Line3", rewind.transform));
            rewind.Lines.Add(RewindLine<Lines_4_Animation>("Line4", rewind.transform));

            Help = Create("Help", panel.transform).AddComponent<HelpAnimationController>();
            Help.Hint = Create("Hint", Help.transform);
            Help.Hand = Sprite("Hand", Help.Hint.transform, "Hand", 120, 160).transform;
            Help.From = new Vector3(0, height / 4, 0);
            Help.To = new Vector3(0, -height / 4, 0);
            var speekEn = Label("SpeekEn", Help.Hint.transform, 0, height / 3, "Drag down to climb");
            var speekRu = Label("SpeekRu", Help.Hint.transform, 0, height / 3, "Тяните вниз, чтобы подняться");

            // The windows, in front of the lock collider that keeps touches off the field and menu.
            var windowsRoot = Create("Windows", panel.transform, 0, 0, -30);
            var mainWindow = Widget<UITexture>("MainWindow", panel.transform, (int) width, (int) height);
            mainWindow.transform.localPosition = new Vector3(0, 0, -20);
            var lockCollider = Create("LockCollider", panel.transform, 0, 0, -20);
            Collider(lockCollider, width, height);
            Windows.MainWindow = mainWindow.gameObject;
            Windows.LockCollider = lockCollider;

            SettingsWindow = Create("SettingsWindow", windowsRoot.transform).AddComponent<WindowInfo>();
            AboutWindow = Create("AboutWindow", windowsRoot.transform).AddComponent<WindowInfo>();
            FinalWindow = Create("FinalWindow", windowsRoot.transform).AddComponent<WindowInfo>();
            Windows.WindowsInfo.AddRange(new[] {SettingsWindow, AboutWindow, FinalWindow});

            // The menu, usable over an open window; MainController turns it on at the start.
            var menuObject = Create("Menu", panel.transform, width / 2 - 90, 0, -25);
            menuObject.SetActive(false);
            Menu = menuObject.AddComponent<MenuButtons>();
            Menu.SettingWindow = SettingsWindow;
            Menu.AboutWindow = AboutWindow;
            Menu.SoundFxContoll = sounds;
            Button("Settings", menuObject.transform, 0, height / 2 - 90, Menu, "Settings");
            Button("About", menuObject.transform, 0, height / 2 - 230, Menu, "About");
            Button("Rating", menuObject.transform, 0, height / 2 - 370, Menu, "Rating");
            Button("AllApps", menuObject.transform, 0, height / 2 - 510, Menu, "AllApp", null, true);
            Pause = Sprite("Pause", menuObject.transform, "Pause", 100, 100, -width + 180, height / 2 - 90).gameObject.AddComponent<ButtonPause>();
            Collider(Pause.gameObject, 100, 100);

            Music = Create("Music", SettingsWindow.transform, -150, 100).AddComponent<MusicControll>();
            Music.Depth = 30;
            Music.PathEnabled = "Buttons/MusicOn";
            Music.PathDisabled = "Buttons/MusicOff";
            Sound = Create("Sound", SettingsWindow.transform, 150, 100).AddComponent<FxControll>();
            Sound.Depth = 30;
            Sound.PathEnabled = "Buttons/SoundOn";
            Sound.PathDisabled = "Buttons/SoundOff";
            Button("Feedback", SettingsWindow.transform, -150, -100, Menu, "FeedBack");
            Button("RateUs", SettingsWindow.transform, 150, -100, Menu, "RateUs");
            Button("Close", SettingsWindow.transform, 300, 250, Windows, "CloseOnlyEditor");

            Label("AboutText", AboutWindow.transform, 0, 150, "Version " + MainController.AppVersion);
            Button("Privacy", AboutWindow.transform, -150, -100, Menu, "PrivacyPolicy");
            Button("Terms", AboutWindow.transform, 150, -100, Menu, "TermsOfUse");
            Button("CloseAbout", AboutWindow.transform, 300, 250, Windows, "CloseOnlyEditor", "Close");

            var final = FinalWindow.gameObject.AddComponent<FinalWindow>();
            final.FinalWindowContainer = FinalWindow;
            FinalScore = Label("FinalScore", FinalWindow.transform, 0, 150);
            RecordScore = Label("RecordScore", FinalWindow.transform, 60, 0);
            TreeName = Label("TreeName", FinalWindow.transform, 60, -120);
            final.ScoreRecordValue = RecordScore.gameObject;
            final.ScoreRecordIcon = Sprite("ScoreRecordIcon", FinalWindow.transform, "Cup", 80, 80, -100, 0).gameObject;
            final.TreeName = TreeName.gameObject;
            final.TreeIcon = Sprite("TreeIcon", FinalWindow.transform, "TreeIcon", 80, 80, -100, -120).gameObject;
            final.Record = RecordMarker = Label("Record", FinalWindow.transform, 0, 0, "New record!").gameObject;
            Button("CloseFinal", FinalWindow.transform, 300, 250, Windows, "CloseOnlyEditor", "Close");

            Create("Fps", null).AddComponent<FPSDisplay>();

            sounds.MusicSource = Audio("MusicSource", sounds);
            sounds.FxSource = Audio("FxSource", sounds);
            sounds.FxRewind = Audio("FxRewind", sounds);
            sounds.FxBoom = Audio("FxBoom", sounds);
            sounds.FxSnowStep1 = Audio("FxSnowStep1", sounds);
            sounds.FxSnowStep2 = Audio("FxSnowStep2", sounds);
            sounds.FxSnowMan = Audio("FxSnowMan", sounds);
            sounds.FxIce = Audio("FxIce", sounds);
            sounds.FxBall = Audio("FxBall", sounds);
            sounds.FxAchivement = Audio("FxAchivement", sounds);
            sounds.FxConfeti = Audio("FxConfeti", sounds);
            sounds.FxRecord = Audio("FxRecord", sounds);

            Main.RewindContainer = rewind;
            Main.Panel = panel;
            Main.SoundFxContoll = sounds;
            Main.BootsContainer = boots;
            Main.RightTopScreenPoint = rightTop.transform;
            Main.TreeContainer = Tree;
            Main.StartTree = StartTree;
            Main.Warning = warning;
            Main.ExplosionContainer = explosion;
            Main.BgLeft = patterns.Top.BgLeft.GetComponent<BgResizer>();
            Main.HelpController = Help;
            Main.DragDrop = DragDrop;
            Main.PatternContainer = patterns;
            Main.MineContainer = mines;
            Main.ElementsContainer = elements;
            Main.RecordContainer = records;
            Main.BgBot = bgBot;
            Main.ContainerScale = field;
            Main.ElemensForInit.Add(menuObject);
            Main.MaxSizeWidget = maxSize;
            Main.FinalWindow = final;
            Main.SpeekRu = speekRu.gameObject;
            Main.SpeekEn = speekEn.gameObject;
            Main.GameScore = GameScore;
            Main.GameScoreTree = GameScoreTree;
            Main.GameScoreTreeIcon = gameScoreTreeIcon;
            Main.FinalScore = FinalScore;
            Main.RecordScore = RecordScore;
            Main.TreeName = TreeName;
            Help.Hint.SetActive(false);
        }

        private AnimationPattern Pattern(string name, Transform parent, GameObject snowPrefab, GameObject smallTreePrefab)
        {
            var pattern = Create(name, parent).AddComponent<AnimationPattern>();
            pattern.BgLeft = SideStrip("BgLeft", pattern.transform, "Bg/Left");
            pattern.BgRight = SideStrip("BgRight", pattern.transform, "Bg/Right");
            pattern.SnowContainer = Create("Snow", pattern.transform).AddComponent<SnowGenerator>();
            pattern.SnowContainer.Snow = snowPrefab;
            pattern.SmallTreePrefab = smallTreePrefab;
            Create("Mines", pattern.transform);
            Create("Elements", pattern.transform);
            return pattern;
        }

        private static AudioSource Audio(string name, SoundController sounds)
        {
            return Create(name, sounds.transform).AddComponent<AudioSource>();
        }

        private static GameObject SideStrip(string name, Transform parent, string path)
        {
            var resizer = Create(name, parent).AddComponent<BgResizer>();
            resizer.Path = path;
            resizer.MaxizeForHeight = true;
            resizer.IsStatic = true;
            resizer.Depth = 2;
            return resizer.gameObject;
        }

        private ElementEvent Element<T>(string name) where T : ElementEvent
        {
            var element = Prefab<T>(name);
            element.SpriteFirstName = name + "1";
            element.SpriteSecondName = name + "2";
            element.SpriteObj = element.gameObject.AddComponent<UISprite>();
            element.SpriteObj.width = 140;
            element.SpriteObj.height = 140;
            Collider(element.gameObject, 140, 140);
            return element;
        }

        private static T RewindLine<T>(string name, Transform parent) where T : Lines_Animation
        {
            var line = Create(name, parent).AddComponent<T>();
            var sprite = line.gameObject.AddComponent<UISprite>();
            sprite.spriteName = "RewindLine";
            sprite.width = (int) Screen.width;
            sprite.height = 6;
            return line;
        }
    }
}
