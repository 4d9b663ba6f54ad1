using System.Linq;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class BossTests
	{
		// Five characters standing from x 0 leftwards, and the right iron boss "FERRO" at (10, 3) with its
		// life bar and, as child 0, the hitbox (layer 13) that relays its animation events and hits.
		static FinalBossFerroDireito Ferro()
		{
			LevelManager level = TestScene.Level();
			// Character i stands at x = -2i (0, -2, -4, -6, -8) and y 0.5. Index 0 is the one the
			// shot test later reads as Paxua.
			level.PersonagensInstanciados = Enumerable.Range(0, 5)
				.Select(i => TestScene.Character<CharacterBehavior>(i, new Vector3(-2 * i, 0.5f, 0))).ToArray();
			GameObject go = TestScene.Make("FERRO", new Vector3(10, 3, 0), typeof(Animator), typeof(SpriteRenderer));
			GameObject corpo = TestScene.Make("Corpo", new Vector3(10, 2, 0), typeof(FinalBossFerroDireitoCommunicate));
			corpo.layer = 13;
			TestScene.Box(corpo, new Vector2(2, 2), true);
			// The box is added before parenting. SetParent keeps the world position, so the body
			// stays at (10, 2), one unit below the boss root, and becomes child 0, which the tests
			// fetch with GetChild(0).
			corpo.transform.SetParent(go.transform);
			FinalBossFerroDireito boss = go.AddComponent<FinalBossFerroDireito>();
			corpo.GetComponent<FinalBossFerroDireitoCommunicate>()._FinalBossFerroDireito = boss;
			boss._animator = go.GetComponent<Animator>();
			boss._renderer = go.GetComponent<SpriteRenderer>();
			boss.parametroAttackA = "AtaqueA";
			boss.parametroAttackB = "AtaqueB";
			boss.parametroLevandoDano = "Dano";
			boss.parametroMorrer = "Morrer";
			// 102 is three hits of 34, the damage the tests deal, so the third accepted hit leaves
			// exactly 0.
			boss.Health = 102;
			boss._clone_LifeBar = TestScene.Make("LifeBar", Vector3.zero);
			boss.RaioDestruir = TestScene.Make("RaioDestruir", Vector3.zero);
			boss.CameraLookOffsetDaBatalha = TestScene.Make("Batalha", new Vector3(8, 4, 0)).transform;
			// Every reference above is set before this first frame, so the boss's first frame
			// already sees them.
			EngineLoop.Step();
			return boss;
		}

		// A prefab kept out of the scene under an inactive holder.
		static GameObject Prefab(string name)
		{
			GameObject holder = new GameObject("Prefabs"), prefab = new GameObject(name);
			// The holder is inactive, so the prefab is inactive in the hierarchy while its own
			// activeSelf stays true. The tests only look for the copies made from it, found by
			// their "(Clone)" names.
			holder.SetActive(false);
			prefab.transform.SetParent(holder.transform);
			return prefab;
		}

		/// <summary>
		/// This matches exact names, so a prefab and its "Name(Clone)" copies are counted apart.
		/// </summary>
		static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

		[Fact]
		public void TheLevelStartsTheFightAndTheCameraGoesToTheBattle()
		{
			FinalBossFerroDireito boss = Ferro();
			boss.ZoomCamera = -5;
			boss.gameObject.SendMessage("Acionar");
			Assert.True(boss.perseguir && boss.Atacar && boss.atacarAtirar);
			Assert.True(boss._animator.GetBool("AtaqueA"));
			EngineLoop.Run(3);
			Transform camera = GameObject.Find("Regular Camera").transform;
			// After 3 s the camera must be within 0.01 of the Batalha target's x and y (8, 4), at
			// z -15. The message prints the actual position when this fails.
			Assert.True((camera.position - new Vector3(8, 4, -15)).magnitude < 0.01f, camera.position.ToString());

			// Fire sets corta only while held; releasing clears it, and a single touch sets it
			// again.
			EngineLoop.PressButton("Fire");
			EngineLoop.Step();
			Assert.True(boss.corta);
			EngineLoop.ReleaseButton("Fire");
			EngineLoop.Step();
			Assert.False(boss.corta);
			EngineLoop.SetTouchCount(1);
			EngineLoop.Step();
			Assert.True(boss.corta);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void ShotsAimAtThePlayerAndAReflectedOneHurtsTheBoss()
		{
			FinalBossFerroDireito boss = Ferro();
			GameObject tiro = Prefab("Tiro");
			TestScene.Box(tiro, new Vector2(0.5f, 0.5f), true);
			FinalBossFerroDireitoProjetil projetil = tiro.AddComponent<FinalBossFerroDireitoProjetil>();
			projetil._rigidbody = tiro.AddComponent<Rigidbody2D>();
			projetil._rigidbody.gravityScale = 0;
			projetil.Colisor = tiro.GetComponent<BoxCollider2D>();
			projetil.ParticulaExposao = Prefab("Explosao");
			tiro.AddComponent<ParticleSystem>();
			for (int i = 0; i < 3; i++) TestScene.Make("Rastro", Vector3.zero, typeof(ParticleSystem)).transform.SetParent(tiro.transform);
			boss._projetilPrefab = tiro;
			// The aim point sits 1/3 above 4.5. The expected first velocity (-6, -8) has length
			// 10.
			boss._TargeProjetil = TestScene.Make("Mira", new Vector3(3, 4.5f + 1 / 3f, 0)).transform;
			// the player's attack (layer 25) stands in the shot's way
			GameObject ataque = TestScene.Make("Ataque", new Vector3(1.5f, 2.8f, 0));
			ataque.layer = 25;
			TestScene.Box(ataque, Vector2.one, true);
			GameObject corpo = boss.transform.GetChild(0).gameObject;
			EngineLoop.Run(5);

			corpo.SendMessage("AtiraProjetil");
			GameObject primeiro = GameObject.Find("Tiro(Clone)");
			Vector2 velocidade = primeiro.GetComponent<Rigidbody2D>().velocity;
			Assert.Equal(-6f, velocidade.x, 3);
			Assert.Equal(-8f, velocidade.y, 3);
			EngineLoop.Run(1.5f);
			// 102 - 34 = 68: the reflected shot cost the boss one hit, and the hurt and AtaqueB
			// bools are both set.
			Assert.Equal(68, boss.Health);
			Assert.True(boss._animator.GetBool("Dano") && boss._animator.GetBool("AtaqueB"));
			Assert.Equal(Vector2.zero, primeiro.GetComponent<Rigidbody2D>().velocity);
			// After impact the shot object stays in the scene with zero velocity, but its
			// projectile component is gone.
			Assert.Null(primeiro.GetComponent<FinalBossFerroDireitoProjetil>());
			corpo.SendMessage("FimDano");
			corpo.SendMessage("FimAtaqueB");
			Assert.False(boss._animator.GetBool("Dano") || boss._animator.GetBool("AtaqueB"));

			// out of the way, the next shot hits the player; the attack cannot send it on after the impact
			ataque.transform.position = new Vector3(30, 30, 0);
			corpo.SendMessage("AtiraProjetil");
			// Single() requires exactly one projectile component in the scene. The first shot lost
			// its component, so this finds only the new one.
			GameObject segundo = Object.FindObjectsOfType<FinalBossFerroDireitoProjetil>().Single().gameObject;
			EngineLoop.Run(1);
			CharacterBehavior paxua = LevelManager.Instance.PersonagensInstanciados[0];
			// With the attack moved away, the second shot reaches character 0. Moving the attack
			// onto the stopped shot afterwards leaves it at zero velocity.
			Assert.Equal(70, paxua.Health);
			ataque.transform.position = segundo.transform.position;
			EngineLoop.Run(0.5f);
			Assert.Equal(Vector2.zero, segundo.GetComponent<Rigidbody2D>().velocity);

			// a wall (layer 8) stops the third; each shot is gone 3 s after its impact
			ataque.layer = 8;
			ataque.transform.position = new Vector3(1.5f, 2.8f, 0);
			corpo.SendMessage("AtiraProjetil");
			EngineLoop.Run(1);
			// One explosion per shot so far gives three. Three seconds later no "Tiro(Clone)" is
			// left, and both health values are unchanged.
			Assert.Equal(3, Count("Explosao(Clone)"));
			EngineLoop.Run(3);
			Assert.Equal(0, Count("Tiro(Clone)"));
			Assert.Equal(68, boss.Health);
			Assert.Equal(70, paxua.Health);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void HitsInsideTheImmunityAreDroppedAndAtZeroTheBossGreysAndHandsOverToLimao()
		{
			FinalBossFerroDireito boss = Ferro();
			boss._SFXdor = AudioClip.Create("dor", 44100, 1, 44100, false);
			boss.gameObject.SendMessage("Acionar");
			GameObject corpo = boss.transform.GetChild(0).gameObject;
			int[] vidas = new int[5];
			for (int i = 0; i < 5; i++)
			{
				// hits at 3, 6, 8, 12 and 18 s
				EngineLoop.Run(new[] { 3, 3, 2, 4, 6 }[i]);
				// Expected health after each hit is 102, 68, 68, 34, 0. The hits at 3 s and 8 s
				// change nothing, each other hit takes 34, and right after the hit at 6 s the
				// renderer is off.
				corpo.SendMessage("TakeDamage", 34);
				vidas[i] = boss.Health;
				if (i == 1) Assert.False(boss._renderer.enabled);
			}
			Assert.Equal(new[] { 102, 68, 68, 34, 0 }, vidas);
			// TempAudio is the object the pain clip's playback leaves behind; the test only checks
			// that it exists.
			Assert.NotNull(GameObject.Find("TempAudio"));
			Assert.True(boss.morreu && boss.AnimacaoMorrendo && !boss.perseguir && !boss.Atacar);
			Assert.True(boss._animator.GetBool("Morrer"));
			EngineLoop.Step();
			// One frame after death the RaioDestruir object is gone.
			Assert.Null(GameObject.Find("RaioDestruir"));

			EngineLoop.Run(2);
			Assert.Equal(Color.white, boss._renderer.material.color);
			EngineLoop.Run(0.2f);
			// The sprite stays white for 2 s after death, then by 2.2 s turns grey (0.2, 0.2, 0.2)
			// with the renderer back on.
			Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1), boss._renderer.material.color);
			Assert.True(boss._renderer.enabled);
			EngineLoop.Run(0.8f);
			// Index 3 is the fourth of the five characters, the same slot the intro gives to
			// DestinoLimao. Character switching is then locked, and both the boss and its life bar
			// are destroyed.
			Assert.Equal(3, LevelManager.Instance.IndexDoPersonagemAtivo);
			Assert.True(LevelManager.Instance.travarTrocaDePersonagens);
			// This compares with == rather than Assert.Null, because UnityEngine.Object's ==
			// treats a destroyed object as null.
			Assert.True(boss == null);
			Assert.Null(GameObject.Find("LifeBar"));
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void BeamPatternsSwitchTheirBeamsOneByOneAndAllTogether()
		{
			FinalBossFerroDireito boss = Ferro();
			boss.Raios = Enumerable.Range(0, 7).Select(i => BeamScene.Beam<Raio>(new Vector3(20 + 3 * i, 3, 0))).ToArray();
			foreach (Raio raio in boss.Raios) raio.Deligado = true;
			// Seven beams stand at x 20, 23, ... 38, each placed off and paired with a lazer that
			// starts off.
			boss.LazersDosRaios = boss.Raios.Select(r => BeamScene.Lazer(r, true)).ToArray();
			EngineLoop.Step();
			GameObject corpo = boss.transform.GetChild(0).gameObject;
			// '1' in Raios means the beam is lit (not Deligado); '1' in Lazers means the lazer's
			// sprite is shown.
			string Raios() => string.Concat(boss.Raios.Select(r => r.Deligado ? '0' : '1'));
			string Lazers() => string.Concat(boss.LazersDosRaios.Select(l => l.GetComponent<SpriteRenderer>().enabled ? '1' : '0'));

			for (int i = 0; i < 4; i++) corpo.SendMessage("AcionarMaisRaio");
			Assert.Equal("1111000", Raios());
			// Four calls light beams 0 to 3, but only lazers 1 to 3 show.
			Assert.Equal("0111000", Lazers());
			corpo.SendMessage("AcionarDesacionarTodosOsRaios");
			Assert.Equal("0000000", Raios());
			Assert.Equal("0000000", Lazers());
			// Switching everything off also moves the pattern counter from 0 to 1.
			Assert.Equal(1, boss.AtaqueBA_BB);

			// pattern 1 fires the beams from index 4
			for (int i = 0; i < 3; i++) corpo.SendMessage("AcionarMaisRaio");
			// In pattern 1, three calls light beams 4 to 6, while only lazers 5 and 6 show.
			Assert.Equal("0000111", Raios());
			Assert.Equal("0000011", Lazers());
			corpo.SendMessage("AcionarDesacionarTodosOsRaios");
			Assert.Equal("0000000", Raios());
			Assert.Equal("0000000", Lazers());
			Assert.Equal(0, boss.AtaqueBA_BB);
			// After the second all-off the pattern returns to 0 and the count of lit beams resets.
			Assert.Equal(0, boss.RaiosAcionados);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void TheIntroPansToTheBossWhoLaughsThenTeleportsTheFiveAndReleasesThePlayer()
		{
			LevelManager level = TestScene.Level();
			CharacterBehavior[] personagens = Enumerable.Range(0, 5)
				.Select(i => TestScene.Character<CharacterBehavior>(i, new Vector3(-3 * i, 0.5f, 0))).ToArray();
			level.PersonagensInstanciados = personagens;
			GameObject gatilho = TestScene.Make("Gatilho", new Vector3(0, 0.5f, 0), typeof(BossApresentacao));
			TestScene.Box(gatilho, Vector2.one, true);
			BossApresentacao intro = gatilho.GetComponent<BossApresentacao>();
			intro.LerparCameraPara = TestScene.Make("Tv", new Vector3(0, 10, 0)).transform;
			// Destinations are at x 20, 23, 26, 29, 32, handed out in the order Paxua, Paramin,
			// Lima, Limao, Brauna.
			Transform[] destinos = Enumerable.Range(0, 5).Select(i => TestScene.Make("Destino", new Vector3(20 + 3 * i, 0.5f, 0)).transform).ToArray();
			intro.DestinoPaxua = destinos[0];
			intro.DestinoParamin = destinos[1];
			intro.DestinoLima = destinos[2];
			intro.DestinoLimao = destinos[3];
			intro.DestinoBrauna = destinos[4];
			intro.ParticulaEntrada = Prefab("Entrada");
			intro.ParticulaSaida = Prefab("Saida");
			intro.AnimatorAExecutarQuandoChegarLa = TestScene.Make<Animator>("Boss");
			// 441000 samples at 44100 Hz make a 10 s laugh.
			intro._risada = AudioClip.Create("risada", 441000, 1, 44100, false);
			intro.tempoDeEsperaParaTeleportarDepoisQueAParticulaInstanciou = 0.5f;

			EngineLoop.Run(1.5f);
			Assert.True(intro.AnimatorAExecutarQuandoChegarLa.GetBool("Rindo"));
			Assert.NotNull(GameObject.Find("TempAudio"));
			Assert.False(personagens[0].BehaviorState.CanMoveFreely);
			// entering again starts no second intro
			personagens[0].transform.position = new Vector3(5, 0.5f, 0);
			EngineLoop.Step();
			personagens[0].transform.position = new Vector3(0, 0.5f, 0);
			EngineLoop.Step();
			EngineLoop.Run(3);
			Assert.False(intro.AnimatorAExecutarQuandoChegarLa.GetBool("Rindo"));
			EngineLoop.Run(30);
			// After the long run every character stands exactly on its destination, with one entry
			// and one exit particle each.
			for (int i = 0; i < 5; i++) Assert.Equal(destinos[i].position, personagens[i].transform.position);
			Assert.Equal(5, Count("Entrada(Clone)"));
			Assert.Equal(5, Count("Saida(Clone)"));
			Assert.True(personagens[0].BehaviorState.CanMoveFreely);
			Assert.True(level.travarTrocaDePersonagens);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void TheIntroWithoutACameraControllerLogsAndLeavesThePlayerLocked()
		{
			TestScene.Reset();
			TestScene.Make("Regular Camera", Vector3.zero);
			CharacterBehavior player = TestScene.Player(Vector3.zero);
			// Only an object named Regular Camera exists, with no camera controller. The intro
			// logs exactly one error and the player stays locked.
			TestScene.Box(TestScene.Make("Gatilho", Vector3.zero, typeof(BossApresentacao)), Vector2.one, true);
			EngineLoop.Run(1);
			Assert.Single(TestScene.Errors);
			Assert.False(player.BehaviorState.CanMoveFreely);
		}

		[Fact]
		public void TheBossElectrifiesTheWaterWhileInsideAndItsSoundFadesWhenOffForGood()
		{
			TestScene.Reset();
			GameObject agua = TestScene.Make("Agua", Vector3.zero, typeof(ParticleSystem), typeof(AudioSource));
			TestScene.Box(agua, new Vector2(10, 2), true);
			BossEletrocutaAgua eletrocuta = agua.AddComponent<BossEletrocutaAgua>();
			eletrocuta.ColisorParticulaEletrocutadora = TestScene.Box(TestScene.Make("Choque", Vector3.zero), new Vector2(10, 2), true);
			eletrocuta.ParticulasDeChoqueNaAgua = agua.GetComponent<ParticleSystem>();
			eletrocuta.FonteDeSomDeCodigo = agua.GetComponent<AudioSource>();
			ParticleSystem.EmissionModule emissao = agua.GetComponent<ParticleSystem>().emission;
			emissao.rateOverTime = 25;
			GameObject boss = TestScene.Make("Boss", new Vector3(20, 0, 0));
			boss.layer = 9;
			// The boss starts at x 20, outside the 10-wide water box centred on the origin.
			TestScene.Box(boss, Vector2.one, false);
			// the player (layer 9, untagged) in the water does nothing
			GameObject player = TestScene.Make("Player", Vector3.zero);
			player.layer = 9;
			TestScene.Box(player, Vector2.one, false);
			EngineLoop.Run(0.5f);
			Assert.False(eletrocuta.ColisorParticulaEletrocutadora.enabled);
			// With no boss inside, the emission set to 25 above is forced to 0 and the sound is
			// silent.
			Assert.Equal(0f, emissao.rateOverTime.constant);
			Assert.Equal(0f, eletrocuta.FonteDeSomDeCodigo.volume);

			boss.tag = "Boss";
			boss.transform.position = new Vector3(2, 0, 0);
			EngineLoop.Run(0.1f);
			Assert.True(eletrocuta.ColisorParticulaEletrocutadora.enabled);
			Assert.Equal(25f, emissao.rateOverTime.constant);
			// Once tagged "Boss" and inside, the water is live: the shock collider is on, emission
			// is back to 25 and the volume is 1.
			Assert.Equal(1f, eletrocuta.FonteDeSomDeCodigo.volume);
			boss.transform.position = new Vector3(20, 0, 0);
			EngineLoop.Run(0.2f);
			Assert.False(eletrocuta.ColisorParticulaEletrocutadora.enabled);
			Assert.Equal(0f, emissao.rateOverTime.constant);
			// On leaving, collider and emission switch off at once, while the volume fades and
			// sits between 0.4 and 0.6 after 0.2 s.
			Assert.InRange(eletrocuta.FonteDeSomDeCodigo.volume, 0.4f, 0.6f);

			boss.transform.position = new Vector3(2, 0, 0);
			EngineLoop.Run(0.5f);
			agua.SendMessage("DeseletrocutaAgua");
			EngineLoop.Run(0.2f);
			Assert.NotNull(agua.GetComponent<BossEletrocutaAgua>());
			EngineLoop.Run(0.3f);
			Assert.Equal(0f, eletrocuta.FonteDeSomDeCodigo.volume);
			// DeseletrocutaAgua lets the sound fade out: the component is still there at 0.2 s,
			// and by 0.5 s it has been removed and the volume is 0.
			Assert.Null(agua.GetComponent<BossEletrocutaAgua>());
			// the boss still stands in it, yet the water stays off
			Assert.False(eletrocuta.ColisorParticulaEletrocutadora.enabled);
			Assert.Equal(0f, emissao.rateOverTime.constant);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void TheLifeBarEasesToTheBossHealthFraction()
		{
			TestScene.Reset();
			BossHealth barra = TestScene.Make<BossHealth>("Barra");
			barra.ImagemLifeBar = TestScene.Make<Image>("Imagem");
			EngineLoop.Run(0.5f);
			// With no boss life assigned, the bar stays full.
			Assert.Equal(1f, barra.ImagemLifeBar.fillAmount);
			barra.lifeDoBoss = TestScene.Make<BossLife>("Boss");
			barra.lifeDoBoss.MaxHealth = 120;
			barra.lifeDoBoss.Health = 30;
			EngineLoop.Step();
			// 30 / 120 = 0.25. The fill only eases toward it, so one frame later it is still
			// between 0.9 and 0.99, and after 3 s it reaches 0.25.
			Assert.Equal(0.25f, barra.porcentaem);
			Assert.InRange(barra.ImagemLifeBar.fillAmount, 0.9f, 0.99f);
			EngineLoop.Run(3);
			Assert.Equal(0.25f, barra.ImagemLifeBar.fillAmount, 2);
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void ThePlayerOnTheWeakSpotKillsTheAirConditioner()
		{
			TestScene.Reset();
			MataArCondicionado ponto = TestScene.Make<MataArCondicionado>("PontoFraco");
			TestScene.Box(ponto.gameObject, Vector2.one, true);
			ponto.bossArcondicionado = TestScene.Make<FinalBossArcondicionado>("Arcondicionado");
			GameObject outro = TestScene.Make("Caixa", Vector3.zero);
			TestScene.Box(outro, Vector2.one, false);
			EngineLoop.Run(0.2f);
			// A box on the default layer does not touch off the weak spot.
			Assert.NotNull(GameObject.Find("Arcondicionado"));
			outro.layer = 9;
			// After the move to layer 9 the box steps out and back in, so the trigger sees a new
			// entry, and the air conditioner is destroyed.
			outro.transform.position = new Vector3(5, 0, 0);
			EngineLoop.Step();
			outro.transform.position = Vector3.zero;
			EngineLoop.Step();
			Assert.Null(GameObject.Find("Arcondicionado"));
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void TheShineIsSwitchedOffAndRemoved()
		{
			TestScene.Reset();
			ShinyEffectDesabilitar desabilitar = TestScene.Make("Tomada", Vector3.zero, typeof(SpriteRenderer), typeof(_2dxFX_Shiny_Reflect), typeof(ShinyEffectDesabilitar)).GetComponent<ShinyEffectDesabilitar>();
			_2dxFX_Shiny_Reflect brilho = desabilitar.GetComponent<_2dxFX_Shiny_Reflect>();
			desabilitar.MaterialTrocarMaterial = new Material((Shader)null);
			desabilitar.gameObject.SendMessage("Acionar");
			// Acionar stops the shine at once; one frame later the material has been swapped and
			// the shine component removed.
			Assert.False(brilho.Brilhando);
			EngineLoop.Step();
			Assert.Same(desabilitar.MaterialTrocarMaterial, desabilitar.GetComponent<SpriteRenderer>().sharedMaterial);
			Assert.Null(desabilitar.GetComponent<_2dxFX_Shiny_Reflect>());
			Assert.Empty(TestScene.Errors);
		}

		[Fact]
		public void TheShowerDropsTheNewSocketAndHidesTheOldOne()
		{
			TestScene.Reset();
			ChuveiroFugaLevel1 chuveiro = TestScene.Make<ChuveiroFugaLevel1>("Chuveiro", new Vector3(0, 5, 0));
			chuveiro.TomadaASerDesabilitada = TestScene.Make("TomadaVelha", new Vector3(1, 5, 0));
			GameObject tomada = TestScene.Make("Tomada", new Vector3(1, 5, 0), typeof(Rigidbody2D), typeof(SpriteRenderer));
			// The new socket starts kinematic and hidden, so it stays at y 5 until released.
			tomada.GetComponent<Rigidbody2D>().isKinematic = true;
			tomada.GetComponent<SpriteRenderer>().enabled = false;
			chuveiro.TomadaASerHabilitadaEDestravada = tomada;
			EngineLoop.Run(0.5f);
			Assert.Equal(5f, tomada.transform.position.y);
			chuveiro.gameObject.SendMessage("DestravarGameObject");
			EngineLoop.Run(0.5f);
			// After DestravarGameObject it falls below y 4 within 0.5 s, becomes a child of the
			// shower and shows, while the old socket is deactivated.
			Assert.True(tomada.transform.position.y < 4);
			Assert.Same(chuveiro.transform, tomada.transform.parent);
			Assert.True(tomada.GetComponent<SpriteRenderer>().enabled);
			Assert.False(chuveiro.TomadaASerDesabilitada.activeSelf);
			Assert.Empty(TestScene.Errors);
		}
	}
}
