using System.IO;
using System.Linq;
using Assets.Sources.Scripts;
using Assets.Sources.Scripts.Animations;
using Assets.Sources.Scripts.Animations.EasingFunction;
using Assets.Sources.Scripts.Boot;
using Assets.Sources.Scripts.Controll;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One test for each job of the game, played from the start.
    /// </summary>
    public class JobTests : GameTest
    {
        [Fact]
        public void StartSetsProfileFontsClipLanguagePoolsMusicAndHidesWindows()
        {
            StartGame();

            Assert.Equal("Design/03_HD/", Scene.Main.PathSufix);
            Assert.Equal(98, Scene.GameScore.fontSize);
            Assert.Equal(new Vector4(0, 0, 1284, 724), Scene.Main.Panel.baseClipRegion);
            var english = Application.systemLanguage == SystemLanguage.English;
            Assert.Equal(english, Scene.Main.SpeekEn.activeSelf);
            Assert.Equal(!english, Scene.Main.SpeekRu.activeSelf);
            Assert.Equal(16, Object.FindObjectsOfType<BootObject>().Length);
            Assert.Equal(6, Object.FindObjectsOfType<Assets.Sources.Scripts.Mine.MineInfo>().Length);
            Assert.Contains("[sound] MusicSource", Output.ToString());
            Assert.False(Scene.SettingsWindow.gameObject.activeSelf || Scene.FinalWindow.gameObject.activeSelf);
            Assert.False(Scene.Windows.MainWindow.activeSelf || Scene.Windows.LockCollider.activeSelf);
            Assert.True(Scene.Buttons["Settings"].activeInHierarchy);
        }

        [Fact]
        public void DownwardDragClimbsAndSetsScoreTreeDistanceAndMusicVolume()
        {
            StartGame();
            Player.Wait(1.1f);

            Stroke();

            Assert.Equal("0003", Scene.GameScore.text);
            Assert.Equal("022", Scene.GameScoreTree.text);
            Assert.InRange(Scene.Main.SoundFxContoll.MusicSource.volume, 0.12f, 0.14f);
        }

        [Fact]
        public void LockedTouchIsKeptOutOfDraggingForAShortTime()
        {
            StartGame();
            Player.Down(0, 640, 700);

            Assert.True(Scene.DragDrop.HitCollider(Scene.DragDrop.DragCollider, true));
            Assert.False(Scene.DragDrop.HitCollider(Scene.Windows.LockCollider.GetComponent<BoxCollider>()));
            Player.Move(0, 640, 660);
            Player.Move(0, 640, 620);

            Assert.Equal(0f, Scene.Main.BgBot.transform.localPosition.y);
        }

        [Fact]
        public void BootPrintsFollowFingersAndRiseOnLift()
        {
            StartGame();
            Stroke();
            Output.GetStringBuilder().Clear();

            Player.Down(0, 400, 600);
            Player.Down(2, 800, 600);
            var boots = Object.FindObjectsOfType<BootObject>().Where(b => b.Used).ToArray();

            Assert.Equal(2, boots.Length);
            Assert.True(boots.All(b => b.BootTrack.enabled && b.BootText.spriteName == "Boot1"));
            Assert.Equal(-boots[0].transform.localScale.x, boots[1].transform.localScale.x);
            Assert.Contains("[sound] FxSnowStep1\n[sound] FxSnowStep2", Output.ToString().Replace("\r", ""));
            Player.Up(0);
            Assert.Equal(1, boots.Count(b => b.BootText.spriteName == "Boot2"));
            Player.Up(2);
            for (var i = 0; i < 13; i++)
            {
                Player.Down(0, 640, 500);
                Player.Up(0);
            }
            Player.Wait(2.1f);
            Assert.Contains(Object.FindObjectsOfType<BootObject>(), b => b.BootTrack.color.a == 0);
        }

        [Fact]
        public void MineRevealedByNearTouchAndPressedEndsRunInFinalWindow()
        {
            StartGame();
            var mine = ClimbToMine();
            var score = Scene.GameScore.text.TrimStart('0');

            TouchBeside(mine);
            Assert.True(mine.MineSprite.enabled);
            Press(mine);
            Player.Wait(0.3f);
            Assert.True(Scene.Main.ExplosionContainer.Crater.activeSelf);
            Player.Wait(3);

            var output = Output.ToString();
            Assert.True(output.IndexOf("[sound] FxBoom") < output.IndexOf("[sound] FxRewind"));
            Assert.True(Scene.FinalWindow.gameObject.activeSelf);
            Assert.Equal(score, Scene.FinalScore.text);
            Assert.True(Scene.RecordMarker.activeSelf);
            Assert.Contains("KeyRecord " + score, File.ReadAllText(Path.Combine(DataPath, "PlayerPrefs.txt")));
        }

        [Fact]
        public void ElementPressShowsSecondSpriteAndSoundOncePerPass()
        {
            StartGame();
            var element = ClimbToElement();
            Output.GetStringBuilder().Clear();

            Press(element);
            Press(element);

            Assert.Equal(element.SpriteSecondName, element.SpriteObj.spriteName);
            Assert.Single(Output.ToString().Split('\n'), l => l.StartsWith("[sound] Fx") && !l.Contains("SnowStep"));
        }

        [Fact]
        public void TreeShowsAtItsThresholdWithItsRowAndTurnsToStumpOnTouchAboveCentre()
        {
            StartGame();
            ClimbTo(25);

            Assert.True(Scene.Tree.TreeSprite.enabled);
            Assert.Equal("Tree1_Field", Scene.Tree.TreeSprite.spriteName);
            Assert.Contains(Object.FindObjectsOfType<UILabel>(), l => l.text.Contains("XS)") && l.gameObject.activeInHierarchy);
            while (Player.ScreenPoint(Scene.Tree.TreeCenter.position).y > 500)
            {
                Stroke();
            }
            var above = Player.ScreenPoint(Scene.Tree.TreeCenter.position).y + 60;
            Player.Down(0, 640, above);
            Player.Move(0, 640, above - 30);
            Player.Up(0);

            Assert.Equal("TreeStump", Scene.Tree.TreeSprite.spriteName);
            Assert.Contains("[sound] FxAchivement", Output.ToString());
        }

        [Fact]
        public void LeaderboardScoresBecomeMarkersAndTheRecordIsReported()
        {
            File.WriteAllLines(Path.Combine(DataPath, "Leaderboard.txt"), new[] {"2 Anna", "900 Bob"});
            StartGame();
            Player.Wait(0.6f);

            ClimbTo(3);
            Assert.Contains(Object.FindObjectsOfType<UILabel>(), l => l.text == "Anna" && l.gameObject.activeInHierarchy);
            Player.Tap(Scene.Buttons["Rating"]);
            Assert.Contains("1. Bob 900", Output.ToString());
            LoseOnMine();

            Assert.Contains(Scene.FinalScore.text + " Player", File.ReadAllText(Path.Combine(DataPath, "Leaderboard.txt")));
        }

        [Fact]
        public void BestScoreIsKeptAcrossRuns()
        {
            File.WriteAllText(Path.Combine(DataPath, "PlayerPrefs.txt"), "KeyRecord 100\n");
            StartGame();

            Assert.True(Scene.StartTree.enabled);
            Assert.Equal("Tree2", Scene.StartTree.spriteName);
            LoseOnMine();
            Assert.Equal("100", Scene.RecordScore.text);
            Assert.Equal("S", Scene.TreeName.text);
            Assert.False(Scene.RecordMarker.activeSelf);

            StartGame();
            Assert.Equal(100, Scene.Main.GetRecord());
        }

        [Fact]
        public void MusicAndSoundTogglesFlipSaveSwapTextureAndGateSounds()
        {
            StartGame();
            Player.Tap(Scene.Buttons["Settings"]);
            Player.Tap(Scene.Music.gameObject);
            Player.Tap(Scene.Sound.gameObject);

            Assert.Contains("[sound stop] MusicSource", Output.ToString());
            Assert.Equal("Design/03_HD/Buttons/MusicOff", Scene.Music.GetComponent<UITexture>().mainTexture.name);
            Assert.Equal("Design/03_HD/Buttons/SoundOff", Scene.Sound.GetComponent<UITexture>().mainTexture.name);
            var saved = File.ReadAllText(Path.Combine(DataPath, "PlayerPrefs.txt"));
            Assert.Contains("key_Music 0", saved);
            Assert.Contains("key_Fx 0", saved);
            Player.Back();
            Output.GetStringBuilder().Clear();
            Stroke();
            Assert.DoesNotContain("FxSnowStep", Output.ToString());

            Player.Tap(Scene.Buttons["Settings"]);
            Player.Tap(Scene.Music.gameObject);
            Assert.Contains("[sound] MusicSource", Output.ToString());
        }

        [Fact]
        public void MenuOpensWindowsAndLinksAndBackClosesGoesBackOrQuits()
        {
            StartGame();
            Player.Tap(Scene.Buttons["Settings"]);
            Assert.True(Scene.SettingsWindow.gameObject.activeSelf && Scene.Windows.LockCollider.activeSelf);
            Player.Tap(Scene.Buttons["Feedback"]);
            Player.Tap(Scene.Buttons["RateUs"]);
            Player.Tap(Scene.Buttons["About"]);
            Player.Tap(Scene.Buttons["Privacy"]);
            Player.Tap(Scene.Buttons["Terms"]);
            Player.Tap(Scene.Buttons["AllApps"]);

            Player.Back();
            Assert.True(Scene.SettingsWindow.gameObject.activeSelf);
            Assert.False(Scene.AboutWindow.gameObject.activeSelf);
            Player.Tap(Scene.Buttons["Close"]);
            Assert.False(Scene.SettingsWindow.gameObject.activeSelf || Scene.Windows.MainWindow.activeSelf);
            Player.Back();
            Player.Back();

            Assert.True(Player.Quit);
            var output = Output.ToString().Replace("\r", "");
            Assert.Contains("[url] mailto:feedback@studio.example?subject=Problem/Question/Suggestion/(v.1.0.0)&body=\n" +
                            "[url] market://details?id=com.example.minefieldrunxmaspro", output);
            Assert.Contains("[url] http://studio.example/privacy-policy/\n[url] http://studio.example/terms-of-use/\n" +
                            "[url] market://search?q=pub:Example Studio", output);
        }

        [Fact]
        public void TutorialHintComesAfterIdleStopsOnTouchAndComesAgainAfterNineSeconds()
        {
            StartGame();
            Player.Wait(3.4f);
            Assert.False(Scene.Help.Hint.activeSelf);
            Player.Wait(0.2f);
            Assert.True(Scene.Help.Hint.activeSelf);
            var hand = Scene.Help.Hand.localPosition;
            Player.Wait(0.3f);
            Assert.NotEqual(hand, Scene.Help.Hand.localPosition);

            Player.Down(0, 640, 600);
            Player.Up(0);
            AssertHintComesAgainNineSecondsLater();
        }

        private void AssertHintComesAgainNineSecondsLater()
        {
            Assert.False(Scene.Help.Hint.activeSelf);
            Player.Wait(8.9f);
            Assert.False(Scene.Help.Hint.activeSelf);
            Player.Wait(0.2f);
            Assert.True(Scene.Help.Hint.activeSelf);
        }

        [Fact]
        public void PauseButtonPressStopsTheHintUntilNineSecondsLater()
        {
            StartGame();
            Player.Wait(3.6f);
            Assert.True(Scene.Help.Hint.activeSelf);

            Player.Tap(Scene.Pause.gameObject);
            AssertHintComesAgainNineSecondsLater();
        }

        [Fact]
        public void BackgroundsAndButtonsLoadForTheScreenProfileAndPlusButtonBlinks()
        {
            StartGame(1920, 1080);

            var bgLeft = Scene.Main.BgLeft.TextureBg;
            Assert.Equal("Design/04_FullHD/Bg/Left", bgLeft.mainTexture.name);
            Assert.Equal(1200, bgLeft.height);
            Assert.Equal(1920 - 320, Scene.DragDrop.DragCollider.size.x);
            Assert.Equal(192, Scene.Buttons["Settings"].GetComponent<BoxCollider>().size.x);
            var plus = Scene.Buttons["AllApps"].GetComponent<UITexture>();
            Player.Wait(0.3f);
            Assert.False(plus.enabled);
            Player.Wait(0.2f);
            Assert.True(plus.enabled);
            var point = Player.ScreenPoint(plus.transform.position);
            Player.Down(0, point.x, point.y);
            Assert.Equal("Design/04_FullHD/Buttons/AllAppsPressed", plus.mainTexture.name);

            var missing = new GameObject("Missing").AddComponent<BgResizer>();
            missing.Path = "Bg/Missing";
            missing.RepeatMode = true;
            missing.IsStatic = true;
            missing.Depth = 2;
            Player.Frames(1);
            Assert.Equal(2, missing.TextureBg.depth);
            Assert.True(missing.gameObject.isStatic);
        }

        [Fact]
        public void PatternsWrapAndReseedSnowMinesElementsAndTree()
        {
            StartGame();
            var bottom = Scene.Main.PatternContainer.Bot;
            var snow = bottom.SnowContainer.transform.Children().Select(t => t.localPosition).ToArray();
            var mines = Scene.Main.MineContainer.ContainerBot;
            Assert.True(mines.Children().All(m => m.localPosition.x == -4000));

            while (bottom.transform.localPosition.y <= 0)
            {
                Stroke();
            }

            Assert.NotEqual(snow, bottom.SnowContainer.transform.Children().Select(t => t.localPosition).ToArray());
            Assert.True(mines.Children().All(m => m.localPosition.x != -4000));
            Assert.Single(Scene.Main.ElementsContainer.ContainerBot.Children(), e => e.localPosition.x != -4000);
        }

        [Fact]
        public void FpsLabelShowsFrameTime()
        {
            StartGame();
            Player.Frames(120);

            Assert.Equal(new[] {"16.7 ms (60 fps)"}, GUI.Labels);
        }

        [Fact]
        public void StoryboardPlaysEveryAnimationKindToItsEnd()
        {
            StartGame();
            var board = new GameObject("Board").AddComponent<Storyboard>();
            object last2 = null, last3 = null, last4 = null, lastQ = null;
            var lastD = 0f;
            var animations = new SimpleAnimationBase[]
            {
                new DoubleAnimation {From = 0, To = 2},
                new Vector2Animation {From = new Vector2(0, 0), To = new Vector2(1, 2)},
                new Vector3Animation {From = Vector3.zero, To = Vector3.one},
                new Vector4Animation {From = new Vector4(0, 0, 0, 0), To = new Vector4(1, 1, 1, 1)},
                new QuaternionAnimation {From = new Quaternion(0, 0, 0, 1), To = new Quaternion(0, 0, 1, 0)},
            };
            animations[0].Tick += v => lastD = (float) v;
            animations[1].Tick += v => last2 = v;
            animations[2].Tick += v => last3 = v;
            animations[3].Tick += v => last4 = v;
            animations[4].Tick += v => lastQ = v;
            foreach (var animation in animations)
            {
                animation.Duration = System.TimeSpan.FromMilliseconds(500);
                animation.EasingFunction = new CubicEase {EasingMode = EasingMode.EaseInOut};
                board.Children.Add(animation);
            }
            board.Begin();

            Player.Wait(0.25f);
            Assert.InRange(lastD, 0.9f, 1.1f);
            Player.Wait(0.4f);
            Assert.Equal(2f, lastD);
            Assert.Equal(new Vector2(1, 2), (Vector2) last2);
            Assert.Equal(Vector3.one, (Vector3) last3);
            Assert.Equal(1f, ((Vector4) last4).w);
            Assert.Equal(1f, ((Quaternion) lastQ).z);
            Assert.True(board == null);
        }

        [Fact]
        public void NumbersAreFormattedPaddedAndGroupedWithSpaces()
        {
            Assert.Equal("0042", StringFormating.FormatingInt(42, "{0:0000}"));
            Assert.Equal("1 234 567", StringFormating.FormatingValueSpace(1234567));
        }
    }

    internal static class TransformExtensions
    {
        public static System.Collections.Generic.IEnumerable<Transform> Children(this Transform transform)
        {
            for (var i = 0; i < transform.childCount; i++)
            {
                yield return transform.GetChild(i);
            }
        }
    }
}
