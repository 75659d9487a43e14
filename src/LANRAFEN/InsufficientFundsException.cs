/*
 * Thrown by player actions when the player cannot pay the cost.
 */
using UnityEngine;
using System;

namespace LANRAFEN
{
    public class InsufficientFundsException : Exception
    {
        public InsufficientFundsException()
        {

        }
    }
}
