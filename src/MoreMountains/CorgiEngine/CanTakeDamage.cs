using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// This interface is meant to be implemented by any element susceptible to be damage, for example the Player's CharacterHealth component.
    /// </summary>
    public interface CanTakeDamage
    {
        /// <summary>
        /// Implements this method to to capture incoming damage and react to it accordingly
        /// </summary>
        void TakeDamage(int damage, GameObject instigator);
    }
}
