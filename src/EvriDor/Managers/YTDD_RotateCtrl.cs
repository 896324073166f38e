/*
 * Turns the tower ("Platform") about the world Y axis with the player's horizontal drag, while a
 * run is being played. This is the only control of the game: the ball itself only bounces.
 */
using UnityEngine;

namespace EvriDor.Managers
{
    public class YTDD_RotateCtrl : MonoBehaviour
    {
        /// <summary>
        /// Degrees turned per pixel of horizontal drag.
        /// </summary>
        public float rotateSpeed = 0.4f;

        private float lastPointerX;

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                lastPointerX = Input.mousePosition.x;
            }
            if (!Input.GetMouseButton(0))
            {
                return;
            }
            float deltaX = Input.mousePosition.x - lastPointerX;
            lastPointerX = Input.mousePosition.x;
            if (WSingleton<YTDD_GameController>.Instance.CurGameState == YTDD_GameController.GameState.Playing)
            {
                // Dragging to the right turns the front of the tower to the right.
                transform.Rotate(Vector3.up, -deltaX * rotateSpeed, Space.World);
            }
        }
    }
}
