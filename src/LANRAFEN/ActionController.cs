/*
 * Turns UI button presses into game actions for whichever player holds the turn, as read from the
 * turn service. A successful action ends the turn through NextTurn. An InsufficientFundsException
 * instead spawns the "InsufficientFunds" prefab, and the turn does not end. Assassin and preacher
 * actions take two steps: the button opens a chooser panel and locks this panel's CanvasGroup. The
 * chosen enemy ID then arrives at DoAssassin or DoPreacher, which hide the panel and unlock the
 * group again.
 */
using UnityEngine;
using System;

namespace LANRAFEN
{
    public class ActionController : MonoBehaviour
    {

        /// <summary>
        /// Passed as the exclusive upper bound of the assassin roll, so 0 to 4 kills are rolled
        /// before they are capped by the rival's size.
        /// </summary>
        private const int ASSASSIN_MAX_KILLS = 5;

        /// <summary>
        /// Taken from the Client singleton in Start, so the handlers only work after Start has run.
        /// </summary>
        private Client client;

        /// <summary>
        /// Adds followers for the current player and ends the turn; this action has no cost check.
        /// </summary>
        public void OnBuyWorshiopersClicked()
        {
            client.playerService.GetMoreFollowers(client.turnService.currentPlayerTurn);
            client.turnService.NextTurn();
        }

        public void OnBuyPriestClicked()
        {
            // The loop exits after one successful call; a failure leaves through the early return,
            // so the turn is not advanced.
            bool end = true;
            while (end)
            {
                try {
                client.playerService.RecruitPriest(client.turnService.currentPlayerTurn);
                end = false;
                    
                } catch(InsufficientFundsException e)
                {
                    Console.WriteLine(e.StackTrace);
                    GameObject.Instantiate(Resources.Load("InsufficientFunds"), transform.position, Quaternion.identity);
                    return;
                }
            }
            client.turnService.NextTurn();
        }

        public void OnBuyAssasinClicked()
        {

            Debug.Log("Assassin Clicked");
            // Only opens the chooser; the attack itself happens when the chooser calls DoAssassin
            // with the picked ID.
            ChoosePlayerPanelAssasin.SetActive(true);
            gameObject.GetComponent<CanvasGroup>().interactable = false;
        }

        public void DoAssassin(int enemyID)
        {
            Debug.Log("Enemy Chosen -" + enemyID);
            Debug.Log("My ID Chosen -" + client.turnService.currentPlayerTurn);
            

            // Picking yourself does nothing, so the panel stays open and this group stays locked
            // until another ID is chosen.
            if(enemyID != client.turnService.currentPlayerTurn)
            {
                bool end = true;
                while (end)
                {
                    try
                    {
                        client.playerService.SendAssassin(enemyID, client.turnService.currentPlayerTurn, ASSASSIN_MAX_KILLS);
                        end = false;

                    }
                    catch (InsufficientFundsException e)
                    {
                        Console.WriteLine(e.StackTrace);
                        GameObject.Instantiate(Resources.Load("InsufficientFunds"), transform.position, Quaternion.identity);
                        // On failure the panel is closed and the group unlocked, so the player can
                        // pick another action in the same turn.
                        ChoosePlayerPanelAssasin.SetActive(false);
                        gameObject.GetComponent<CanvasGroup>().interactable = true;
                        return;
                    }
                }
                // The turn is advanced before the panel closes.
                client.turnService.NextTurn();
                ChoosePlayerPanelAssasin.SetActive(false);

                gameObject.GetComponent<CanvasGroup>().interactable = true;
            }
        }

        public void OnBuyPreacherClicked()
        {
            ChoosePlayerPanelPreacher.SetActive(true);
            gameObject.GetComponent<CanvasGroup>().interactable = false;
        }

        public void DoPreacher(int enemyID)
        {
            

            // Same self-target guard and failure handling as DoAssassin, using the preacher panel.
            if (enemyID != client.turnService.currentPlayerTurn)
            {
                bool end = true;
                while (end)
                {
                    try
                    {
                        client.playerService.SendPreacher(client.turnService.currentPlayerTurn, enemyID);
                        end = false;

                    }
                    catch (InsufficientFundsException e)
                    {
                        Console.WriteLine(e.StackTrace);
                        GameObject.Instantiate(Resources.Load("InsufficientFunds"), transform.position, Quaternion.identity);
                        ChoosePlayerPanelPreacher.SetActive(false);
                        gameObject.GetComponent<CanvasGroup>().interactable = true;
                        return;
                    }
                }
                client.turnService.NextTurn();
                ChoosePlayerPanelPreacher.SetActive(false);
                gameObject.GetComponent<CanvasGroup>().interactable = true;
            }
        }
        private void Start() {

            client = Client.instance;
        }

        public void OnBackButtonClicked()
        {
            // Quits the application rather than going back to a previous screen.
            Application.Quit();
        }

        public GameObject ChoosePlayerPanelAssasin;
        public GameObject ChoosePlayerPanelPreacher;
    }
}
