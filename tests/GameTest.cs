using System;
using System.IO;
using System.Linq;
using Assets.Sources.Scripts.Elements;
using Assets.Sources.Scripts.Mine;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A fresh run of the game for each test, with its own PlayerPrefs and leaderboard files and the
    /// engine's printing captured.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        private readonly TextWriter _console = Console.Out;
        protected readonly StringWriter Output = new StringWriter();
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        protected Player Player;

        protected GameTest()
        {
            Directory.CreateDirectory(DataPath);
            Console.SetOut(Output);
        }

        protected Scene Scene
        {
            get { return Player.Scene; }
        }

        protected void StartGame(int width = 1280, int height = 720)
        {
            Player = Player.Start(width, height, DataPath, 7);
        }

        protected int Score
        {
            get { return Scene.GameScore.text == string.Empty ? 0 : int.Parse(Scene.GameScore.text); }
        }

        protected static bool IsFree(float x, float y, Collider expected)
        {
            RaycastHit hit;
            return Physics.Raycast(UICamera.mainCamera.ScreenPointToRay(new Vector2(x, y)), out hit) && hit.collider == expected;
        }

        /// <summary>
        /// A finger down on the field and dragged down 520 pixels, on a column where nothing else
        /// takes the touch.
        /// </summary>
        protected void Stroke()
        {
            var x = Enumerable.Range(2, 18).Select(i => i * 60f)
                              .First(c => Enumerable.Range(0, 14).All(i => IsFree(c, 700 - i * 40, Scene.DragDrop.DragCollider)));
            Player.Down(0, x, 700);
            for (var y = 660; y >= 180; y -= 40)
            {
                Player.Move(0, x, y);
            }
            Player.Up(0);
        }

        protected void ClimbTo(int score)
        {
            for (var strokes = 0; Score < score; strokes++)
            {
                Assert.True(strokes < 100, "the climb does not go on");
                Stroke();
            }
        }

        /// <summary>
        /// Climbs until an armed mine is on the screen.
        /// </summary>
        protected MineInfo ClimbToMine()
        {
            for (var strokes = 0; strokes < 100; strokes++)
            {
                var mine = OnScreen(UnityEngine.Object.FindObjectsOfType<MineInfo>().Where(m => m.MineClicker.gameObject.activeSelf));
                if (mine != null)
                {
                    return mine;
                }
                Stroke();
            }
            throw new InvalidOperationException("no mine came");
        }

        protected ElementEvent ClimbToElement()
        {
            for (var strokes = 0; strokes < 100; strokes++)
            {
                var element = OnScreen(UnityEngine.Object.FindObjectsOfType<ElementEvent>());
                if (element != null)
                {
                    return element;
                }
                Stroke();
            }
            throw new InvalidOperationException("no element came");
        }

        private static T OnScreen<T>(System.Collections.Generic.IEnumerable<T> items) where T : Component
        {
            return items.FirstOrDefault(i =>
            {
                var point = Player.ScreenPoint(i.transform.position);
                return point.x > 100 && point.x < Screen.width - 200 && point.y > 100 && point.y < Screen.height - 150;
            });
        }

        /// <summary>
        /// A touch 100 pixels beside a mine, near enough to reveal it and off its collider.
        /// </summary>
        protected void TouchBeside(MineInfo mine)
        {
            var point = Player.ScreenPoint(mine.transform.position);
            Player.Down(0, point.x + 100 * (point.x < 640 ? 1 : -1), point.y);
            Player.Up(0);
        }

        protected void Press(Component target)
        {
            Player.Tap(target.gameObject);
        }

        protected void LoseOnMine()
        {
            Press(ClimbToMine());
            Player.Wait(3);
        }

        public void Dispose()
        {
            Console.SetOut(_console);
            Directory.Delete(DataPath, true);
        }
    }
}
