using UnityEngine;

namespace Models.Achievements
{
    /// <summary>
    /// Reports the player's achievements to the social platform.
    /// </summary>
    public class AchievementsController : MonoBehaviour
    {
        private Controllers.GameManager _gameManager;

        public void Init(Controllers.GameManager gameManager)
        {
            _gameManager = gameManager;
        }
    }
}
