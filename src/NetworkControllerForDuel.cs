/*
 * Records incoming duel requests from server events and lets the game poll for each one once.
 */
namespace Briletro
{
    public class NetworkControllerForDuel
    {
        private bool isRequested;

        private int challengerId;

        public NetworkControllerForDuel()
        {
        }

        /// <summary>
        /// Read-once: returns true a single time per request, then resets the flag.
        /// </summary>
        public bool IsRequested()
        {
            if ( isRequested )
            {
                isRequested = false;
                return true;
            }
            return false;
        }

        public int GetChallengerId()
        {
            return challengerId;
        }

        public void OnRecvApplyPvPBattleEvent(ApplyPvPBattleEvent packet)
        {
            isRequested = true;
            challengerId = packet.ChallengerId;
        }

        public void OnRecvApplyPvPBattleInfoEvent(ApplyPvPBattleInfoEvent packet)
        {
            // 相手がログアウトしたりして決闘できなくなった
            if ( isRequested && packet.PvPReason != ApplyPvPBattleInfoReason.Success )
            {
                isRequested = false;
                challengerId = 0;
            }
        }
    }
}
