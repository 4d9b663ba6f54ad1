using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's quests, each a list of named actions that the game ticks as seen ("visto").
/// </summary>
public class GerenciadorDeQuests : MonoBehaviour
{
	[System.Serializable]
	public class Acao
	{
		public string NomeDaAcao;
		public bool Visto;
	}

	[System.Serializable]
	public class Quest
	{
		public string NomeDaQuest;
		public List<Acao> Acoes = new List<Acao>();
	}

	public List<Quest> Quests = new List<Quest>();

	/// <summary>
	/// Ticks the action acao of the quest quest; false when the level has no such quest or action.
	/// </summary>
	public bool QuestPorAcaoAddicionarVisto(string quest, string acao)
	{
		foreach (Quest q in Quests)
		{
			if (q.NomeDaQuest != quest) continue;
			foreach (Acao a in q.Acoes)
			{
				if (a.NomeDaAcao == acao)
				{
					a.Visto = true;
					return true;
				}
			}
		}
		return false;
	}
}
