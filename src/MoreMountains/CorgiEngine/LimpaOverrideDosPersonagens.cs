/*
 * When Acionar is called, clears the override parameter sets on both the behavior and the
 * controller of each character listed in LevelManager's PersonagensInstanciados.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	public class LimpaOverrideDosPersonagens : MonoBehaviour {

		public void Acionar(){
			foreach (CharacterBehavior Personagem in LevelManager.Instance.PersonagensInstanciados) {
				Personagem._overrideBehaviorParameters = null;
				Personagem._controller._overrideParameters = null;
			}
		}
		
	}
}
