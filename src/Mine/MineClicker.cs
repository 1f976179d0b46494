using System;
using UnityEngine;

namespace Assets.Sources.Scripts.Mine
{
    /// <summary>
    /// The mine's touch area. A press raises OnPressEvent with the mine's world position once; the
    /// clicker stays off until MinesController turns it on for the next run.
    /// </summary>
    public class MineClicker : MonoBehaviour
    {
        public BoxCollider MineCollider;
        public Action<Vector3> OnPressEvent;

        private void OnPress(bool press)
        {
            if (press && OnPressEvent != null)
            {
                gameObject.SetActive(false);
                OnPressEvent(transform.position);
            }
        }
    }
}
