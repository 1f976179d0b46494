/*
 * Sets up one move for this line, from three fifths of the background height below centre to a
 * quarter above it, over 500 ms with AutoReverse set.
 */
using UnityEngine;

namespace Assets.Sources.Scripts.Rewind
{
    public class Lines_1_Animation : Lines_Animation
    {
        #region Implementation of Lines_Animation

        public override void Inited()
        {
            IndexAnimation = 0;
            Animations.Clear();
            var sizescreen = new Vector2(SizeScreenConfigurator.ScreenInfo.SizeBg.x, SizeScreenConfigurator.ScreenInfo.SizeBg.y);

            // With SizeBg.y at 540, this runs from y -324 to y 135.
            Animations.Add(new TypeLines()
            {
                From = new Vector3(0, -3*sizescreen.y/5, 0),
                To = new Vector3(0, sizescreen.y/4, 0),
                Time = 500,
                AutoReverse = true,
            });

            ShiftAnimation();
        }

        #endregion
    }
}
