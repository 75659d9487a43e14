/*
 * Holds one player's resources and writes each change to a UI text label. Followers are the
 * currency. Priests are stored as a count. Preachers are a list of rival IDs, one entry per
 * preacher. Advantage scales income and costs elsewhere. Every instance writes to the same named
 * labels, found with GameObject.Find.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace LANRAFEN
{
    public class PlayerData : MonoBehaviour, IPlayer
    {

        public int playerID;
        public int followersNumber;
        public int priestNumber;
        public List<int> preachers;
        public int advantage;

        /// <summary>
        /// Starts a player with 10 followers and no priests or preachers; advantage keeps its
        /// default of 0.
        /// </summary>
        public PlayerData(int id) {

            followersNumber = 10;
            priestNumber = 0;
            preachers = new List<int>();
            playerID = id;

        }

        public int GetPlayerID()
        {
            return playerID;
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public int GetAdvantage()
        {
            return advantage;
        }

        /// <summary>
        /// Raises the advantage level by one, which scales income and sacrifice cost in
        /// PlayerService.
        /// </summary>
        public void levelUp()
        {
            advantage++;
        }


        public void KillFollowers(int killed)
        {
            // Not clamped, so followersNumber can drop below zero.
            followersNumber -= killed;
            GameObject.Find("TF_FollowerNumber").GetComponent<Text>().text = followersNumber.ToString();
        }

        public void KillPriests(int killed)
        {
            priestNumber -= killed;
            GameObject.Find("TF_PriestNumber").GetComponent<Text>().text = priestNumber.ToString();
        }

        public void KillPreachers(int killed)
        {
            // Removes preachers from the front of the list; RemoveRange throws if killed is larger
            // than the list's Count.
            preachers.RemoveRange(0, killed);
            
            GameObject.Find("TF_PreacherNumber").GetComponent<Text>().text = preachers.Count.ToString();
        }

        public int GetFollowers()
        {
            return followersNumber;
        }

        public void AddFollowers()
        {
            // Base income per turn is advantage + 1, for example 2 followers at advantage 1.
            followersNumber += advantage + 1;
            GameObject.Find("TF_FollowerNumber").GetComponent<Text>().text = followersNumber.ToString();
        }

        public void AddFollowers(int followers)
        {
            followersNumber += followers;
            GameObject.Find("TF_FollowerNumber").GetComponent<Text>().text = followersNumber.ToString();
        }

        public int GetPriests()
        {
            return priestNumber;
        }

        public int GetPreachers()
        {
            return preachers.Count;
        }

        public void AddPreacher(int rivalID)
        {
            preachers.Add(rivalID);
            GameObject.Find("TF_PreacherNumber").GetComponent<Text>().text = preachers.Count.ToString();
        }

        public void AddPriest()
        {
            priestNumber++;
            GameObject.Find("TF_PriestNumber").GetComponent<Text>().text = priestNumber.ToString();
        }

        public List<int> GetPreacherList()
        {
            // Returns the live list, so callers that change it change this player's preachers.
            return preachers;
        }

        public bool IsLoser()
        {
            // The player has lost when followers, preachers and priests add up to zero or less;
            // negative followers can outweigh remaining units.
            bool loser = followersNumber + preachers.Count + priestNumber <= 0;
            if (loser) {
                // Shows the loss marker for the player: XF for 1, XI for 2, XT for 3.
                if (playerID == 1)
                {
                    GameObject.Find("XF").GetComponent<Text>().enabled = true;
                }
                else if (playerID == 2)
                {
                    GameObject.Find("XI").GetComponent<Text>().enabled = true;
                }
                else if (playerID == 3)
                {
                    GameObject.Find("XT").GetComponent<Text>().enabled = true;
                }
            }
                
            return  loser;
        }
    }
}
