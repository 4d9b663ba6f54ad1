using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Linq;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Runs the level: its characters (0 Paxua, 1 Paramin, 2 Lima, 3 Limao, 4 Brauna), the active one,
	/// deaths and respawns at the last checkpoint passed, and the way to other levels.
	/// </summary>
	public class LevelManager : Singleton<LevelManager>
	{
		public static CharacterBehavior _player;
		public CorgiController _playerController;
		public CharacterBehavior[] PersonagensInstanciados = new CharacterBehavior[0];
		public int IndexDoPersonagemAtivo;
		public bool travarTrocaDePersonagens;
		/// where dead characters come back: the last checkpoint passed
		public CheckPoint CheckPointAtual;
		public float TempoParaRenascer = 1f;

		IPlayerRespawnListener[] _ouvintes;

		protected virtual void Start()
		{
			// gathered now, while the coins and stimpacks are active and can be found
			_ouvintes = FindObjectsOfType<MonoBehaviour>().OfType<IPlayerRespawnListener>().ToArray();
			Ativar(IndexDoPersonagemAtivo);
		}

		public void GotoLevel(string levelName)
		{
			SceneManager.LoadScene(levelName);
		}

		/// <summary>
		/// Kills the character of that id; with respawn it comes back at the last checkpoint passed, and
		/// so do the level's respawn listeners (coins, stimpacks).
		/// </summary>
		public void KillPlayer(bool respawn, int id)
		{
			CharacterBehavior personagem = PersonagensInstanciados[id];
			if (personagem.BehaviorState.IsDead) return;
			personagem.Kill();
			if (respawn) StartCoroutine(Renascer(personagem));
		}

		IEnumerator Renascer(CharacterBehavior personagem)
		{
			yield return new WaitForSeconds(TempoParaRenascer);
			personagem.RespawnAt(CheckPointAtual != null ? CheckPointAtual.transform.position : personagem.transform.position);
			foreach (IPlayerRespawnListener ouvinte in _ouvintes)
				ouvinte.onPlayerRespawnInThisCheckpoint(CheckPointAtual, personagem);
		}

		/// <summary>
		/// Makes that character the one the input drives, unless switching is locked.
		/// </summary>
		public void trocarDePersonagemAtivo(int id)
		{
			if (!travarTrocaDePersonagens) Ativar(id);
		}

		void Ativar(int id)
		{
			if (id >= PersonagensInstanciados.Length) return;
			IndexDoPersonagemAtivo = id;
			_player = PersonagensInstanciados[id];
			_playerController = _player._controller;
			GameManager.Instance.Player = _player;
			// the active character's button shows opaque, the others faded
			foreach (BotaoDoPersonagem botao in FindObjectsOfType<BotaoDoPersonagem>())
			{
				botao.personageAtivado = botao.idPersonagemDoBotao == id;
				botao.trocarTransparenciaImageUI(botao.personageAtivado ? 1 : botao.transparenciaQuandoDesativado);
			}
		}
	}
}
