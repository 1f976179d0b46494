/*
 * Forwards setup, reset and scroll calls to the top pattern and then the bottom one; InitStart
 * passes true to the top pattern and false to the bottom.
 */
#region

using UnityEngine;

#endregion

namespace Assets.Sources.Scripts.Controll
{
    public class PatternsController : MonoBehaviour
    {
        public AnimationPattern Top;
        public AnimationPattern Bot;

        public void InitStart()
        {
            Top.InitStart(true);
            Bot.InitStart(false);
        }

        public void InitNewParam()
        {
            Top.InitNewParam();
            Bot.InitNewParam();
        }

        public void ShiftAnimation(Vector3 delta)
        {
            Top.Shift(delta);
            Bot.Shift(delta);
        }

        public void ShiftLoseAnimation(Vector3 delta)
        {
            Top.ShiftLose(delta);
            Bot.ShiftLose(delta);
        }
    }
}
