/*
 * Checks the HUD meters, fades, popups and small UI buttons. Each piece is built with
 * TestScene.Make, driven by a direct call or SendMessage, and advanced with EngineLoop; the test
 * then reads fill amounts, texts and canvas alpha. Alpha and Meters are shared helpers, and
 * TriggerTests also uses Alpha to follow a message's fade.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestScene;

namespace Game.Tests
{
	public class UiTests
	{
		/// <summary>
		/// Fades are read from the CanvasRenderer's alpha, not from the graphic's color.
		/// </summary>
		internal static float Alpha(Graphic g) => g.canvasRenderer.GetAlpha();

		// The level's three meters, under the names the score screen looks for.
		internal static (Aguometro, Eletrometro, ContadorDeItem) Meters()
		{
			Aguometro agua = Make<Aguometro>("AguômetroRecipiente");
			agua.AguaFillImage = Make<Image>("AguaFill");
			agua.texto = Make<Text>("AguaTexto");
			Eletrometro eletro = Make<Eletrometro>("EletrômetroRecipiente");
			eletro.QuantiaFillImage = Make<Image>("EletroFill");
			eletro.texto = Make<Text>("EletroTexto");
			ContadorDeItem perolas = Make<ContadorDeItem>("PerolaRecipiente");
			perolas.PerolaFillImage = Make<Image>("PerolaFill");
			perolas.HUDContadorTexto = Make<Text>("PerolaTexto");
			return (agua, eletro, perolas);
		}

		[Fact]
		public void TheMetersEaseUpToTheirNewLevelAndSnapDown()
		{
			Reset();
			var (agua, eletro, perolas) = Meters();
			EngineLoop.Step();
			Assert.Equal("0%", agua.texto.text);
			// Pearls count against 20, so five pearls read 5/20 at once and fill 5 / 20 = 0.25.
			Assert.Equal("0/20", perolas.HUDContadorTexto.text);

			// the amounts come by SendMessage with an int, as EncostaAciona sends them
			agua.SendMessage("SubirNivelDeAgua", 50);
			eletro.SendMessage("Adicionar", 30);
			eletro.SendMessage("Adicionar", 30);
			perolas.SendMessage("Adicionar", 5);
			Assert.Equal("5/20", perolas.HUDContadorTexto.text);
			EngineLoop.Run(1);
			// Water eases up: after 1 s the fill is partway between 0 and 0.5, and after 8 s it
			// has reached 0.5.
			Assert.InRange(agua.AguaFillImage.fillAmount, 0.05f, 0.4f);
			EngineLoop.Run(7);
			Assert.Equal(0.5f, agua.AguaFillImage.fillAmount);
			Assert.Equal("50%", agua.texto.text);
			// The two sends of 30 add up to 60, shown as a 0.6 fill and 60%.
			Assert.Equal(0.6f, eletro.QuantiaFillImage.fillAmount, 5);
			Assert.Equal("60%", eletro.texto.text);
			Assert.Equal(0.25f, perolas.PerolaFillImage.fillAmount, 3);

			// a lower level is not eased: it snaps at once
			agua.SubirNivelDeAgua(-20);
			EngineLoop.Step();
			// Subtracting 20 from 50 gives 30%, which shows after a single step.
			Assert.Equal(0.3f, agua.AguaFillImage.fillAmount, 5);
			Assert.Equal("30%", agua.texto.text);
			Assert.Empty(Errors);
		}

		[Fact]
		public void APopupFadesInStaysFadesOutAndIsDestroyed()
		{
			Reset();
			GameObject popup = new GameObject("Popup");
			popup.SetActive(false);
			ApareceESome aparece = popup.AddComponent<ApareceESome>();
			Text texto = Make<Text>("Texto");
			aparece.Textos = new[] { texto };
			aparece.Imagens = new Image[0];
			// The texts and images are set while the popup is inactive, so its enable finds them
			// already filled in.
			popup.SetActive(true);
			Assert.Equal(0f, Alpha(texto));
			EngineLoop.Run(0.4f);
			Assert.Equal(1f, Alpha(texto));
			EngineLoop.Run(5.2f);
			// The fade-in takes 0.4 s. By 5.6 s the popup is already fading out, and it is
			// destroyed before 9.4 s.
			Assert.InRange(Alpha(texto), 0.5f, 0.99f);
			Assert.True(popup);
			EngineLoop.Run(3.8f);
			Assert.False(popup);
			Assert.Empty(Errors);
		}

		[Fact]
		public void ImagesAreSwitchedOnAndFadedInThenFadedOutAndSwitchedOff()
		{
			Reset();
			Image imagem = Make<Image>("Imagem");
			imagem.gameObject.SetActive(false);
			LigaImagemUiEFazFadeInOut liga = Make<LigaImagemUiEFazFadeInOut>("Liga");
			liga.ImagensFades = new[] { imagem.gameObject };
			EngineLoop.Step();
			liga.FadeIn();
			Assert.True(imagem.gameObject.activeSelf);
			EngineLoop.Run(0.6f);
			Assert.Equal(1f, Alpha(imagem));
			liga.FadeOut();
			EngineLoop.Run(0.6f);
			Assert.Equal(0f, Alpha(imagem));
			// After the 0.6 s fade-out the image is transparent but still active; it is switched
			// off only by 1.2 s.
			Assert.True(imagem.gameObject.activeSelf);
			EngineLoop.Run(0.6f);
			Assert.False(imagem.gameObject.activeSelf);
			Assert.Empty(Errors);
		}

		[Fact]
		public void SpritesAndObjectsAreHiddenThenShownOrDestroyed()
		{
			Reset();
			SpriteRenderer sprite = Make<SpriteRenderer>("Sprite");
			GameObject objeto = new GameObject("Objeto");
			SpritesFadeout fade = Make<SpritesFadeout>("Fade");
			fade.spriteRenderers = new[] { sprite };
			fade.ObjetosADesativarAtivar = new[] { objeto };
			fade.DestruirEstesObjetos = false;
			// Each Acionar flips both the sprites and the listed objects.
			fade.SendMessage("Acionar");
			Assert.False(sprite.enabled);
			Assert.False(objeto.activeSelf);
			fade.SendMessage("Acionar");
			Assert.True(sprite.enabled);
			Assert.True(objeto.activeSelf);

			fade.DestruirEstesObjetos = true;
			fade.SendMessage("Acionar");
			// With DestruirEstesObjetos set, the objects are destroyed. The step lets Unity's
			// end-of-frame Destroy complete before the check.
			EngineLoop.Step();
			Assert.False(objeto);
			// the sprites still toggle once the objects are gone
			fade.SendMessage("Acionar");
			Assert.True(sprite.enabled);
			fade.SendMessage("Acionar");
			Assert.False(sprite.enabled);
			Assert.Empty(Errors);
		}

		[Fact]
		public void TheImageFadesToHalfInThreeSecondsEvenWhilePaused()
		{
			Reset();
			apagarepois apaga = Make<apagarepois>("Apaga");
			apaga.imagem = Make<Image>("Imagem");
			Time.timeScale = 0f;
			EngineLoop.Run(1.5f);
			// With timeScale 0 the fade is expected to follow real time: 1.5 s of a 3 s fade gives
			// alpha 0.75, and the full 3 s gives 0.5.
			Assert.Equal(0.75f, Alpha(apaga.imagem), 1);
			EngineLoop.Run(1.6f);
			Assert.Equal(0.5f, Alpha(apaga.imagem));
		}

		[Fact]
		public void TheMuteButtonTogglesTheVolumeAndItsSprite()
		{
			Reset();
			AudioListener.volume = 1f;
			AudioConfig config = Make<AudioConfig>("Som");
			Image botao = config.gameObject.AddComponent<Image>();
			config.SoundOffSprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
			config.SoundOnSprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
			// Each call switches the volume between 1 and 0 and sets the Image's sprite to match.
			config.MuteDesmute();
			Assert.Equal(0f, AudioListener.volume);
			Assert.Same(config.SoundOffSprite, botao.sprite);
			config.MuteDesmute();
			Assert.Equal(1f, AudioListener.volume);
			Assert.Same(config.SoundOnSprite, botao.sprite);
		}

		[Fact]
		public void DeletingTheProfileKeepsOnlyTheFirstLevel()
		{
			Reset();
			PlayerPrefs.SetFloat("AguometroFase1", 0.9f);
			// Apagaprofile removes the saved meter key and writes LastLevel back as Level 1.
			Make<apagaProfile>("Apaga").Apagaprofile();
			Assert.False(PlayerPrefs.HasKey("AguometroFase1"));
			Assert.Equal("Level 1", PlayerPrefs.GetString("LastLevel"));
		}

		[Fact]
		public void TheFadeOutButtonHidesItsImageAtOnce()
		{
			Reset();
			OutrasFuncoes funcoes = Make<OutrasFuncoes>("Funcoes");
			Image imagem = funcoes.gameObject.AddComponent<Image>();
			funcoes.fadeOut();
			Assert.Equal(0f, Alpha(imagem));
		}
	}
}
