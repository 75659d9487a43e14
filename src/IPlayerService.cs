/*
 * Contract for game actions between players, named by integer IDs: attacks, sacrifice, recruiting,
 * and checks on whether a player has lost.
 */
using UnityEngine;

public interface IPlayerService
{
    void SpecialAttack(int rivalID, int followersKilled);
    void Sacrifice(int playerID);
    void SendAssassin(int rivalID, int currentPlayerID, int maximumKills);
    void SendPreacher(int currentPlayerID, int rivalID);
    void RecruitPriest(int recruiterID);
    bool IsLoser(int playerID);
    bool IsStillAlive(int playerID);


}
