using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// This interface is meant to be implemented by any entity expecting to be notified when the player respawns in a checkpoint 
    /// Listeners implementing it will receive a notification in their OnPlayerRespawnInThisCheckpoint() lsitener method.
    /// </summary>
    public interface IPlayerRespawnListener
    {
        /// <summary>
        /// What happens when the player respawns in a checkpoint
        /// </summary>
        /// <param name="checkpoint">The checkpoint in which the player has just respawned.</param>
        /// <param name="player">The player.</param>
        void onPlayerRespawnInThisCheckpoint(CheckPoint checkpoint, CharacterBehavior player);
    }
}
