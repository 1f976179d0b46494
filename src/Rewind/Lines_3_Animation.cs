/*
 * Builds a five-step path for this line, 1000 ms in total. It rises to the centre and dips
 * slightly, then climbs past the centre to three fifths of the background height above it.
 */
using UnityEngine;

namespace Assets.Sources.Scripts.Rewind
{
    public class Lines_3_Animation : Lines_Animation
    {
        #region Implementation of Lines_Animation

        public override void Inited()
        {
            IndexAnimation = 0;
            Animations.Clear();
            // The background height is read at call time. SetScreenInfo must have run before
            // Inited, or ScreenInfo still holds its default SizeBg and every offset is zero.
            var sizescreen = new Vector2(SizeScreenConfigurator.ScreenInfo.SizeBg.x, SizeScreenConfigurator.ScreenInfo.SizeBg.y);

            Animations.Add(new TypeLines()
            {
                From = new Vector3(0, -3 * sizescreen.y / 5, 0),
                To = Vector3.zero,
                Time = 300,
            });

            // With SizeBg.y at 540, the waypoints are y -324, 0, -54, 54, 67.5 and 324.
            Animations.Add(new TypeLines()
            {
                From = Vector3.zero,
                To = new Vector3(0, -sizescreen.y / 10, 0),
                Time = 150,
            });

            Animations.Add(new TypeLines()
            {
                From = new Vector3(0, -sizescreen.y / 10, 0),
                To = new Vector3(0, sizescreen.y / 10, 0),
                Time = 150,
            });

            Animations.Add(new TypeLines()
            {                
                From = new Vector3(0, sizescreen.y / 10, 0),
                To = new Vector3(0, sizescreen.y / 8, 0),
                Time = 150,
            });

            Animations.Add(new TypeLines()
            {
                From = new Vector3(0, sizescreen.y / 8, 0),
                To = new Vector3(0, 3 * sizescreen.y / 5, 0),
                Time = 250,
            });

            ShiftAnimation();
        }

        #endregion
    }
}
