/*
 * A world-map node that links to up to four neighbour nodes and gates movement toward them by a
 * star count. At Start it reads three saved float scores from PlayerPrefs, each keyed by a prefix
 * plus NomeDoLevelQueCorrespondeAEstrelinha. Each score above 0.7 fades in one star sprite and
 * adds one star. It then checks a saved int under that same key to decide whether the node is
 * unlocked. An unlocked node with at least one star calls AtivarLevel on each node in
 * AtivaEstesLevels, which writes 1 under that node's key so its next Start sees it unlocked.
 * Trigger callbacks keep a LevelMapCharacter's current, last-visited and destination nodes up to
 * date.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// This class defines a path the player can take on a world map
	/// </summary>
	public class LevelMapPathElement : MonoBehaviour 
	{
		/// <summary>
		/// Each direction holds a neighbour node or null; when its paired flag is set, moving that
		/// way also needs NumeroDeEstrelas to reach NumeroDeEstrelasNecessarias.
		/// </summary>
		[Header("Possible Directions")]
		public LevelMapPathElement Up;
		public bool UpNecessitaDeConclusao;
		public LevelMapPathElement Right;
		public bool RightNecessitaDeConclusao;
		public LevelMapPathElement Down;
		public bool DownNecessitaDeConclusao;
		public LevelMapPathElement Left;
		public bool LeftNecessitaDeConclusao;

		/// <summary>
		/// Tinted dark grey at Start while the node is locked, and white once it is unlocked.
		/// </summary>
		public SpriteRenderer ImagemDoPontoDeEntradaDoLevel;

		[Header("Estrelinhas score")]
		public string NomeDoLevelQueCorrespondeAEstrelinha;
		public SpriteRenderer Estrelinha1; 
		public SpriteRenderer Estrelinha2; 
		public SpriteRenderer Estrelinha3; 
		/// <summary>
		/// Start adds one to this value for each saved score above 0.7, so it can grow by at most
		/// three.
		/// </summary>
		public int NumeroDeEstrelas = 0;

		[Header("Ativador de novas fases caso esta esteja concluida")]
		public LevelMapPathElement[] AtivaEstesLevels;

		[Header("Particulas")]
		public GameObject ParticulaRuim;
		public ParticleSystem ParticulaRuimParticle;
		public GameObject ParticulaBoa;
		public ParticleSystem ParticulaBoaParticle;

		/// if this is true, the character will move in this direction as soon as it collides with this path element 
		public bool AutomaticMovement = false;

		/// <summary>
		/// When false, Start treats the node as unlocked whatever value is saved under its key.
		/// </summary>
		public bool NecessitaDeAtivacao = true;

		[Header("Debug")]
		public bool ativado = false;

		public int NumeroDeEstrelasNecessarias = 1;

		/// <summary>
		/// Persists the unlock by writing 1 under the level key, but leaves ativado unchanged.
		/// </summary>
		public void AtivarLevel(){
			if(!ativado){
				
				if(ImagemDoPontoDeEntradaDoLevel!=null){
					FadeInEstrelinha(ImagemDoPontoDeEntradaDoLevel,0.5f);
				}
				PlayerPrefs.SetInt(NomeDoLevelQueCorrespondeAEstrelinha,1);
				PlayerPrefs.Save();
				print("Ativou level "+NomeDoLevelQueCorrespondeAEstrelinha);

				if(ParticulaBoa!=null)
					Instantiate(ParticulaBoa,transform.position,Quaternion.identity);			
			}	
		}

		/// <summary>
		/// Determines whether this instance can go up.
		/// </summary>
		/// <returns><c>true</c> if this instance can go up; otherwise, <c>false</c>.</returns>
		public virtual bool CanGoUp()
		{
			// Example: with the flag set, 0 stars and 1 needed, this returns false even though Up
			// is assigned; with the flag clear, it returns true whenever Up is assigned.
			if((UpNecessitaDeConclusao && NumeroDeEstrelas < NumeroDeEstrelasNecessarias) || Up==null){
				return false;
			}else
				return true;
		}

		/// <summary>
		/// Determines whether this instance can go right.
		/// </summary>
		/// <returns><c>true</c> if this instance can go right; otherwise, <c>false</c>.</returns>
		public virtual bool CanGoRight()
		{
			if((RightNecessitaDeConclusao && NumeroDeEstrelas < NumeroDeEstrelasNecessarias) || Right==null){
				return false;
			}else
				return true;
		}

		/// <summary>
		/// Determines whether this instance can go down.
		/// </summary>
		/// <returns><c>true</c> if this instance can go down; otherwise, <c>false</c>.</returns>
		public virtual bool CanGoDown()
		{
			if((DownNecessitaDeConclusao && NumeroDeEstrelas < NumeroDeEstrelasNecessarias) ||Down==null){
				return false;
			}else
				return true;
		}

		/// <summary>
		/// Determines whether this instance can go left.
		/// </summary>
		/// <returns><c>true</c> if this instance can go left; otherwise, <c>false</c>.</returns>
		public virtual bool CanGoLeft()
		{
			if((LeftNecessitaDeConclusao && NumeroDeEstrelas < NumeroDeEstrelasNecessarias) ||Left==null){
				return false;
			}else
				return true;
		}

		void Start(){
			GetComponent<SpriteRenderer>().enabled = false;

			// All three star renderers must be assigned; otherwise no score is read and the star
			// count keeps its inspector value.
			if(Estrelinha1!=null && Estrelinha2!=null && Estrelinha3!=null){ //se a fase tiver pelo menos um score specificado
				
				// PlayerPrefs.GetFloat returns 0 for a key that was never saved, so a level with
				// no saved scores earns no stars.
				float scoreEletrometro = PlayerPrefs.GetFloat("Eletrometro"+this.NomeDoLevelQueCorrespondeAEstrelinha);
				float scoreAguometro = PlayerPrefs.GetFloat("Aguometro"+this.NomeDoLevelQueCorrespondeAEstrelinha);
				float scorePerolometro = PlayerPrefs.GetFloat("Perolometro"+this.NomeDoLevelQueCorrespondeAEstrelinha);
			
				print(gameObject.name + " "+scoreEletrometro);
				print(gameObject.name + " "+scoreAguometro);
				print(gameObject.name + " "+scorePerolometro);
				
				// The comparison is strict, so a score of exactly 0.7 gives no star; star 1
				// follows Perolometro, star 2 Eletrometro and star 3 Aguometro.
				if(scorePerolometro>0.7f){
					FadeInEstrelinha(Estrelinha1,1);				
					NumeroDeEstrelas++;
				}
				if(scoreEletrometro>0.7f){
					FadeInEstrelinha(Estrelinha2,1);				
					NumeroDeEstrelas++;
				}
				if(scoreAguometro>0.7f){
					FadeInEstrelinha(Estrelinha3,1);	
					NumeroDeEstrelas++;
				}
				if(NumeroDeEstrelas>=1){
					this.ativado = true;
					print(gameObject.name + " ativado");
				}
			}else{
				print("DEVE REFERENCIAR AS ESTRELAS");
			}		
			
			// GetInt returns 0 for a missing key, so the node stays locked until AtivarLevel on
			// this node writes 1.
			if(NecessitaDeAtivacao && PlayerPrefs.GetInt(NomeDoLevelQueCorrespondeAEstrelinha)==0){			
				if(ImagemDoPontoDeEntradaDoLevel!=null){
					ImagemDoPontoDeEntradaDoLevel.color = new Color(0.2f,0.2f,0.2f,1);
				}
			}else{
				this.ativado = true;
				print(gameObject.name + " ativado");
				if(ImagemDoPontoDeEntradaDoLevel!=null)
					ImagemDoPontoDeEntradaDoLevel.color = new Color(1f,1f,1f,1);	
				// An unlocked node with stars unlocks its linked nodes; an unlocked node with none
				// spawns ParticulaRuim instead.
				if(NumeroDeEstrelas>=1){
					StartCoroutine(AtivaFases());
				}else{
					if(ParticulaRuim!=null)
						Instantiate(ParticulaRuim,transform.position,Quaternion.identity);
				}
			}
		}

		IEnumerator AtivaFases(){
			yield return new WaitForSeconds(0.3f);
			// Runs after a 0.3 second delay and calls AtivarLevel on every linked node in array
			// order.
			for(int i = 0;i<AtivaEstesLevels.Length;i++){
				AtivaEstesLevels[i].AtivarLevel();
			}			
		}

		public void FadeInEstrelinha(SpriteRenderer spriteRenderer,float duracao){
			StartCoroutine(FadeInEstrelinhaCo(spriteRenderer,duracao));
		}

		/// <summary>
		/// Brightness rises linearly from 0 to 1; with duracao 1 and 0.25 s elapsed, tempoRestante
		/// is 0.75 and brilho is 0.25. The last step can overshoot past 1, and the colour is then
		/// set to plain white. A zero duracao skips the loop.
		/// </summary>
		IEnumerator FadeInEstrelinhaCo(SpriteRenderer spriteRenderer,float duracao){
			float tempoRestante = duracao;
			float brilho;
			while(tempoRestante>0){
				tempoRestante -= Time.deltaTime;
				brilho = 1-tempoRestante/duracao;

				spriteRenderer.color = new Color(brilho,brilho,brilho,1);
				yield return new WaitForEndOfFrame();
			}
			spriteRenderer.color = new Color(1,1,1,1);
		}

		/// <summary>
		/// When the character enters the zone, we store it 
		/// </summary>
		/// <param name="collider">Collider.</param>
		public virtual void OnTriggerStay2D(Collider2D collider)
		{	
			// Called on every physics step while the character overlaps the node, so the current
			// node is refreshed continuously.
			LevelMapCharacter levelMapCharacter=collider.GetComponent<LevelMapCharacter>();
			if (levelMapCharacter==null)
			{
				return;
			}

			levelMapCharacter.CollidingWithAPathElement=true;
			levelMapCharacter.SetCurrentPathElement(this);

			// The checks run in the order Up, Right, Down, Left, and each later match overwrites
			// the earlier destination, so the last match wins. Example: arriving from Left with Up
			// and Right set, Up is chosen first, then replaced by Right.
			if (AutomaticMovement)
			{
				if (levelMapCharacter.LastVisitedPathElement!=Up && Up!=null)
				{
					levelMapCharacter.SetDestination(Up);
				}
				if (levelMapCharacter.LastVisitedPathElement!=Right && Right!=null)
				{
					levelMapCharacter.SetDestination(Right);
				}
				if (levelMapCharacter.LastVisitedPathElement!=Down && Down!=null)
				{
					levelMapCharacter.SetDestination(Down);
				}
				if (levelMapCharacter.LastVisitedPathElement!=Left && Left!=null)
				{
					levelMapCharacter.SetDestination(Left);
				}
			}	
		}

		/// <summary>
		/// When the player leaves the zone we remove its reference and register the last visited element
		/// </summary>
		/// <param name="collider">Collider.</param>
		public virtual void OnTriggerExit2D(Collider2D collider)
		{			
			LevelMapCharacter levelMapCharacter=collider.GetComponent<LevelMapCharacter>();
			if (levelMapCharacter==null)
			{
				return;
			}
			if(GUIManager.Instance.GetComponent<LevelSelectorGUI>()!=null){
				GUIManager.Instance.GetComponent<LevelSelectorGUI>().TurnOffLevelName();		
			}
			levelMapCharacter.CollidingWithAPathElement=false;
			levelMapCharacter.SetCurrentPathElement(null);
			// Recorded on exit so the next node's automatic movement skips the node the character
			// just left.
			levelMapCharacter.LastVisitedPathElement = this;
		}

		public virtual void OnTriggerEnter2D(Collider2D collider)
		{
			LevelMapCharacter levelMapCharacter=collider.GetComponent<LevelMapCharacter>();
			if (levelMapCharacter==null)
			{
				return;
			}
			// Only a node that also carries a LevelSelector shows a level name, which is
			// upper-cased.
			if(GetComponent<LevelSelector>()!=null){
				if(GUIManager.Instance.GetComponent<LevelSelectorGUI>()!=null){
					GUIManager.Instance.GetComponent<LevelSelectorGUI>().SetLevelName(GetComponent<LevelSelector>().LevelName.ToUpper());
				}
			}
		}	

		/// <summary>
		/// Draws editor gizmos to make it easier to connect path elements together
		/// </summary>
		protected virtual void OnDrawGizmos()
		{
			// The line is drawn blue when the neighbour links back to this node and red when the
			// link goes one way only.
			if (Up!=null)
			{
				if (Up.Down==this)
				{
					Gizmos.color = Color.blue;
				}
				else
				{
					Gizmos.color = Color.red;
				}
				Gizmos.DrawLine(this.transform.position,Up.transform.position);
			}

			if (Right!=null)
			{
				if (Right.Left==this)
				{
					Gizmos.color = Color.blue;
				}
				else
				{
					Gizmos.color = Color.red;
				}
				Gizmos.DrawLine(this.transform.position,Right.transform.position);
			}

			if (Down!=null)
			{
				if (Down.Up==this)
				{
					Gizmos.color = Color.blue;
				}
				else
				{
					Gizmos.color = Color.red;
				}
				Gizmos.DrawLine(this.transform.position,Down.transform.position);
			}	

			if (Left!=null)
			{
				if (Left.Right==this)
				{
					Gizmos.color = Color.blue;
				}
				else
				{
					Gizmos.color = Color.red;
				}
				Gizmos.DrawLine(this.transform.position,Left.transform.position);
			}	
		}	
	}
}
