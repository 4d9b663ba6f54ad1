/*
 * Polls the assigned controller each frame; on the first grounded frame it sends the named message
 * to the target and destroys this component, so it fires once.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;

public class AguardaPersonagemEstarNoChao : MonoBehaviour {
	public GameObject ObjetoAAcionarQuandoPersonagemEstiverNoChao;
	public CorgiController _corgiController;
	public string FuncaoAChamar = "";
	 private void Update()
	{
		if (_corgiController != null)
		{
			if (_corgiController.State.IsGrounded)
			{
				ObjetoAAcionarQuandoPersonagemEstiverNoChao.SendMessage(FuncaoAChamar);
				Destroy(this);
			}
		}
	}
 }
