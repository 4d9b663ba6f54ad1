using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts ExperimentoB's coroutine from outside it; the ExperimentoB field must be assigned.
/// </summary>
public class ExperimentoA_apagarDepois : MonoBehaviour {

	public ExperimentoB ExperimentoB;

	void Start () {
		ExperimentoB.LigaCoroutina ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

public class ExperimentoB : MonoBehaviour {


	void Start () {
		
	}

	/// <summary>
	/// Essa função se torna void, pois ela será alocada apenas 1 vez, e portanto não precisa ser chamada múltiplas vezes
	/// </summary>
	public void LigaCoroutina() {
		StartCoroutine (coroutina ());
	}


	/// <summary>
	/// Prints the time every frame for five seconds from the moment it starts, then prints once
	/// more.
	/// </summary>
	IEnumerator coroutina() {
		float inicio = Time.time;
		while (Time.time < inicio + 5f) { //Fazendoisso aqui embaixo se torna um loop de update só funcionando em coroutina
			print ("Contador de tempo no experimento " + Time.time);
			yield return new WaitForEndOfFrame ();
		}
		print ("Contador de tempo no experimento Finalizou " + Time.time);
	}

	void Update () {
		
	}
}




public class ExperimentoCSharp : MonoBehaviour {

    void Start() {
        StartCoroutine(teste());
    }

	IEnumerator teste() {
		// The coroutine is started once, but the loop keeps printing every frame and never ends
		// while the object is active.
		while (true) { //Em teoria esse loop é chamado apenas 1 vez. (a função é inicializada com o start e depois para de ser chamada)
			print ("While");
			yield return new WaitForEndOfFrame ();
			
		
		}
	}

	void Update () {
		
	}
}


public class ExperimentoC_apagardepois : MonoBehaviour {

    public Transform gameObjecto;

    void Start() {
    }

    void Update() {
        // Keeps gameObjecto from going below this object's height by raising it to that y whenever
        // it falls under it.
        if (gameObjecto.transform.position.y < transform.position.y) {
            gameObjecto.position = new Vector3(gameObjecto.position.x, transform.position.y, gameObjecto.position.z);
        }
    }
}
