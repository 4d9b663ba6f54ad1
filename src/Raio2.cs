/*
 * A damaging beam that reaches along -transform.up from its origin. Each frame, while it is on or
 * turning back on, two parallel rays set its length, texture tiling and light size to the nearer
 * hit. At most every 0.5 seconds it damages a CharacterBehavior found there. Turning off and on is
 * a shrink or growth of the X scale driven by Desligar and _religar. Acionar and the timing
 * coroutine set those flags, and Update carries them out. Update skips all work while both the
 * beam origin and its light are outside the camera bounds on either axis.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine.SceneManagement;
public class Raio2 : Raio{
	/// <summary>
	/// True while the beam is active, so Update casts rays and Acionar treats the next call as a
	/// turn-off.
	/// </summary>
	public  bool _Ligado;
	/// <summary>
	/// Set when the beam should grow back to full width; cleared once it gets there.
	/// </summary>
	public  bool _religar;
	[Header("Debug")]
	public  GameObject RaycastAEstaColidindoEm;
	public  GameObject RaycastBEstaColidindoEm;
	public  Vector3 LastCollisionPoint;
	[Header("Raio 2")]
	public  float DuracaoFadeOut=1;
	public  float DuracaoFadeIn=1;
	public  float _TempoLigado=1;
	public  float _TempoDesligado=3;
	/// <summary>
	/// Starting with this true leaves the beam at zero width and skips the timing coroutine.
	/// </summary>
	public  bool Desligar=false;
	/// <summary>
	/// Full damage, scaled down by the current width ratio when dealt.
	/// </summary>
	public  float Dano=30f;

	public override void Start(){
		// Measuring runs only while renderizador is unset, so a later Start call keeps the first
		// measurements.
		if(renderizador==null){
		renderizador=GetComponent<Renderer>();
		EscalaInicial=gameObject.transform.localScale;
		TamanhoDoSprite=GetComponent<SpriteRenderer>().sprite.rect.size;
		// World size is sprite pixels times scale over pixels per unit: 64x128 pixels at scale 1x2
		// and 64 PPU gives 1x4 units.
		TamanhoRealInicial=new Vector2(TamanhoDoSprite.x*EscalaInicial.x,TamanhoDoSprite.y*EscalaInicial.y)/GetComponent<SpriteRenderer>().sprite.pixelsPerUnit;
		TamenhoEmMatrizQuadrada=GetComponent<Renderer>().bounds.size;
		TexturaEscalaYInicial=EscalaInicial.y;
		if(DistanciaDoRaio==0) {
			// With no range set, the range is the sprite's world diagonal plus 3 units.
			DistanciaDoRaio=Mathf.Sqrt(Mathf.Pow(TamanhoRealInicial.x,2f)+Mathf.Pow(TamanhoRealInicial.y,2f))+3;
		
		}
		LuzTamanhoInicial=Luz.localScale;
		if(TexturaEscalaYInicial==0){
			TexturaEscalaYInicial=gameObject.transform.localScale.y;
		}
		renderizador.material.SetTextureScale("_MainTex",new Vector2(1,TexturaEscalaYInicial));
		colisorBounds=GetComponent<BoxCollider2D>();
		inicialColisorBoundsSize=colisorBounds.size;
		CameraTransform=GameObject.Find("Regular Camera").GetComponent<Transform>();
		}

		EmitirDanoHabilitado=true;
		if(!Desligar){
			_Ligado=true;
		if(_TempoDesligado!=0){
		 		  StartCoroutine(RaioLigaEDesligaAoLogoDoTempo()); 
			} 
			}else{
				transform.localScale=new Vector3(0,transform.localScale.y,1);
			}
		AtiraRaio();
	}
	public override void OnEnable(){
	
	}
	public override void Update(){
	// Culling needs both the origin and Luz outside the same axis range.
	if((transform.position.x<CameraController.CameraMinDistance2.x||transform.position.x>CameraController.CameraMaxDistance2.x)){
		if(Luz.position.x<CameraController.CameraMinDistance2.x||Luz.position.x>CameraController.CameraMaxDistance2.x){
			 return;
		}
	}
	if((transform.position.y<CameraController.CameraMinDistance2.y||transform.position.y>CameraController.CameraMaxDistance2.y)){
		if(Luz.position.y<CameraController.CameraMinDistance2.y||Luz.position.y>CameraController.CameraMaxDistance2.y){
			return;
		}
	}
		if(_Ligado){
		AtiraRaio();
		contadorScrooling+=Time.deltaTime;
		// The offset climbs one unit per second and wraps at 1, so the texture loops once a
		// second.
		renderizador.material.SetTextureOffset("_MainTex",new Vector2(1,contadorScrooling));
		if(contadorScrooling>1){
			contadorScrooling=0;
		}
		if(Desligar){
		// The lerp factor is 3/DuracaoFadeOut per second; with DuracaoFadeOut at 1 and 60 fps,
		// each frame closes about 5% of the gap.
		transform.localScale=new Vector3(Mathf.Lerp(transform.localScale.x,0,3f/DuracaoFadeOut*Time.deltaTime),transform.localScale.y,1);
		// A lerp never reaches zero, so width snaps to 0 below 0.01, and that ends the fade-out.
		if(transform.localScale.x<0.01){ 
			transform.localScale=new Vector3(0,transform.localScale.y,1);
		Desligar=false;
		_Ligado=false;
		EmitirDanoHabilitado=false;
		}
		}
	
		}
		else if(_religar){
		AtiraRaio();
		contadorScrooling+=Time.deltaTime;
		renderizador.material.SetTextureOffset("_MainTex",new Vector2(1,contadorScrooling));
		if(contadorScrooling>1){
			contadorScrooling=0;
		}
		// Width eases back toward its initial value at 3/DuracaoFadeIn per second.
		transform.localScale=new Vector3(Mathf.Lerp(transform.localScale.x,EscalaInicial.x,3f/DuracaoFadeIn*Time.deltaTime),transform.localScale.y,1);
		// A snap within 0.01 of full width ends the fade-in and turns damage back on.
		if(transform.localScale.x>EscalaInicial.x-0.01f){ 
			transform.localScale=new Vector3(EscalaInicial.x,transform.localScale.y,1);
		_religar=false;
		_Ligado=true;
		EmitirDanoHabilitado=true;
		}
		}
	}
	public override void Acionar(){
		
			// Stopping the coroutine first keeps an old timing cycle from undoing this toggle.
			StopAllCoroutines();
		if(!_Ligado)	{
			_religar=true;
			Desligar=false;
			if(_TempoDesligado!=0){
		 		  StartCoroutine(RaioLigaEDesligaAoLogoDoTempo()); 
			} 
				EmitirDanoHabilitado=true;
		}else{
			// Turning off only starts the fade; Update clears _Ligado once the width reaches zero.
			Desligar=true;
			_religar=false;
			StopAllCoroutines();
		}

	}
	public override void AtiraRaio(){


	Vector2 posicao=transform.position;
	int ColisorQueEstaColidindo=0;

		// The rays start half the initial collider width left and right along world X, 0.13 units
		// ahead along the beam.
		RaycastHit2D hit=Physics2D.Raycast(new Vector2(posicao.x-inicialColisorBoundsSize.x/2,posicao.y)-(Vector2) transform.up*0.13f,-transform.up,DistanciaDoRaio,LayerMask);
		RaycastHit2D hit2=Physics2D.Raycast(new Vector2(posicao.x+inicialColisorBoundsSize.x/2,posicao.y)-(Vector2) transform.up*0.13f,-transform.up,DistanciaDoRaio,LayerMask);
	
		// Zero means no hit and is the flag for the no-collision branch below.
		_hipotenusaDeTamanho=0;
		
	if(hit.collider!=null){
		
		
			Vector2 distancia=transform.position;
			// Length runs from the beam origin, not from the ray start, to the hit point.
			distancia=distancia-hit.point;
			distancia=new Vector2(Mathf.Abs(distancia.x),Mathf.Abs(distancia.y));
			_hipotenusaDeTamanho=Mathf.Sqrt(Mathf.Pow(distancia.x,2)+Mathf.Pow(distancia.y,2));
			ColisorQueEstaColidindo=1;
	}

		if(hit2.collider!=null){
			Vector2 distancia=transform.position;
			distancia=distancia-hit2.point;
			distancia=new Vector2(Mathf.Abs(distancia.x),Mathf.Abs(distancia.y));
			float HipotenusaDoB=Mathf.Sqrt(Mathf.Pow(distancia.x,2)+Mathf.Pow(distancia.y,2));
			
		// Ray B wins if A missed or if B's hit is nearer.
		if(_hipotenusaDeTamanho==0){
				ColisorQueEstaColidindo=2;
				_hipotenusaDeTamanho=HipotenusaDoB;
			}else if(HipotenusaDoB<_hipotenusaDeTamanho){
				ColisorQueEstaColidindo=2;
				_hipotenusaDeTamanho=HipotenusaDoB;
			}
			
	}
		if(ColisorQueEstaColidindo==1){
			LastCollisionPoint=hit.point;
		}else if(ColisorQueEstaColidindo==2){
			LastCollisionPoint=hit2.point;
		}
		if(EmitirDanoHabilitado&&ColisorQueEstaColidindo==1&&Time.time>TempoultimoDano+0.5f){
			CharacterBehavior character = hit.collider.gameObject.GetComponent<CharacterBehavior>();
			if(character!=null){
				// Damage scales with width: at half the starting width, 30 damage becomes 15,
				// truncated to an int.
				character.TakeDamage((int)(Dano*transform.localScale.x/EscalaInicial.x),gameObject);
				TempoultimoDano=Time.time;
			}
		}else if(EmitirDanoHabilitado&&ColisorQueEstaColidindo==2&&Time.time>TempoultimoDano+0.5f){
			CharacterBehavior character2 = hit2.collider.gameObject.GetComponent<CharacterBehavior>();
			if(character2!=null){
				character2.TakeDamage((int)(Dano*transform.localScale.x/EscalaInicial.x),gameObject);
				TempoultimoDano=Time.time;
			}
		}
		if(_hipotenusaDeTamanho!=0){
			EmColisao=true;
			// A hit 2 units away on a beam whose starting length is 4 gives 0.5, halving Y scale
			// and texture tiling.
			float TamanhoProporcional=_hipotenusaDeTamanho/TamanhoRealInicial.y;
			transform.localScale=new Vector3(transform.localScale.x,EscalaInicial.y*TamanhoProporcional+0.005f,0);
			renderizador.material.SetTextureScale("_MainTex",new Vector2(1,TexturaEscalaYInicial*TamanhoProporcional));
			Luz.localScale=new Vector2(LuzTamanhoInicial.x,LuzTamanhoInicial.y*((1/TamanhoProporcional)*(1/EscalaInicial.y)));
		}else{
			EmColisao=false;
			transform.localScale=new Vector3(transform.localScale.x,EscalaInicial.y,1);
			renderizador.material.SetTextureScale("_MainTex",new Vector2(1,TexturaEscalaYInicial));
			Luz.localScale=new Vector2(LuzTamanhoInicial.x,LuzTamanhoInicial.y* (1/EscalaInicial.y));
		}
	}


	public override IEnumerator RaioLigaEDesligaAoLogoDoTempo(){
		 // The first cycle starts after a fixed 2-second delay.
		 yield return new WaitForSeconds(2);

		// With the defaults, one cycle is 1 s on, 1 s fade-out, 3 s off and 1 s fade-in, 6 seconds
		// in all.
		while (true) {
			yield return new WaitForSeconds(_TempoLigado);
			Desligar=true;
			yield return new WaitForSeconds(DuracaoFadeOut);
			yield return new WaitForSeconds(_TempoDesligado); 			
			_religar=true;
			yield return new WaitForSeconds(DuracaoFadeIn);
		}
	}
	public override void OnTriggerStay2D(Collider2D colisor){
	
	}

}
