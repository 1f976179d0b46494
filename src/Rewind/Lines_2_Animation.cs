/*
 * Builds a two-step path for this line. A 250 ms climb goes from three quarters below centre to
 * three fifths below, then a 500 ms sweep goes up to three fifths above. ShiftAnimation chains the
 * steps.
 */
using UnityEngine;

namespace Assets.Sources.Scripts.Rewind
{
    public class Lines_2_Animation : Lines_Animation
    {
        #region Implementation of Lines_Animation

        public override void Inited()
        {
            IndexAnimation = 0;
            Animations.Clear();
            var sizescreen = new Vector2(SizeScreenConfigurator.ScreenInfo.SizeBg.x, SizeScreenConfigurator.ScreenInfo.SizeBg.y);

            // With SizeBg.y at 540, the path runs from y -405 to -324, then from -324 to 324.
            Animations.Add(new TypeLines()
            {
                From = new Vector3(0, -3*sizescreen.y/4, 0),
                To = new Vector3(0, -3*sizescreen.y/5, 0),
                Time = 250,
            });
            Animations.Add(new TypeLines()
            {
                From = new Vector3(0, -3*sizescreen.y/5, 0),
                To = new Vector3(0, 3*sizescreen.y/5, 0),
                Time = 500,
            });

            ShiftAnimation();
        }

        #endregion
    }
}
