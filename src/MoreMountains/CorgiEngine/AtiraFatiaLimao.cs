/*
 * Throws a lemon-slice projectile from the character. Atirar returns early when PodeAtirar is
 * false or, when facing right, when a platform lies within 1.3 units ahead. Otherwise it
 * instantiates the slice on the first throw and reactivates and repositions that same instance on
 * later throws, then sets its velocity. Each throw clears PodeAtirar, and nothing in this class
 * sets it back to true.
 */
using UnityEngine;

 namespace MoreMountains.CorgiEngine
{
public class AtiraFatiaLimao : MonoBehaviour {

	public GameObject FatiaLimao;
	public float Velocidade = 15;
	[HeaderAttribute("Debug: não mexa")]
	public GameObject _FatiaLimaoClone;
	 public Vector3 InstantiateOffset = new Vector3(1.5f, 0, 0);
	public CharacterBehavior _Player;
	Quaternion EulerDireita;
	Quaternion EulerEsquerda;
	public bool PodeAtirar = true;
	 public LimaoBoomerang _CloneLimaoBoomerangScript;
	// Use this for initialization
	void Start () {
		EulerDireita= Quaternion.Euler(0,0,90);
		EulerEsquerda = Quaternion.Euler(0, 0, 270);
		_Player=GetComponent<CharacterBehavior>();
	}

	public void Atirar()
	{
		if (PodeAtirar == false) {
		return;
		}
		if (_Player._isFacingRight)
		{
			if (Physics2D.Raycast(transform.position,transform.right,1.3f,_Player._controller._platformMaskSave ).collider != null)
				//Observação: Raycast ctrl + c pq eu sempre esqueço a ordem
				//Raycast(Vector2 origem, Vector2 direção, float distancia, LayerMask layer máscara)
				return;
			if (_FatiaLimaoClone == null)
			{
				PodeAtirar = false;
				_FatiaLimaoClone = Instantiate ( FatiaLimao, transform.position + InstantiateOffset, EulerDireita);
				_CloneLimaoBoomerangScript = _FatiaLimaoClone.GetComponent<LimaoBoomerang>();
				// With the 90 degree Z rotation the clone's up is world −X, so negating it sends
				// the slice right at Velocidade.
				_CloneLimaoBoomerangScript._RigidBody.velocity = -_CloneLimaoBoomerangScript.transform.up * Velocidade;
				_CloneLimaoBoomerangScript._Player = this;
			}
			else
			{
				PodeAtirar = false;
				_FatiaLimaoClone.SetActive(true);
				_FatiaLimaoClone.transform.position = transform.position + InstantiateOffset;
				_FatiaLimaoClone.transform.localScale =  new Vector3(1, 1, 1);
					_CloneLimaoBoomerangScript._RigidBody.velocity = -_CloneLimaoBoomerangScript.transform.up * Velocidade;
					// Reused slices also get SetInicialPositionX; freshly instantiated ones do
					// not.
					_CloneLimaoBoomerangScript.SetInicialPositionX(); }
		}
		  else
		{
			if (_FatiaLimaoClone == null)
			{
				PodeAtirar = false;
				 _FatiaLimaoClone = Instantiate ( FatiaLimao, transform.position - InstantiateOffset, EulerDireita);
				_CloneLimaoBoomerangScript = _FatiaLimaoClone.GetComponent<LimaoBoomerang>();
				// Flipping local Y mirrors the slice, while transform.up ignores scale and still
				// points to world −X, so the velocity below sends it left.
				_FatiaLimaoClone.transform.localScale =  new Vector3(1, -1, 1);
				_CloneLimaoBoomerangScript._RigidBody.velocity = _CloneLimaoBoomerangScript.transform.up*Velocidade;
				_CloneLimaoBoomerangScript._Player = this;
			}
			else
			{
					PodeAtirar = false;
					_FatiaLimaoClone.SetActive(true);
					_FatiaLimaoClone.transform.position = transform.position - InstantiateOffset;
					_FatiaLimaoClone.transform.localScale =  new Vector3(1, -1, 1);
					_CloneLimaoBoomerangScript._RigidBody.velocity = _CloneLimaoBoomerangScript.transform.up * Velocidade;
					_CloneLimaoBoomerangScript.SetInicialPositionX();
			}
			}
	}
}
}
