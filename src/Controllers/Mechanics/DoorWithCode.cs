using System.Collections.Generic;
using Controllers.Characters.PlayerControllers;
using Models.Interactive.Interfaces;
using UnityEngine;

namespace Controllers.Mechanics
{
    /// <summary>
    /// A door that opens with its password, entered on the code dialog that using it opens. A door that is also
    /// a teleport leads to its TeleportToScene's scene.
    /// </summary>
    public class DoorWithCode : MonoBehaviour, IBaseInteractive
    {
        public string Password;

        public bool IsOpen { get; private set; }

        public int PasswordLength => Password.Length;

        private void Awake()
        {
            GetComponent<TeleportToScene>()?.Init(GameManager.Instance);
        }

        public void Open()
        {
            IsOpen = true;
        }

        public void Close()
        {
            IsOpen = false;
        }

        public bool Use(PlayerViewController pvc = null)
        {
            var showParams = new Dictionary<string, object> { { "door", this } };
            if (GetComponent<TeleportToScene>() != null)
            {
                showParams["ImTeleport"] = true;
            }
            GameManager.Instance.DisplayManager.ShowDialogView("DoorWithCodeDialog", showParams);
            return true;
        }
    }
}
