/*
 * Shared entry point for UI scripts, held in a static singleton. It gives them the turn and player
 * services.
 */
using UnityEngine;

namespace LANRAFEN
{
    public class Client : MonoBehaviour
    {
        public int currentPlayerTurn;
        public static Client instance;
        public TurnService turnService;
        public PlayerService playerService;

        private void Awake()
        {
            // A second instance logs an error and leaves the first as the singleton.
            if (instance != null)
            {
                Debug.LogError("Singleton violation");
                return;
            }
            instance = this;
        }

        // Use this for initialization
        void Start()
        {
            // The services assign their instances in Awake, which runs before any Start, so these
            // references are set by now.
            turnService = TurnService.instance;
            playerService = PlayerService.instance;
        }


    }
}
