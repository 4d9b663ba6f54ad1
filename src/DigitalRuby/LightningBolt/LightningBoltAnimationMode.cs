using System;
using UnityEngine;

namespace DigitalRuby.LightningBolt
{
    
    /// <summary>
    /// Lightning bolt animation mode
    /// </summary>
    public enum LightningBoltAnimationMode
    {
        /// <summary>
        /// No animation
        /// </summary>
        None,

        /// <summary>
        /// Interpolate with random points
        /// </summary>
        Random,

        /// <summary>
        /// Loop frames from start to finish constantly, then repeat
        /// </summary>
        Loop,

        /// <summary>
        /// Loop frames from start to finish and then backwards constantly
        /// </summary>
        PingPong
    }
}
