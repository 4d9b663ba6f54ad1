/*
 * Freezes the listed Animators by disabling them. This happens at once when DelayAcionar is 0, or
 * after that many seconds through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class PararAnimacaoAoAcionar : MonoBehaviour {

	[Header("Animator functions")]
	public Animator[] animatorAPausarAnimacao;
	public float DelayAcionar;

	public void Acionar()
	{
		if (DelayAcionar == 0)
		{
			if (animatorAPausarAnimacao != null && animatorAPausarAnimacao.Length > 0)
			{
				foreach (Animator anim in animatorAPausarAnimacao)
				{
					anim.enabled = false;
				}
			}
		}
		else
		{
			StartCoroutine (AcionarDelayCo());
		}
	}

	IEnumerator AcionarDelayCo()
	{
		// Each delayed call starts its own coroutine, so repeated calls each disable the Animators
		// again.
		yield return new WaitForSeconds (DelayAcionar);
		if (animatorAPausarAnimacao != null && animatorAPausarAnimacao.Length > 0)
		{
			foreach (Animator anim in animatorAPausarAnimacao)
			{
				anim.enabled = false;
			}
		}
 	}
}
