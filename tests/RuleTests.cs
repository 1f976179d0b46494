using System;
using System.IO;
using System.Linq;
using Assets.Sources.Scripts;
using Assets.Sources.Scripts.Animations;
using Assets.Sources.Scripts.Animations.EasingFunction;
using Assets.Sources.Scripts.Mine;
using Assets.Sources.Scripts.Record;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests : GameTest
    {
        [Theory]
        [InlineData(1280, 720, "HD", 1334, 800)]
        [InlineData(1279, 720, "Medium", 1136, 768)]
        [InlineData(1920, 1079, "HD", 1334, 800)]
        [InlineData(720, 1280, "HD", 800, 1334)]
        [InlineData(400, 300, "Low", 960, 540)]
        [InlineData(480, 320, "Low", 960, 540)]
        public void ScreenProfileIsTheLargestWhoseMinimumFitsBothSides(int width, int height, string profile, int bgWidth, int bgHeight)
        {
            SizeScreenConfigurator.SetScreenInfo(new Vector2(width, height));

            Assert.Equal(profile, SizeScreenConfigurator.ScreenInfo.Name);
            Assert.Equal(new Vector3(bgWidth, bgHeight, 0), SizeScreenConfigurator.ScreenInfo.SizeBg);
        }

        [Fact]
        public void LowProfileTurnsClippingOffAndShrinksTheField()
        {
            StartGame(480, 320);

            Assert.Equal(UIDrawCall.Clipping.None, Scene.Main.Panel.clipping);
            Assert.Equal(1 / 1.6f, Scene.Main.ContainerScale.transform.localScale.x, 4);
        }

        [Theory]
        [InlineData(999, "999")]
        [InlineData(1000, "1 000")]
        [InlineData(999999, "999 999")]
        [InlineData(1000000, "1 000 000")]
        [InlineData(1000000000, "1000000000")]
        [InlineData(-5000, "-5000")]
        public void ValueSpaceGroupsThousandsBelowOneBillion(int value, string expected)
        {
            Assert.Equal(expected, StringFormating.FormatingValueSpace(value));
        }

        [Fact]
        public void FormatingIntPadsToThreeDigitsByDefault()
        {
            Assert.Equal("007", StringFormating.FormatingInt(7));
        }

        [Theory]
        [InlineData(typeof(Linear), 0.5f, 0.5f)]
        [InlineData(typeof(QuadraticEase), 0.5f, 0.25f)]
        [InlineData(typeof(CubicEase), 0.5f, 0.125f)]
        [InlineData(typeof(QuarticEase), 0.5f, 0.0625f)]
        [InlineData(typeof(QuinticEase), 0.5f, 0.03125f)]
        [InlineData(typeof(SineEase), 0.5f, 0.29289f)]
        [InlineData(typeof(BackEase), 0.5f, -0.08770f)]
        [InlineData(typeof(CircleEase), 0.5f, 0.13397f)]
        [InlineData(typeof(ExponentialEase), 0.5f, 0.03125f)]
        [InlineData(typeof(ExponentialEase), 0f, 0f)]
        [InlineData(typeof(ElasticEase), 1f, 1f)]
        [InlineData(typeof(ElasticEase), 0.9f, -0.25f)]
        [InlineData(typeof(BounceEase), 0f, 0f)]
        [InlineData(typeof(BounceEase), 1f, 1f)]
        [InlineData(typeof(BounceEase), 0.5f, 0.234375f)]
        public void EasingCurvesEaseIn(Type curve, float time, float expected)
        {
            var easing = (EasingFunctionBase) Activator.CreateInstance(curve);

            Assert.Equal(expected, easing.FunctionAndMode(time), 4);
        }

        [Fact]
        public void PowerEaseUsesItsPower()
        {
            Assert.Equal(0.125f, new PowerEase {Power = 3}.FunctionAndMode(0.5f), 5);
        }

        [Theory]
        [InlineData(EasingMode.EaseOut, 0.25f, 0.4375f)]
        [InlineData(EasingMode.EaseInOut, 0.25f, 0.125f)]
        [InlineData(EasingMode.EaseInOut, 0.75f, 0.875f)]
        [InlineData(EasingMode.EaseOutIn, 0.25f, 0.375f)]
        [InlineData(EasingMode.EaseOutIn, 0.75f, 0.625f)]
        public void EasingModesShapeTheCurve(EasingMode mode, float time, float expected)
        {
            Assert.Equal(expected, new QuadraticEase {EasingMode = mode}.FunctionAndMode(time), 5);
        }

        private Storyboard Play(SimpleAnimationBase animation, Action<object> tick)
        {
            var board = new GameObject("Board").AddComponent<Storyboard>();
            animation.Duration = TimeSpan.FromMilliseconds(110);
            animation.EasingFunction = new Linear();
            animation.Tick += tick;
            board.Children.Add(animation);
            board.Begin();
            return board;
        }

        [Fact]
        public void AnimationEndsExactlyOnToAndCompletesItsStoryboard()
        {
            StartGame();
            var values = new System.Collections.Generic.List<float>();
            var completed = 0;
            var board = Play(new DoubleAnimation {From = 0, To = 1}, v => values.Add((float) v));
            board.Completed += (sender, e) => completed++;

            Player.Frames(10);

            Assert.Equal(1f, values.Last());
            Assert.Equal(values.OrderBy(v => v), values);
            Assert.Equal(1, completed);
            Assert.True(board == null);
        }

        [Fact]
        public void AutoReverseRunsBackOnceToFrom()
        {
            StartGame();
            var values = new System.Collections.Generic.List<Quaternion>();
            var board = Play(new QuaternionAnimation {From = new Quaternion(0, 0, 0, 1), To = new Quaternion(0, 0, 1, 0), AutoReverse = true},
                             v => values.Add((Quaternion) v));

            Player.Frames(30);

            Assert.Equal(1, values.Count(v => v.z == 1f));
            Assert.Equal(0f, values.Last().z);
            Assert.Equal(1f, values.Last().w);
            Assert.True(board == null);
        }

        [Fact]
        public void RepeatForeverKeepsReversing()
        {
            StartGame();
            var values = new System.Collections.Generic.List<float>();
            var board = Play(new DoubleAnimation {From = 0, To = 1, AutoReverse = true, RepeatForever = true}, v => values.Add((float) v));

            Player.Frames(60);

            Assert.True(board != null);
            Assert.True(values.Count(v => v == 1f) >= 4);
            Assert.True(values.Count(v => v == 0f) >= 4);
        }

        [Fact]
        public void BeginTimeDelaysTheFirstTick()
        {
            StartGame();
            var ticks = 0;
            Play(new Vector2Animation {From = new Vector2(0, 0), To = new Vector2(1, 1), BeginTime = TimeSpan.FromMilliseconds(200)}, v => ticks++);

            Player.Frames(11);
            Assert.Equal(0, ticks);
            Player.Frames(2);
            Assert.True(ticks > 0);
        }

        [Fact]
        public void StopEndsTheStoryboardWithoutCompleted()
        {
            StartGame();
            var completed = false;
            var board = Play(new Vector4Animation {From = new Vector4(0, 0, 0, 0), To = new Vector4(1, 1, 1, 1)}, v => { });
            board.Completed += (sender, e) => completed = true;

            board.Stop();
            Player.Frames(10);

            Assert.True(board == null);
            Assert.False(completed);
        }

        [Fact]
        public void TreeThresholdsAreStrictlyBelowTheRecord()
        {
            StartGame();
            var tree = Scene.Tree;

            Assert.Equal(string.Empty, tree.GetTreeSprite(25));
            Assert.Equal("Tree1", tree.GetTreeSprite(26));
            Assert.Equal("Tree2", tree.GetTreeSprite(150));
            Assert.Equal("Tree7", tree.GetTreeSprite(851));
            Assert.Equal(string.Empty, tree.GetTreeName(25));
            Assert.Equal("Superior", tree.GetTreeName(1000));
            Assert.Equal(15, tree.GetValueDistance(10));
            Assert.Equal(0, tree.GetValueDistance(25));
            Assert.Equal(0, tree.GetValueDistance(26));
        }

        [Fact]
        public void MusicVolumeFallsWithDistanceAndLocksAtTheEnds()
        {
            StartGame();
            var sounds = Scene.Main.SoundFxContoll;
            sounds.InitMusic();

            sounds.MusicVolumeByDistance(0);
            Assert.Equal(0.2f, sounds.MusicSource.volume, 5);
            sounds.MusicVolumeByDistance(-720);
            Assert.Equal(0.1f, sounds.MusicSource.volume, 5);
            sounds.MusicVolumeByDistance(1440);
            sounds.MusicVolumeByDistance(0);
            Assert.Equal(0.15f, sounds.MusicSource.volume, 5);

            sounds.InitMusic();
            sounds.MusicVolumeByDistance(1430);
            sounds.MusicVolumeByDistance(0);
            Assert.Equal(0.02f, sounds.MusicSource.volume, 5);
        }

        [Fact]
        public void RecordRowsAlternateSidesAndWrapAfterFour()
        {
            StartGame();
            var records = Scene.Main.RecordContainer;
            var rows = records.ContainerRecord.Children().Select(t => t.GetComponent<RecordInfo>()).ToArray();

            records.SetRecord("A");
            records.SetRecord("B");
            records.SetRecord("C", false, true);
            records.SetRecord("D");
            records.SetRecord("E");

            Assert.Equal("E", rows[0].LeftLabel.text);
            Assert.True(rows[0].BootLeft.enabled && !rows[0].BootRight.enabled);
            Assert.True(rows[1].RightLabel.gameObject.activeSelf && !rows[1].LeftLabel.gameObject.activeSelf);
            Assert.Equal("C", rows[2].LeftLabel.text);
            Assert.False(rows[2].BootLeft.enabled || rows[2].BootRight.enabled);
            Assert.Equal("D", rows[3].RightLabel.text);
        }

        [Fact]
        public void DragDeltaIsClampedAndOnlyOneFingerMovingDownScrolls()
        {
            StartGame();
            var bgBot = Scene.Main.BgBot.transform;
            Player.Down(0, 640, 700);

            Player.Move(0, 640, 600);
            Assert.Equal(-48 / ((0.001f + Example.Player.FrameTime) / Example.Player.FrameTime), bgBot.localPosition.y, 3);
            var y = bgBot.localPosition.y;
            Player.Move(0, 640, 650);
            Assert.Equal(y, bgBot.localPosition.y);
            Player.Down(2, 400, 700);
            Player.Move(0, 640, 620);
            Assert.Equal(y, bgBot.localPosition.y);
        }

        [Fact]
        public void RecordIsSavedOnlyWhenHigherAndAnUnreadableOneCountsAsZero()
        {
            File.WriteAllText(Path.Combine(DataPath, "PlayerPrefs.txt"), "KeyRecord abc\n");
            StartGame();
            Assert.Equal(0, Scene.Main.GetRecord());
            Assert.False(Scene.StartTree.enabled);

            Scene.Main.SetRecord(50);
            Scene.Main.SetRecord(20);

            Assert.Equal(50, Scene.Main.GetRecord());
            Assert.Equal("[88492B]Me[-]", Scene.Main.Leaders.AllUsers[50]);
            Assert.False(Scene.Main.Leaders.AllUsers.ContainsKey(20));
        }

        [Fact]
        public void MinesAreReArmedForTheNextRunAndHiddenWhenPlacedAnew()
        {
            StartGame();
            var mine = ClimbToMine();
            TouchBeside(mine);
            Press(mine);
            Player.Wait(3);

            Assert.True(UnityEngine.Object.FindObjectsOfType<MineInfo>().All(m => m.MineClicker.gameObject.activeSelf));
            Assert.False(Scene.Main.ExplosionStarted);
            Player.Back();
            while (mine.transform.localPosition.x == -4000)
            {
                Stroke();
            }
            Assert.False(mine.MineSprite.enabled);
        }

        [Fact]
        public void BackQuitsOnlyWithinTwoSecondsOfTheFirst()
        {
            StartGame();

            Player.Back();
            Player.Wait(2.1f);
            Player.Back();
            Assert.False(Player.Quit);
            Player.Back();
            Assert.True(Player.Quit);
        }
    }
}
