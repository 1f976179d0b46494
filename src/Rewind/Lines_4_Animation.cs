/*
 * Builds a five-step path for this line, 830 ms in total. It climbs from three quarters below
 * centre to a sixth below, wobbles between a quarter and a fifth below, then falls back to three
 * fifths below.
 */
using UnityEngine;

namespace Assets.Sources.Scripts.Rewind
{
    public class Lines_4_Animation : Lines_Animation
    {
        #region Implementation of Lines_Animation

        public override void Inited()
        {
            // Resetting the index and clearing the list lets Inited run again, as on each rewind,
            // without adding steps to the previous run's list.
            IndexAnimation = 0;
            Animations.Clear();
            var sizescreen = new Vector2(SizeScreenConfigurator.ScreenInfo.SizeBg.x, SizeScreenConfigurator.ScreenInfo.SizeBg.y);

            Animations.Add(new TypeLines()
            {
                From = new Vector3(0, -3 * sizescreen.y / 4, 0),
                To = new Vector3(0, -3 * sizescreen.y / 5, 0),
                Time = 330,
            });

            Animations.Add(new TypeLines()
            {
                From = new Vector3(0, -3 * sizescreen.y / 5, 0),
                To = new Vector3(0, -sizescreen.y / 6, 0),
                Time = 200,
            });

            // With SizeBg.y at 540, the waypoints are y -405, -324, -90, -135, -108 and -324.
            Animations.Add(new TypeLines()
            {
                From = new Vector3(0, -sizescreen.y / 6, 0),
                To = new Vector3(0, -sizescreen.y / 4, 0),
                Time = 75,
            });

            Animations.Add(new TypeLines()
            {                
                From = new Vector3(0, -sizescreen.y / 4, 0),
                To = new Vector3(0, -sizescreen.y / 5, 0),
                Time = 75,
            });

            Animations.Add(new TypeLines()
            {
                From = new Vector3(0, -sizescreen.y / 5, 0),
                To = new Vector3(0, -3 * sizescreen.y / 5, 0),
                Time = 150,
            });

            ShiftAnimation();
        }

        #endregion
    }
}
