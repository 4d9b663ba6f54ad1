/*
 * Reacts to a layer 9 collider entering its trigger by unlocking PortaAAbrir, ticking a quest
 * action, or both. The PortaAAbrir path activates the object if needed, stores the collecting
 * character on its PortaPorChave and clears Trancada. The quest path asks GerenciadorDeQuests to
 * mark QuestAAcionar with AçãoDaQuestAAcionar. The object is destroyed only when at least one path
 * succeeded.
 */
using UnityEngine;
using MoreMountains.Tools;


namespace MoreMountains.CorgiEngine{
	public class Chave : MonoBehaviour 
	{
        [Header("Objeto a destrancar a port. OBS: vazio = ignora")]
        public GameObject PortaAAbrir;
        [Header("Quest a marcar visto. OBS vazio = ignora")]
        public string QuestAAcionar;
        public string AçãoDaQuestAAcionar;

        public AudioClip SfxPegandoChave;

		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		void OnTriggerEnter2D(Collider2D colisor)
		{

                // This clip plays for any collider that enters, before the layer check.
                AudioSource fonteDeAudio = GetComponent<AudioSource>();
                if (fonteDeAudio!=null) {
                    fonteDeAudio.clip = SfxPegandoChave;
                    fonteDeAudio.Play();
                }
			// Everything below requires layer 9; colliders on other layers only trigger the sound
			// above.
			if (colisor.gameObject.layer == 9) {
                bool ListradinhoColetou = false;
                bool PortaEncontrada = false;
                if (PortaAAbrir!= null) {
                    if (!PortaAAbrir.activeInHierarchy) {
                        PortaAAbrir.SetActive(true);
                    }
                    //Checando se o objeto esta ativado, se nao sim ativa ele
                    PortaEncontrada = true;
                    // PortaAAbrir must carry a PortaPorChave, which receives the collector's
                    // CharacterBehavior and is unlocked.
                    PortaPorChave porta = PortaAAbrir.GetComponent<PortaPorChave>();
                    porta.PersonagemQuePegouAChave = colisor.gameObject.GetComponent<CharacterBehavior>();
                    porta.Trancada = false;
                    ListradinhoColetou = true;
                }

                GerenciadorDeQuests gerenciadorDeQuests = FindObjectOfType<GerenciadorDeQuests>();
                if (gerenciadorDeQuests == null)
                {
                    print("não encontrou gerenciador de quests na cena");
                }
                else {
                    // A true result means the action was ticked. A false result with no
                    // PortaAAbrir only logs an error.
                    if (gerenciadorDeQuests.QuestPorAcaoAddicionarVisto(QuestAAcionar, AçãoDaQuestAAcionar))
                    {
                        ListradinhoColetou = true;
                    }
                    else {
                        if (!PortaEncontrada)
                        {
                            print("Erro, Esta chave não possui GameObject atribuido e não marcou visto em nenhuma ação/quest");
                        }
                    }

                    // This second play goes through SoundManager at this position, and only when a
                    // quest manager was found.
                    if (SfxPegandoChave!=null) {
                        PersistentSingleton<SoundManager>.Instance.PlaySound(SfxPegandoChave, transform.position);
                    }
                }
                // A key that opened its door or ticked its action goes, with or without a quest
                // manager in the scene.
                if (ListradinhoColetou) { 
                   Destroy(this.gameObject); 
                }
			}
		}
	}
}
