using Assets.Sources.Scripts.Controll;
using UnityEngine;

namespace Assets.Sources.Scripts.Buttons
{
   public class ButtonPause : MonoBehaviour
   {
       /// <summary>
       /// NGUI calls this on press and release. Acting only on press-down fires once per touch.
       /// </summary>
       private void OnPress(bool isPressed)
       {
           if (isPressed)
           {
               MainController.Instance.OnClickScreenEvent();
           }
       }        
   }
}
