using GeneralScripts;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Keeps its object (the tutorial) in the scene only while the player's first game is on.
    /// </summary>
    public class FirstGameOnly : MonoBehaviour
    {
        private void Awake()
        {
            gameObject.SetActive(GameControlScript.Instance.Player.FirstGame);
        }
    }
}
