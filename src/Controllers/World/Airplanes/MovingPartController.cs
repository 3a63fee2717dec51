/*
 * Rotates one part about a single local axis between ClosedAngle and OpenedAngle over a given
 * time. Open and Close each stop any running motion before starting a new coroutine, so the latest
 * call wins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Controllers.World.Airplanes
{
    public class MovingPartController : MonoBehaviour
    {
        public MoveOnAxis RotationAxis;
        public float OpenedAngle;
        public float ClosedAngle;
        Transform _cachedTransform;
        private Coroutine _openCloseCoroutine;


        private void Awake()
        {
            _cachedTransform = transform;
        }
        public void Open(float openingTime)
        {
            CloseCurrentCoroutine();
            _openCloseCoroutine = StartCoroutine(OpenCloseCoroutine(openingTime, true));
        }

        public void Close(float openingTime)
        {
            CloseCurrentCoroutine();
            _openCloseCoroutine = StartCoroutine(OpenCloseCoroutine(openingTime, false));
        }

        private void CloseCurrentCoroutine()
        {
            if (_openCloseCoroutine != null)
            {
                StopCoroutine(_openCloseCoroutine);
                _openCloseCoroutine = null;
            }
        }

        private IEnumerator OpenCloseCoroutine(float openingTime, bool isOpening)
        {
            float currentTime = 0;
            // An openingTime of 0 or less skips the loop, so the part does not move at all.
            while (currentTime < openingTime)
            {
                currentTime += Time.deltaTime;
                // Clamping makes the final frame land exactly on the target angle; e.g. with 2 s
                // requested and frames summing to 2.01 s, the last step uses a ratio of exactly 1.
                if (currentTime > openingTime)
                {
                    currentTime = openingTime;
                }
                float moveToAngle = 0;
                // Motion always starts from the far end angle, not from where the part currently
                // is. Calling Open halfway through a Close jumps the part back to ClosedAngle
                // first.
                if (isOpening)
                {
                    moveToAngle = Mathf.Lerp(ClosedAngle, OpenedAngle, currentTime/openingTime);
                } else
                {
                    moveToAngle = Mathf.Lerp(OpenedAngle, ClosedAngle, currentTime/openingTime);
                }
                
                // Only the chosen axis is overwritten and the other two Euler components are kept.
                // For any other RotationAxis value the rotation is left unchanged.
                Vector3 rot = _cachedTransform.localEulerAngles;
                if (RotationAxis == MoveOnAxis.X)
                {
                    rot.x = moveToAngle;
                }
                else if (RotationAxis == MoveOnAxis.Y)
                {
                    rot.y = moveToAngle;
                }
                else if (RotationAxis == MoveOnAxis.Z)
                {
                    rot.z = moveToAngle;
                }

                _cachedTransform.localEulerAngles = rot;
                 yield return new WaitForEndOfFrame();
            }
        }
    }
}
