using UnityEngine;

namespace Controllers.Characters.PlayerControllers
{
    /// <summary>
    /// Moves the player's CharacterController every frame from the stick: walking or running, turning, jumping
    /// and falling.
    /// </summary>
    public class PlayerMovementController : MonoBehaviour
    {
        public const float WalkSpeed = 4f;
        public const float RunSpeed = 8f;
        public const float Gravity = 40f;

        public PlayerLockState LockState;
        public bool InWaterMode;

        public bool IsRunning { get; private set; }

        public CharacterController CharacterController { get; private set; }

        private Vector2 _moveInput;
        private float _verticalSpeed;

        private void Awake()
        {
            CharacterController = GetComponent<CharacterController>();
        }

        /// <summary>
        /// y is forward and x sideways, each up to 1 of the walking or running speed.
        /// </summary>
        public void OnPlayerMove(Vector2 velocity)
        {
            _moveInput = velocity;
        }

        /// <summary>
        /// x of 1 turns the player once around.
        /// </summary>
        public void OnRotation(Vector2 rotation)
        {
            Vector3 angles = transform.localEulerAngles;
            angles.y += rotation.x * 360f;
            transform.localEulerAngles = angles;
        }

        public void OnPlayerJump(float speed)
        {
            _verticalSpeed = speed;
        }

        public void SetRunMode(bool isRunning)
        {
            IsRunning = isRunning;
        }

        private void Update()
        {
            _verticalSpeed -= Gravity * Time.deltaTime;
            Vector3 move = transform.rotation * new Vector3(_moveInput.x, 0f, _moveInput.y) * (IsRunning ? RunSpeed : WalkSpeed);
            CharacterController.Move((move + Vector3.up * _verticalSpeed) * Time.deltaTime);
            if (CharacterController.isGrounded && _verticalSpeed < 0f)
            {
                _verticalSpeed = 0f;
            }
        }
    }
}
