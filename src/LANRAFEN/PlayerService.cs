/*
 * Runs the game's actions on three players with IDs 1 to 3, all created in Start. Each action
 * finds players by ID with a LINQ query and First. An unknown ID therefore throws
 * InvalidOperationException. Costs are paid in followers, and an action that cannot be paid throws
 * InsufficientFundsException. TurnService calls StartTurn to pay income and IsLoser to record
 * eliminations in stillAlive.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

namespace LANRAFEN
{
    public class PlayerService : MonoBehaviour, IPlayerService
    {

        // The number of followers to cover the costs of each event
        public static int FollowersPerPriests = 4;
        /// <summary>
        /// Assassin cost in the attacker's followers.
        /// </summary>
        public static int FollowersPerAssassins = 1;
        /// <summary>
        /// Preacher cost in followers.
        /// </summary>
        public static int FollowersPerPreachers = 5;
        /// <summary>
        /// Base amount for GetMoreFollowers, multiplied by advantage + 1.
        /// </summary>
        public static int MoreFollowers = 5;

        public List<PlayerData> players;

        public static PlayerService instance;
        /// <summary>
        /// Tracks which IDs are still in play; IsLoser sets an entry to false and nothing here sets
        /// it back.
        /// </summary>
        private Dictionary<int, bool> stillAlive;

        void Awake()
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
            // Players and stillAlive are created here, so calls made before Start find them null.
            stillAlive = new Dictionary<int, bool>();
            stillAlive.Add(1, true);
            stillAlive.Add(2, true);
            stillAlive.Add(3, true);
            players = new List<PlayerData>();
            players.Add(new PlayerData(1));
            players.Add(new PlayerData(2));
            players.Add(new PlayerData(3));

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void SpecialAttack(int rivalID, int followersKilled)
        {
            (from p in players where p.GetPlayerID() == rivalID select p).First().KillFollowers(followersKilled);
        }

        public void Sacrifice(int playerID)
        {
            int playerNumberPriests = (from p in players where p.GetPlayerID() == playerID select p).First().GetPriests();
            int playerNumberPreachers = (from p in players where p.GetPlayerID() == playerID select p).First().GetPreacherList().Count;
            int playerAdvantage = (from p in players where p.GetPlayerID() == playerID select p).First().GetAdvantage();

            // Costs advantage + 2 of both preachers and priests; at advantage 0 that is 2 of each,
            // and the advantage then rises to 1.
            if(playerNumberPreachers >= (playerAdvantage + 2) && playerNumberPriests >= (playerAdvantage + 2))
            {
                (from p in players where p.GetPlayerID() == playerID select p).First().KillPreachers(playerAdvantage + 2);
                (from p in players where p.GetPlayerID() == playerID select p).First().KillPriests(playerAdvantage + 2);
                (from p in players where p.GetPlayerID() == playerID select p).First().levelUp();
            }
            else
            {
                throw new InsufficientFundsException();
            }
        }

        public void SendAssassin(int rivalID, int currentPlayerID, int maximumKills)
        {

            // Random.Range with ints excludes the upper bound, so with maximumKills 5 this rolls 0
            // to 4.
            int numAssassinated = UnityEngine.Random.Range(0, maximumKills);

            int rivalAdvantage = (from p in players where p.GetPlayerID() == rivalID select p).First().GetAdvantage();
            int rivalNumberFollowers = (from p in players where p.GetPlayerID() == rivalID select p).First().GetFollowers();
            int rivalNumberPriests = (from p in players where p.GetPlayerID() == rivalID select p).First().GetPriests();
            int rivalNumberPreachers = (from p in players where p.GetPlayerID() == rivalID select p).First().GetPreacherList().Count;

            int priestsKilled = 0;
            int preachersKilled = 0;
            int followersKilled = 0;


            // The parameter is reused as the rival's total units; the kill roll is capped by it
            // and it becomes the upper bound of each hit roll.
            maximumKills = rivalNumberFollowers + rivalNumberPreachers + rivalNumberPriests;

            numAssassinated = Math.Min(numAssassinated, maximumKills);
            
            // Checks the attacker's followers, since the attacker pays, before anything is killed.
            if((from p in players where p.GetPlayerID() == currentPlayerID select p).First().GetFollowers() < FollowersPerAssassins)
            {
                throw new InsufficientFundsException();
            }

            for (int i = 0; i < numAssassinated; i++)
            {

                // Each hit rolls from rivalAdvantage up to the total, and the range picks the
                // victim type. Take 10 followers, 2 priests and 1 preacher at advantage 0. Rolls
                // 0–9 hit followers, 10–11 hit priests and 12 hits a preacher. A higher advantage
                // raises the lower bound, so fewer rolls land on followers.
                int random = UnityEngine.Random.Range(rivalAdvantage, maximumKills);
                if(random < rivalNumberFollowers)
                {
                    followersKilled++;
                } else if( rivalNumberPriests > 0 && random < rivalNumberFollowers + rivalNumberPriests)
                {
                    priestsKilled++;
                }
                else if (rivalNumberPreachers > 0)
                {
                    preachersKilled++;
                }

            }

            (from p in players where p.GetPlayerID() == rivalID select p).First().KillFollowers(followersKilled);
            (from p in players where p.GetPlayerID() == rivalID select p).First().KillPriests(Math.Min(priestsKilled, rivalNumberPriests));
            (from p in players where p.GetPlayerID() == rivalID select p).First().KillPreachers(Math.Min(preachersKilled, rivalNumberPreachers));
            (from p in players where p.GetPlayerID() == currentPlayerID select p).First().KillFollowers(FollowersPerAssassins);
            
        }
        public void RecruitPriest(int recruiterID)
        {
            // The check happens before any change, so a failed recruit leaves the player
            // untouched.
            if( (from p in players where p.GetPlayerID() == recruiterID select p).First().GetFollowers() < FollowersPerPriests)
            {
                throw new InsufficientFundsException();
            }
            (from p in players where p.GetPlayerID() == recruiterID select p).First().KillFollowers(FollowersPerPriests);
            (from p in players where p.GetPlayerID() == recruiterID select p).First().AddPriest();
        }

        public void SendPreacher(int currentPlayerID, int rivalID)
        {
            if ((from p in players where p.GetPlayerID() == currentPlayerID select p).First().GetFollowers() < FollowersPerPreachers)
            {
                throw new InsufficientFundsException();
            }
            (from p in players where p.GetPlayerID() == currentPlayerID select p).First().KillFollowers(FollowersPerPreachers);
            (from p in players where p.GetPlayerID() == currentPlayerID select p).First().AddPreacher(rivalID);
        }

        public void GetMoreFollowers(int playerID)
        {
            // Pays MoreFollowers × (advantage + 1): 5 at advantage 0, 10 at advantage 1.
            int playerAdvantage = (from p in players
                              where p.GetPlayerID() == playerID
                              select p).First().GetAdvantage();
            (from p in players where p.GetPlayerID() == playerID select p).First().AddFollowers(MoreFollowers * (playerAdvantage + 1));

        }

        /// <summary>
        /// Pays turn income for the player. Base income comes from AddFollowers. Each priest yields
        /// advantage + 1. Each preacher moves advantage + 1 followers from its target rival to this
        /// player. At advantage 1 with 2 priests and preachers [2, 2], the player gains 2 + 4 + 4 =
        /// 10 and player 2 loses 4.
        /// </summary>
        public void StartTurn(int playerID)
        {
            (from p in players where p.GetPlayerID() == playerID select p).First().AddFollowers();
            int numberOfFollowers = 0;
            int priests = (from p in players where p.GetPlayerID() == playerID select p).First().GetPriests();
            List<int> preachers = (from p in players where p.GetPlayerID() == playerID select p).First().GetPreacherList();

            int playerAdvantage = (from p in players where p.GetPlayerID() == playerID select p).First().GetAdvantage();

            numberOfFollowers += priests * (playerAdvantage + 1);

            foreach(int preacher in preachers)
            {
                numberOfFollowers += playerAdvantage + 1;
                (from p in players where p.GetPlayerID() == preacher select p).First().KillFollowers(playerAdvantage+1);
            }

            (from p in players where p.GetPlayerID() == playerID select p).First().AddFollowers(numberOfFollowers);
        }

        public bool IsLoser(int playerID)
        {
            // PlayerData.IsLoser also turns on that player's loss marker in the UI.
            bool loser = (from p in players where p.GetPlayerID() == playerID select p).First().IsLoser();
            if (loser)
            {
                stillAlive[playerID] = false;
            }
            return loser;
        } 

        public bool IsStillAlive(int playerID)
        {
            // Throws KeyNotFoundException for IDs other than 1 to 3.
            return stillAlive[playerID];
        }
    }
}
