/*
 * A character whose Shot fires through AtiraFatiaLimao and plays a shot animation. AnimacaoAtirar
 * raises the "outros" and "atirar" flags, and ShotWaitAnimationEnd clears them once the current
 * clip has run its length.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine.UI;

namespace MoreMountains.CorgiEngine
{
	public class CharacterBehaviorLimao: CharacterBehavior
	{
        public AtiraFatiaLimao _Atirar;
        

        public override void Shot()
        {
            //Primeiro verificando os requisitos para atirar
            if (!Permissions.ShootEnabled)
            {
                return;
            }
            if (_Atirar == null) {
                // Fetched on the first shot and kept. Nothing fires while ShootEnabled is off or
                // PodeAtirar is false.
                _Atirar = this.GetComponent<AtiraFatiaLimao>();
            }
            //Segundo atirando
                if (_Atirar.PodeAtirar) {
                    _Atirar.Atirar();
                AnimacaoAtirar();
                }
        }

        public void AnimacaoAtirar() {

            _animator.SetBool("outros", true);
            _animator.SetBool("atirar",true);
            StartCoroutine(ShotWaitAnimationEnd());
        }

        private IEnumerator ShotWaitAnimationEnd()
        {
            
            // Waits to the end of the frame, then reads and waits out layer 0's current state
            // length. With overlapping shots, the first timer to finish clears both flags.
            yield return new WaitForEndOfFrame();
            float clipLength = _animator.GetCurrentAnimatorStateInfo(0).length;
            yield return new WaitForSeconds(clipLength);
            _animator.SetBool("outros", false);
            _animator.SetBool("atirar", false);
        }
    }
}
