/*
 * Press-once scene element whose press plays the ball effect through the sound controller.
 */
#region Using

using Assets.Sources.Scripts.Controll;
using UnityEngine;

#endregion

namespace Assets.Sources.Scripts.Elements
{
    public class ElementBall : ElementEvent
    {
        protected override void PlaySound()
        {
            MainController.Instance.SoundFxContoll.PlayBall();
        }
    }
}
