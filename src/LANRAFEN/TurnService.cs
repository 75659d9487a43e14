/*
 * Holds the singleton turn counter, which cycles through players 1, 2 and 3. NextTurn first checks
 * every player for a loss. It then advances the counter and pays the new player's turn income
 * through PlayerService.
 */
using UnityEngine;

namespace LANRAFEN
{
    public class TurnService : MonoBehaviour
    {

        public int currentPlayerTurn;
        public static TurnService instance;


        private void Awake()
        {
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
            // Player 1 always moves first.
            currentPlayerTurn = 1;

        }
        public void NextTurn()
        {
            // Losses are checked before advancing, using the state left by the action that just
            // ended the turn.
            CheckForLosers();

            if (this.currentPlayerTurn != 3)
            {
                this.currentPlayerTurn++;
            }
            else
            {
                this.currentPlayerTurn = 1;
            }
            // Income is paid when the turn starts, so the new player sees it before acting.
            PlayerService.instance.StartTurn(this.currentPlayerTurn);
        }

        private void CheckForLosers()
        {
            for(int i = 1; i < 4; i++)
            {
                // The result is ignored; the call is made for its effects on stillAlive and the
                // loss markers.
                PlayerService.instance.IsLoser(i);
            }
        }


    }
}
