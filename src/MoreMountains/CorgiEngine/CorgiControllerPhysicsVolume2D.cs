/*
 * Holds controller and behavior parameter sets as public fields; it has no logic of its own.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{		
	public class CorgiControllerPhysicsVolume2D : MonoBehaviour 
	{
		public CorgiControllerParameters ControllerParameters;
        public CharacterBehaviorParameters BehaviorParameters;   
    }
}
