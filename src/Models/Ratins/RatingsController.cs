using UnityEngine;

namespace Models.Ratins
{
    /// <summary>
    /// Asks the player for a rating of the game.
    /// </summary>
    public class RatingsController : MonoBehaviour
    {
        private Controllers.GameManager _gameManager;

        public void Init(Controllers.GameManager gameManager)
        {
            _gameManager = gameManager;
        }
    }
}
