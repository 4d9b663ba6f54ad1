using UnityEngine;

/// <summary>
/// Moving gust. It travels at a fixed velocity and pushes layer 9 characters on every stay. It
/// destroys itself after TempoDeVida seconds, or never if that is 0.
/// </summary>
public class VentoHorizontal : MonoBehaviour {

	public Rigidbody2D _rigidbody;
	public Vector2 Force = new Vector2(-1f, 0f);
	public Vector2 VelocidadeDoDeslocamento = new Vector2(-1f, 0f);
	public float TempoDeVida = 6f;
	
	// Use this for initialization
	void Start () {
		_rigidbody.velocity = VelocidadeDoDeslocamento;
		if(TempoDeVida != 0f)
		{
			Destroy(gameObject, TempoDeVida);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerStay2D(Collider2D colisor)
	{
		if(colisor.gameObject.layer == 9) // corgio
		{
			MoreMountains.CorgiEngine.CorgiController controlador = colisor.GetComponent<MoreMountains.CorgiEngine.CorgiController>();
			// The force is added on every stay, so the total push grows with the time spent
			// inside.
			controlador.AddHorizontalForce (Force.x);

			//só efeitos que não afetem o 'lado' da gravidade serão aceitos... jamais altere o tipo do override e geral a menos que seja para update das configurações do campo para que o player corresponda!!!

			if (Force.y != 0f)
			{	 					
				controlador.SetVerticalForce(Force.y); // acrescenta a força vindo por desejo
			}
		}
	}
}
