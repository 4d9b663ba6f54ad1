/*
 * Runs the end-of-level score screen. Awake takes the next scene name from a NextLevel object when
 * one exists, blurs the camera and starts FinalScoreAnimacaoCo. That coroutine reads the fill of
 * three meters, averages them and counts stars, freezes the player and fades the panels in. It
 * then pulls the meters into place, shows the stars, counts the percentage up and finally sets
 * InputEnabled. Update then waits for Jump or Fire to start AnimacaoBotaoA, which fades everything
 * out, removes the blur, saves the record to PlayerPrefs and loads the next scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Derives from ButtonActivated, but its TriggerButtonAction is empty, so button presses are
	/// read in Update instead.
	/// </summary>
	public class FinalScoreAnimacao : ButtonActivated
	{
		[Header("ImagensFadeInIntro")]
		public Image[] ImagensParaFadeInIntro;
		public Text[] TextosParaFadeInIntro;

		[Header("Medidores: deixe vazio")]
		public GameObject _Aguometro;
		public GameObject _Perolometro;
		public GameObject _Eletrometro;

		[Header("Estrelas")]
		public Image[] Estrelas;
		/// <summary>
		/// X offsets, in world units, of each meter from this object's position, with
		/// OffsetYEletrometros as the shared y offset; the entry loop moves the meters to these
		/// targets.
		/// </summary>
		public float PosicaoAguometro = -0.39f;
		public float PosicaoPerolometro = 0f;
		public float PosicaoEletrometro = 0.39f;
		public float OffsetYEletrometros = 0.25f;

		[Header("Imagens FadeIn 2")]
		public Image[] ImagensParaFadeIn2;
		public Text[] TextosParaFadeIn2;

		[Header("Texto Porcentagem de Conclusão")]
		public Text PorcentagemDeConclusao;
		public Text MensagemDeFeedBackConclusao;

		[Header("Uma Estrela")]
		public int AguaMaiorQueQuantosPorcento1 = 70;
		public string Mensagem1 = "Razoável..";
		public int TamanhoDaFonte1 = 48;

		[Header("Duas Estrelas")]
		public int AguaMaiorQueQuantosPorcento2 = 80;
		public string Mensagem2 = "Bom...";
		public int TamanhoDaFonte2 = 48;

		[Header("Três Estrelas")]
		public int AguaMaiorQueQuantosPorcento3 = 99;
		public string Mensagem3 = "Perfeito!";
		public int TamanhoDaFonte3 = 48;

		[Header("Zero estrelas")]
		public string Mensagem4 = "Deixou muita Água sendo disperdiçada";
		public int TamanhoDaFonte4 = 30;

		[Header("Mensagem Final FadeIn")]
		public Image[] MensagemFinalFadeIn;
		public Text[] MensagemFinalTextFadeIn;

		[Header("Botoes")]
		public Image BotaoA;

		[Header("Load Level")]
		public string VaiParaOLevel = "_LevelSelection";
		/// <summary>
		/// Stays false until the count-up and feedback message finish, so presses before then are
		/// ignored by Update.
		/// </summary>
		private bool InputEnabled = false;

		[Header("ImagemMissaoFalida")]
		public Image MissaofalidaComponente;
		public Sprite MissaoFalidaSprite;

		[Header("Gaussian Blur")]
		public float TempoFadeInOutBlur = 1f;
		public float ScaleBlur = 2f;

		private Aguometro AguometroComponente;
		/// <summary>
		/// Set at the start of AnimacaoBotaoA so that further presses cannot restart the exit
		/// sequence.
		/// </summary>
		private bool coroutineFadeOutLigada = false;
		private GameObject Camera;
		private CoolGaussianBlur ScreenGaussianBlur;
		private float pontuacaoAgua;
		private float pontuacaoPerolas;
		private float pontuacaoEletrometro;
		private float pontuacaoFinal;
		/// <summary>
		/// Number of meters whose fill is above 0.7, from 0 to 3; it picks the feedback message and
		/// decides whether PlayerPrefs is overwritten.
		/// </summary>
		private int estrelasCont;

		private void Awake ()
		{
			// When the scene has no NextLevel object, the inspector value of VaiParaOLevel is
			// kept.
			NextLevel NextLevelComponent=FindObjectOfType(typeof(NextLevel)) as NextLevel;
			if(NextLevelComponent!=null)
			{
				VaiParaOLevel = NextLevelComponent.NextLevelName;
			}

			// Blur is used only if an object named exactly "Regular Camera" exists and has
			// CoolGaussianBlur; without the component FocusBlurIn returns at once.
			Camera = GameObject.Find("Regular Camera");
			if(Camera!=null)
			{
				ScreenGaussianBlur = Camera.GetComponent<CoolGaussianBlur>();
				if(ScreenGaussianBlur!=null)
				{
					ScreenGaussianBlur.enabled = true;
				}
				else
				{
					Debug.Log("Não encontrou Gaussian blur na camera");
				}

				FocusBlurIn();
			}
			else
			{
				Debug.Log("Não encontrou Regular Camera");
			}
			StartCoroutine (FinalScoreAnimacaoCo ());
		}

		IEnumerator FinalScoreAnimacaoCo()
		{
			// Meters are looked up by object name; any that is not found stays null, scores 0 and
			// is skipped in every later step.
			_Aguometro = GameObject.Find("AguômetroRecipiente");
			_Perolometro = GameObject.Find("PerolaRecipiente");
			_Eletrometro = GameObject.Find("EletrômetroRecipiente");

			//calcula as pontuações finais dos medidores
			pontuacaoAgua = 0f;
			pontuacaoPerolas = 0f;
			pontuacaoEletrometro = 0f;
			if(_Aguometro!=null){ pontuacaoAgua = _Aguometro.GetComponent<Aguometro>().AguaFillImage.fillAmount;} 
			if(_Perolometro!=null){ pontuacaoPerolas = _Perolometro.GetComponent<ContadorDeItem>().PerolaFillImage.fillAmount;} 
			if(_Eletrometro!=null){ pontuacaoEletrometro = _Eletrometro.GetComponent<Eletrometro>().QuantiaFillImage.fillAmount;} 
			// Every meter has the same weight, and a missing one still counts in the divisor:
			// water 0.9, pearls 0.6 and no electric meter give (0.9+0.6+0)/3 = 0.5.
			pontuacaoFinal = (pontuacaoAgua+pontuacaoPerolas+pontuacaoEletrometro)/3;
			print("pontuacaoFinal"+pontuacaoFinal);

			//Quantidae de estrelas
			if(pontuacaoAgua>0.7f){estrelasCont+=1;}
			// Together with the water check above, a star is counted only for a fill strictly
			// above 0.7, so exactly 0.7 earns none; the example fills give one star.
			if(pontuacaoPerolas>0.7f){estrelasCont+=1;}
			if(pontuacaoEletrometro>0.7f){estrelasCont+=1;}

			//Trocar sprite caso não ganhe nenhuma estrela
			if(estrelasCont==0){MissaofalidaComponente.sprite = MissaoFalidaSprite;}

			//Tira o controle do personagem
			if(Time.frameCount>2)
			{
				// Runs only when Time.frameCount is above 2. It freezes the game's character and
				// zeroes the horizontal speed before updating the animator, so the character does
				// not stay in a running pose, and it stops any active jetpack.
				GameManager.Instance.FreezeCharacter();
				LevelManager.Instance._playerController.TravaPersonagem(false);
				LevelManager.Instance._playerController._CharacterBehavior._normalizedHorizontalSpeed=0;
				LevelManager.Instance._playerController._CharacterBehavior.UpdateAnimator ();
				if (LevelManager.Instance._playerController._CharacterBehavior._jetpack) 
				{
					LevelManager.Instance._playerController._CharacterBehavior._jetpack.JetpackStop();
				}
			}

			//Esconde imagens DE FADE IN
			BotaoA.CrossFadeAlpha(0,0,true);
			// These groups, like BotaoA above, get a zero-length fade to alpha 0 so that the later
			// fade-ins start from invisible.
			for(int iii=0;iii<ImagensParaFadeInIntro.Length;iii++)
			{
				ImagensParaFadeInIntro[iii].CrossFadeAlpha(0,0,true);
			}
			for(int ii=0;ii<TextosParaFadeInIntro.Length;ii++)
			{
				TextosParaFadeInIntro[ii].CrossFadeAlpha(0,0,true);
			}
			for(int i=0;i<Estrelas.Length;i++)
			{
				Estrelas[i].CrossFadeAlpha(0,0,true);
			}
			for(int ii=0;ii<ImagensParaFadeIn2.Length;ii++)
			{
				ImagensParaFadeIn2[ii].CrossFadeAlpha(0,0,true);
			}
			for(int ii=0;ii<TextosParaFadeIn2.Length;ii++)
			{
				TextosParaFadeIn2[ii].CrossFadeAlpha(0,0,true);
			}
			for(int ii=0;ii<MensagemFinalFadeIn.Length;ii++)
			{
				MensagemFinalFadeIn[ii].CrossFadeAlpha(0,0,true);
			}
			for(int ii=0;ii<MensagemFinalTextFadeIn.Length;ii++)
			{
				MensagemFinalTextFadeIn[ii].CrossFadeAlpha(0,0,true);
			}

			//Colocar o componente dentro do canvas (da forma certa)
			yield return new WaitForEndOfFrame();
			// After a frame, a parentless instance is moved under the object named "Canvas", then
			// centred and set to scale 1; this needs a RectTransform on this object.
			if(this.transform.parent == null)
			{
				this.transform.parent = GameObject.Find("Canvas").transform;
				RectTransform RectTransformThis = this.GetComponent<RectTransform>();
				RectTransformThis.anchoredPosition3D=new Vector3(0,0,0);
				RectTransformThis.localScale=new Vector3(1,1,1);
			}

			//Faz a primeira FadeIn das informações de imagens (necessário)
			for(int iii=0;iii<ImagensParaFadeInIntro.Length;iii++)
			{
				// Intro fades use scaled time (last argument false), so they stall while
				// Time.timeScale is 0.
				ImagensParaFadeInIntro[iii].CrossFadeAlpha(1,0.5f,false);
			}
			for(int ii=0;ii<TextosParaFadeInIntro.Length;ii++)
			{
				TextosParaFadeInIntro[ii].CrossFadeAlpha(1,0.5f,false);
			}
			//espera um pouquinho para os medidores irem para seus lugares
			yield return new WaitForSeconds(0.5f);
			yield return new WaitForEndOfFrame();


			// faz a animação de entrada dos recipientes
			if(_Aguometro!=null) { _Aguometro.transform.SetParent(this.transform); _Aguometro.transform.localScale = new Vector3(1,1,1); _Aguometro.transform.SetAsLastSibling(); }
			// Each meter is reparented under this panel with scale 1 and made the last sibling so
			// it draws on top, with one frame between meters.
			yield return new WaitForEndOfFrame();
			if(_Perolometro!=null) { _Perolometro.transform.SetParent(this.transform); _Perolometro.transform.localScale = new Vector3(1,1,1); _Perolometro.transform.SetAsLastSibling();}
			yield return new WaitForEndOfFrame();
			if(_Eletrometro!=null) { _Eletrometro.transform.SetParent(this.transform);_Eletrometro.transform.localScale = new Vector3(1,1,1); _Eletrometro.transform.SetAsLastSibling(); }
			yield return new WaitForEndOfFrame();

			// This loop only ends once the pearl meter sits within a small box around its target
			// (at once without a pearl meter). The box is wider below the target on x (0.01) than
			// above it (0.001). The other two meters are snapped into place at the same moment, so
			// their positions never decide the exit; a missing meter is skipped.
			while(true)
			{
				if(_Perolometro==null || _Perolometro.transform.position.x>this.transform.position.x-0.01f+PosicaoPerolometro && _Perolometro.transform.position.x<this.transform.position.x+0.001f+PosicaoPerolometro &&
					_Perolometro.transform.position.y>this.transform.position.y-0.001f+OffsetYEletrometros && _Perolometro.transform.position.y<this.transform.position.y+0.001f+OffsetYEletrometros)
				{
					// Once the pearl meter is close enough, all meters are snapped exactly onto
					// their targets, since Lerp alone only approaches them.
					if (_Aguometro!=null) { _Aguometro.transform.position = this.transform.position + new Vector3 (PosicaoAguometro, OffsetYEletrometros, 0); }
					if (_Perolometro!=null) { _Perolometro.transform.position = this.transform.position + new Vector3 (PosicaoPerolometro, OffsetYEletrometros, 0);}
					if (_Eletrometro!=null) { _Eletrometro.transform.position = this.transform.position + new Vector3 (PosicaoEletrometro, OffsetYEletrometros, 0);}
					yield return new WaitForEndOfFrame();
					break;
				}else{
					// Each frame covers 10*deltaTime of the remaining distance, about a sixth at
					// 60 fps. The pearl line below needs no null check, because a null pearl meter
					// always takes the branch above.
					if(_Aguometro!=null) _Aguometro.transform.position = Vector3.Lerp(_Aguometro.transform.position, this.transform.position+new Vector3(PosicaoAguometro,OffsetYEletrometros,0),10*Time.deltaTime);
					if(_Eletrometro!=null) _Eletrometro.transform.position = Vector3.Lerp(_Eletrometro.transform.position, this.transform.position+new Vector3(PosicaoEletrometro,OffsetYEletrometros,0),10*Time.deltaTime);
					_Perolometro.transform.position = Vector3.Lerp(_Perolometro.transform.position, this.transform.position+new Vector3(PosicaoPerolometro,OffsetYEletrometros,0),10*Time.deltaTime);
					yield return new WaitForEndOfFrame();
					continue;
				}
			}

			// Star 0 belongs to pearls, star 1 to electricity and star 2 to water. The Estrelas
			// array must keep this order and hold at least three entries. A missing meter counts
			// zero, so its star keeps its parent and stays hidden.
			if(_Perolometro!=null){ Estrelas[0].transform.parent = _Perolometro.transform;}
			// A zero anchoredPosition puts the star on its anchors inside the meter it now belongs
			// to.
			Estrelas[0].rectTransform.anchoredPosition = new Vector2(0,0);
			// Only stars that were earned fade in, and each adds a 0.5 s pause; unearned stars
			// stay at alpha 0 with no wait.
			if(pontuacaoPerolas>0.7f){ Estrelas[0].CrossFadeAlpha(1,0.5f,false);Estrelas[0].transform.SetAsLastSibling();yield return new WaitForSeconds(0.5f);}

			if(_Eletrometro!=null){ Estrelas[1].transform.parent = _Eletrometro.transform;}
			Estrelas[1].rectTransform.anchoredPosition = new Vector2(0,0);
			if(pontuacaoEletrometro>0.7f){ Estrelas[1].CrossFadeAlpha(1,0.5f,false);Estrelas[1].transform.SetAsLastSibling();yield return new WaitForSeconds(0.5f);}

			if(_Aguometro!=null){ Estrelas[2].transform.parent = _Aguometro.transform;}
			Estrelas[2].rectTransform.anchoredPosition = new Vector2(0,0);
			if(pontuacaoAgua>0.7f){ Estrelas[2].CrossFadeAlpha(1,0.5f,false);Estrelas[2].transform.SetAsLastSibling();yield return new WaitForSeconds(0.5f);}

			//animacao de entrada das importantes primeiras informações
			for(int iii=0;iii<ImagensParaFadeIn2.Length;iii++)
			{
				ImagensParaFadeIn2[iii].CrossFadeAlpha(1,0.5f,false);
			}
			for(int ii=0;ii<TextosParaFadeIn2.Length;ii++)
			{
				TextosParaFadeIn2[ii].CrossFadeAlpha(1,0.5f,false);
			}

			//animacao dos textos
			yield return new WaitForSeconds(0.5f);
			// Rounded up, so fills 0.5, 0.5 and 0 average to 0.333, giving 33.33 and a display of
			// 34%. The count rises by one percent per frame, and with a final score of 0 the loop
			// never runs and the text is left unchanged.
			int porcentagemFinal=Mathf.CeilToInt(pontuacaoFinal*100);
			for(int ii=0;ii<porcentagemFinal;)
			{
				ii++;
				PorcentagemDeConclusao.text = ""+ii+"%";
				yield return new WaitForEndOfFrame();
				continue;
			}
			MensagemDeFeedBackConclusao.transform.SetAsLastSibling();
			// The message and font size follow the star count; zero stars use Mensagem4 and
			// TamanhoDaFonte4.
			if(estrelasCont==1){ MensagemDeFeedBackConclusao.text = Mensagem1; MensagemDeFeedBackConclusao.fontSize = TamanhoDaFonte1;}
			else if(estrelasCont==2){ MensagemDeFeedBackConclusao.text = Mensagem2; MensagemDeFeedBackConclusao.fontSize = TamanhoDaFonte2;}
			else if(estrelasCont==3){ MensagemDeFeedBackConclusao.text = Mensagem3; MensagemDeFeedBackConclusao.fontSize = TamanhoDaFonte3;}
			else{ MensagemDeFeedBackConclusao.text = Mensagem4;  MensagemDeFeedBackConclusao.fontSize = TamanhoDaFonte4;}
			yield return new WaitForSeconds(0.5f);
			// From here on Update accepts the exit press.
			InputEnabled = true;
			// These fades pass true for ignoreTimeScale, unlike the intro fades, so they run even
			// while time is paused.
			BotaoA.CrossFadeAlpha(1,0.5f,true);
			for(int ii=0;ii<MensagemFinalFadeIn.Length;ii++)
			{
				MensagemFinalFadeIn[ii].CrossFadeAlpha(1,0.5f,true);
			}
			for(int ii=0;ii<MensagemFinalTextFadeIn.Length;ii++)
			{
				MensagemFinalTextFadeIn[ii].CrossFadeAlpha(1,0.5f,true);
			}
			// Not awaited: the pulse runs in its own coroutine while this one carries on.
			PulsarTexto(MensagemDeFeedBackConclusao,2,10);

			//RECARREGA O CHARACTER BEHAVIOR PARA A SAÍDA DA ÁREA DO BOTÃO A,FUNÇÃO DE MOVIMENTO
			LevelManager._player.BehaviorState.InButtonActivatedZone = true;
			LevelManager._player.BehaviorState.ButtonActivatedZone = this;

			//RETIRA O CONTROLE DOS PERSONAGEM MAIS UMA VEZ CASO A SAÍDA DA ÁREA DO BOTÃO A TENHA DEVOLVIDO
			if(Time.frameCount>2)
			{
				// Freezes again after the zone assignment above, again only after the first two
				// frames.
				GameManager.Instance.FreezeCharacter();
			}
		}


		/// <summary>
		/// Only starts PulsarTextoCo, so the caller returns at once.
		/// </summary>
		public void PulsarTexto(Text texto, float escala, float velocidadelerp)
		{
			StartCoroutine (PulsarTextoCo(texto,escala,velocidadelerp));	
		}

		IEnumerator PulsarTextoCo(Text texto, float escala, float velocidadelerp)
		{
			// Grows the scale toward twice the starting x scale, then shrinks it back; each loop
			// ends within 0.1 of its target because Lerp never reaches it exactly. From scale 1 it
			// grows past 1.9, then falls below 1.1.
			float valorInicialDeScala = texto.transform.localScale.x;
			float valorFinalDeScala = texto.transform.localScale.x*2;
			while(texto.transform.localScale.x < valorFinalDeScala - 0.1f)
			{
				texto.transform.localScale = Vector3.Lerp(texto.transform.localScale, new Vector3(valorFinalDeScala,valorFinalDeScala,valorFinalDeScala), velocidadelerp*Time.deltaTime);
				yield return new WaitForEndOfFrame();
			}
			while(texto.transform.localScale.x > valorInicialDeScala + 0.1f)
			{
				texto.transform.localScale = Vector3.Lerp(texto.transform.localScale, new Vector3(valorInicialDeScala,valorInicialDeScala,valorInicialDeScala), velocidadelerp*Time.deltaTime);
				yield return new WaitForEndOfFrame();
			}
		}

		/// <summary>
		/// Left empty on purpose, since input is read in Update instead.
		/// </summary>
		public override void TriggerButtonAction()
		{

		}

		public void Update() 
		{ 
			if (Input.GetButtonDown("Jump") || Input.GetButtonDown("Fire") )
			{
				// StopAllCoroutines halts every coroutine on this component, including a running
				// text pulse or blur ramp, before the exit sequence begins.
				if (!coroutineFadeOutLigada && InputEnabled) { StopAllCoroutines (); StartCoroutine (AnimacaoBotaoA ()); }
			}
		}

		IEnumerator AnimacaoBotaoA()
		{
			// Set before the first yield, because StartCoroutine runs the body straight away up to
			// that point.
			coroutineFadeOutLigada = true;
			yield return new WaitForEndOfFrame();
			BotaoA.CrossFadeAlpha(0,1,true);
			for(int iii=0;iii<ImagensParaFadeInIntro.Length;iii++)
			{
				ImagensParaFadeInIntro[iii].CrossFadeAlpha(0,1,false);
			}
			for(int ii=0;ii<TextosParaFadeInIntro.Length;ii++)
			{
				TextosParaFadeInIntro[ii].CrossFadeAlpha(0,1,false);
			}
			for(int i=0;i<Estrelas.Length;i++)
			{
				Estrelas[i].CrossFadeAlpha(0,1,false);
			}
			for(int ii=0;ii<ImagensParaFadeIn2.Length;ii++)
			{
				ImagensParaFadeIn2[ii].CrossFadeAlpha(0,1,false);
			}
			for(int ii=0;ii<TextosParaFadeIn2.Length;ii++)
			{
				TextosParaFadeIn2[ii].CrossFadeAlpha(0,1,false);
			}
			for(int ii=0;ii<MensagemFinalFadeIn.Length;ii++)
			{
				MensagemFinalFadeIn[ii].CrossFadeAlpha(0,1,false);
			}
			for(int ii=0;ii<MensagemFinalTextFadeIn.Length;ii++)
			{
				MensagemFinalTextFadeIn[ii].CrossFadeAlpha(0,1,false);
			}
			// The meters' child graphics, including the stars reparented under them, fade too; a
			// missing meter yields an empty array, so its loops do nothing.
			Image[] ImagensElectrometro = _Eletrometro!=null ? _Eletrometro.GetComponentsInChildren<Image>() : new Image[0];
			Text[] TextosElectrometro = _Eletrometro!=null ? _Eletrometro.GetComponentsInChildren<Text>() : new Text[0];
			foreach(Image i in ImagensElectrometro)
			{
				i.CrossFadeAlpha(0,1,false);
			}
			foreach(Text t in TextosElectrometro)
			{
				t.CrossFadeAlpha(0,1,false);
			}
			Image[] ImagensAguometro = _Aguometro!=null ? _Aguometro.GetComponentsInChildren<Image>() : new Image[0];
			Text[] TextosAguometro = _Aguometro!=null ? _Aguometro.GetComponentsInChildren<Text>() : new Text[0];
			foreach(Image i in ImagensAguometro)
			{
				i.CrossFadeAlpha(0,1,false);
			}
			foreach(Text t in TextosAguometro)
			{
				t.CrossFadeAlpha(0,1,false);
			}
			Image[] ImagensPerola = _Perolometro!=null ? _Perolometro.GetComponentsInChildren<Image>() : new Image[0];
			Text[] TextosPerola = _Perolometro!=null ? _Perolometro.GetComponentsInChildren<Text>() : new Text[0];
			foreach(Image i in ImagensPerola)
			{
				i.CrossFadeAlpha(0,1,false);
			}
			foreach(Text t in TextosPerola)
			{
				t.CrossFadeAlpha(0,1,false);
			}
			// The blur ramp runs alongside the one-second fades and does not hold up the scene
			// load below.
			FocusBlurOut();

			// Waits just over the one-second fade length before leaving; a TempoFadeInOutBlur
			// longer than that is cut short by the scene load.
			yield return new WaitForSeconds(1);
			yield return new WaitForSeconds(0.01f);
			yield return new WaitForEndOfFrame();
			// Movement is restored before the load so the next scene starts with CanMove true.
			GameManager.Instance.CanMove=true;
			PlayerPrefsSetScore();
			SceneManager.LoadScene(VaiParaOLevel);
		}

		public void PlayerPrefsSetScore()
		{
			// Keys are the meter name joined with the active scene name, so each level stores its
			// own three fills.
			string minhacena = SceneManager.GetActiveScene().name;
			int jafoiCont = 0;
			//Se eu ja fiz mais que isso, não tenho que resetar os scores.
			if(PlayerPrefs.GetFloat("Eletrometro"+minhacena)>0.7f){jafoiCont+=1;}
			if(PlayerPrefs.GetFloat("Aguometro"+minhacena)>0.7f){jafoiCont+=1;}
			if(PlayerPrefs.GetFloat("Perolometro"+minhacena)>0.7f){jafoiCont+=1;}
			// Records are compared by star count, not raw fill. Stored fills of 0.8, 0.5 and 0.9
			// count 2, so a one-star run writes nothing, while a three-star run overwrites all
			// three values, even ones that are lower.
			if(jafoiCont<estrelasCont)
			{
				PlayerPrefs.SetFloat("Eletrometro"+minhacena, pontuacaoEletrometro);
				PlayerPrefs.SetFloat("Aguometro"+minhacena, pontuacaoAgua);
				PlayerPrefs.SetFloat("Perolometro"+minhacena, pontuacaoPerolas);
				print("RECORD");
			}
			// Saves to disk whether or not a new record was written.
			PlayerPrefs.Save();
		}

		public void FocusBlurOut()
		{
			if(ScreenGaussianBlur==null){ return;}
			StartCoroutine(GaussianOut());
		}

		IEnumerator GaussianIn()
		{
			// Ramps _BlurFactor linearly from 0 toward 1 over TempoFadeInOutBlur seconds; with a
			// length of 0 the loop is skipped and the factor jumps straight to 1.
			ScreenGaussianBlur.ScreenMat.SetFloat ("_BlurFactor", 0f);
			float tempoDecorrido=0;
			yield return new WaitForEndOfFrame();
			while(tempoDecorrido<TempoFadeInOutBlur)
			{
				tempoDecorrido+=Time.deltaTime;
				ScreenGaussianBlur.ScreenMat.SetFloat ("_BlurFactor", tempoDecorrido/TempoFadeInOutBlur);
				yield return new WaitForEndOfFrame();
			}
			// The last loop step can pass 1, so the factor is set exactly at the end.
			ScreenGaussianBlur.ScreenMat.SetFloat ("_BlurFactor", 1);
		}

		/// <summary>
		/// Lowers _BlurFactor from 1 to 0 over TempoFadeInOutBlur seconds, starting from the full
		/// blur that GaussianIn left.
		/// </summary>
		IEnumerator GaussianOut()
		{
			ScreenGaussianBlur.ScreenMat.SetFloat ("_BlurFactor", 1f);
			float tempoDecorrido=0;
			yield return new WaitForEndOfFrame();
			while(tempoDecorrido<TempoFadeInOutBlur)
			{
				tempoDecorrido+=Time.deltaTime;
				// Can drop slightly below 0 on the last frame, which the final assignment
				// corrects.
				ScreenGaussianBlur.ScreenMat.SetFloat ("_BlurFactor", 1-(tempoDecorrido/TempoFadeInOutBlur));
				yield return new WaitForEndOfFrame();
			}
			ScreenGaussianBlur.ScreenMat.SetFloat ("_BlurFactor", 0);
		}		

		public void FocusBlurIn()
		{
			if(ScreenGaussianBlur==null){ return;}
			StartCoroutine(GaussianIn());
		}

		void FinalizarCena()
		{
			// Restores movement, unlocks the character, saves the record and loads the next scene
			// at once, with no fades or blur.
			GameManager.Instance.CanMove=true;
			Singleton<LevelManager>.Instance._playerController.DestravaPersonagem();
			PlayerPrefsSetScore();
			SceneManager.LoadScene(VaiParaOLevel);
		}
	}
}
