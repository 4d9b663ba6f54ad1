/*
 * Sorts the GameObjects on the chosen layers into a grid of clusters over their bounding box. Only
 * clusters within a radius of this object's cluster stay active. Inicializar builds the bounds and
 * grid and sets each listed object's state. Update watches for this object changing cluster and
 * then starts ScannCulling, which only touches clusters whose flag disagrees with the radius test.
 * CoroutinaLigada is checked before any scan starts, so Update and Inicializar don't overlap
 * scans. OnEnable and Reinicializar stop a running scan and rebuild from scratch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;

public class ObjectCulling : MonoBehaviour
{
	[Header("Lista de layers capturada pelo Culling")]
	public LayerMask Layers = 1;

	[Header("Tamanho dos clusters")]
	public Vector2 TamanhoDosClusters = new Vector2(20,20);

	[Header("Debug:")]
	public List<GameObject> TodosOsGameObjetos;
	/// <summary>
	/// Indexed [cluster X, cluster Y]. Each list holds the objects whose position fell in that cell
	/// when the grid was built. Objects that move later stay in their old cell.
	/// </summary>
	public List<GameObject>[,] GameObjectsDoCluster;
	List<int> ColetaDeLixoListas;
	/// <summary>
	/// True means the cluster is treated as active. ScannCulling skips any cluster whose flag
	/// already matches the radius test.
	/// </summary>
	public bool[,] GameObjectsDoClusterFlags;
	/// <summary>
	/// The bounds start at the default (0,0) and are only ever widened, never reset, so the box
	/// always contains the origin and never shrinks across rebuilds.
	/// </summary>
	Vector2 PontoDeInicioCluster;
	Vector2 PontoDeFimCluster;

	public int NumeroDeClustersX;
	public int NumeroDeClustersY;
	public int ClusterAtualX;
	public int ClusterAtualY;
	public int ClusterAnteriorX;
	public int ClusterAnteriorY;

	/// <summary>
	/// Radius in clusters on each axis. With 2 on both axes, up to a 5 by 5 block centred on the
	/// current cluster is active.
	/// </summary>
	public float RaioDeClustersXAAtivar = 2;
	public float RaioDeClustersYAAtivar = 2;

	public bool Debugar = false;

	public float TempoScanColetaDeLixo = 20;

	public void Destruir(GameObject Objeto)
	{
		ClusterAtualX = (int)(( Objeto.transform.position.x - PontoDeInicioCluster.x) / TamanhoDosClusters.x);
		ClusterAtualY = (int)(( Objeto.transform.position.y - PontoDeInicioCluster.y) / TamanhoDosClusters.y);

		for (int x = 0; x < GameObjectsDoCluster.GetLength(0); x++)
			for (int y = 0; y < GameObjectsDoCluster.GetLength(1); y++)
			{
				if (x >= ClusterAtualX - RaioDeClustersXAAtivar && x <= ClusterAtualX + RaioDeClustersXAAtivar 
					&& y >= ClusterAtualY - RaioDeClustersYAAtivar && y <= ClusterAtualY + RaioDeClustersYAAtivar)
				{
					if (!GameObjectsDoClusterFlags[x,y])
					{
						for (int i = 0; i < GameObjectsDoCluster[x,y].Count; i++)
						{
						}
					}
				} 
			}
	}

	public void Reinicializar()
	{
		StopCoroutine(Coroutina);
		CoroutinaLigada = false;

		// Culled objects are switched back on first so that the rescan finds them again.
		AtivaTodos();
		// Emptying the list sends Inicializar into its full-scene branch.
		TodosOsGameObjetos.Clear();
		for (int x = 0; x < GameObjectsDoCluster.GetLength(0); x++)
			for (int y = 0; y < GameObjectsDoCluster.GetLength(1); y++)
				GameObjectsDoCluster[x,y].Clear();

		Inicializar();
	}

	GameObject[] gos;

	void Inicializar()
	{
		// A full scene search runs when the list is empty or a rebuild is forced. Otherwise only
		// the bounds are widened from the objects already listed.
		if (TodosOsGameObjetos.Count == 0 || ReiniciarVariáveis)
		{
			ReiniciarVariáveis = false;

			gos = FindObjectsOfType (typeof (GameObject)) as GameObject[];

			for (int i = 0; i < gos.Length; i++)
			{
				// Layer mask test: an object on layer n passes when bit n of Layers is set. The
				// default value of 1 keeps only layer 0.
				if (( (1 << gos [i].layer) & Layers) != 0) {
					TodosOsGameObjetos.Add (gos [i]);

					float x = gos [i].transform.position.x;
					float y = gos [i].transform.position.y;

					// Bounds always satisfy start ≤ end, so a coordinate can't be both below the
					// start and above the end, and else-if is enough.
					if (x < PontoDeInicioCluster.x)
						PontoDeInicioCluster.x = x;
					else if (x > PontoDeFimCluster.x)
						PontoDeFimCluster.x = x;

					if (y < PontoDeInicioCluster.y)
						PontoDeInicioCluster.y = y;
					else if (y > PontoDeFimCluster.y)
						PontoDeFimCluster.y = y;
				}
			}
		}else
		{
			for (int i = 0; i < TodosOsGameObjetos.Count; i++)
			{
				float x = TodosOsGameObjetos [i].transform.position.x;
				float y = TodosOsGameObjetos [i].transform.position.y;

				if (x < PontoDeInicioCluster.x)
					PontoDeInicioCluster.x = x;
				else if (x > PontoDeFimCluster.x)
					PontoDeFimCluster.x = x;

				if (y < PontoDeInicioCluster.y)
					PontoDeInicioCluster.y = y;
				else if (y > PontoDeFimCluster.y)
					PontoDeFimCluster.y = y;
			}
		}



		// Example: start x -10, end x 45, cluster size 20 gives floor(55 / 20) + 1 = 3 clusters,
		// covering -10 up to 50.
		NumeroDeClustersX = Mathf.FloorToInt((PontoDeFimCluster.x - PontoDeInicioCluster.x)/ TamanhoDosClusters.x) + 1;
		NumeroDeClustersY = Mathf.FloorToInt((PontoDeFimCluster.y - PontoDeInicioCluster.y)/ TamanhoDosClusters.y) + 1;

		GameObjectsDoCluster = new List<GameObject>[NumeroDeClustersX, NumeroDeClustersY];
		GameObjectsDoClusterFlags = new bool[NumeroDeClustersX, NumeroDeClustersY];
		ColetaDeLixoListas = new List<int>();

		for (int x = 0; x < GameObjectsDoCluster.GetLength(0); x++)
			for (int y = 0; y < GameObjectsDoCluster.GetLength(1); y++)
				GameObjectsDoCluster[x,y] = new List<GameObject>();
		
		
		for (int i = 0; i < TodosOsGameObjetos.Count; i++)
		{
			// Positions are never below the start, so the truncated index is non-negative and at
			// most the last cluster. With the numbers above, x = 45 gives 55 / 20 = 2.75, which
			// becomes index 2.
			int clusterX = (int)((TodosOsGameObjetos[i].transform.position.x - PontoDeInicioCluster.x) / TamanhoDosClusters.x);
			int clusterY = (int)((TodosOsGameObjetos[i].transform.position.y - PontoDeInicioCluster.y) / TamanhoDosClusters.y);
		
			GameObjectsDoCluster[clusterX, clusterY].Add(TodosOsGameObjetos[i]);
		}
		
		// This object's own position is not part of the bounds, so its cluster index can fall
		// outside the grid. The radius test then matches fewer clusters, or none.
		ClusterAtualX = (int)((transform.position.x - PontoDeInicioCluster.x) / TamanhoDosClusters.x);
		ClusterAtualY = (int)((transform.position.y - PontoDeInicioCluster.y) / TamanhoDosClusters.y);
		
		for (int x = 0; x < GameObjectsDoCluster.GetLength(0); x++)
		{
			for (int y = 0; y < GameObjectsDoCluster.GetLength(1); y++)
			{
				// This first pass sets every listed object explicitly on or off, and flags only
				// the active clusters, so later scans start from a consistent state.
				if (x >= ClusterAtualX - RaioDeClustersXAAtivar && x <= ClusterAtualX + RaioDeClustersXAAtivar 
					&& y >= ClusterAtualY - RaioDeClustersYAAtivar && y <= ClusterAtualY + RaioDeClustersYAAtivar)
				{
					GameObjectsDoClusterFlags[x,y] = true;

					for (int i = 0; i < GameObjectsDoCluster[x,y].Count; i++)
					{
						GameObjectsDoCluster[x,y][i].SetActive(true);
					}
				}
				else
				{
					for (int i = 0; i < GameObjectsDoCluster[x,y].Count; i++)
					{
						GameObjectsDoCluster[x,y][i].SetActive(false);
					}
				}
			}

		}

		if (!CoroutinaLigada)
		{
			CoroutinaLigada = true;
			Coroutina = StartCoroutine(ScannCulling());
		}
	}

	/// <summary>
	/// Works on the array from the last full scene search, so it re-enables objects on every layer,
	/// not just the culled ones.
	/// </summary>
	public void AtivaTodos()
	{
		if (gos != null) {
			for (int i = 0; i < gos.Length; i++) {
				if (gos [i] != null) {
					gos [i].SetActive (true);
				}
			}
		}
	}

	void OnEnable()
	{
		// FindObjectsOfType returns only active objects, so culled objects are switched on before
		// the forced rescan so that they are found again.
		if (gos != null) {
			for (int i = 0; i < gos.Length; i++) {
				if (gos [i] != null) {
					gos [i].SetActive (true);
				}
			}
		}

		// A scan cut off by a deactivation, or left running by a disabled component, is dropped
		// so that Inicializar starts a new one.
		if (Coroutina != null)
			StopCoroutine(Coroutina);
		CoroutinaLigada = false;

		TodosOsGameObjetos.Clear ();
		// Forces the full-scene branch of Inicializar.
		ReiniciarVariáveis = true;
		Inicializar ();
	}

	public WaitForEndOfFrame EsperaOFimDoFrame;

	public bool CoroutinaLigada;
	public Coroutine Coroutina;
	bool ReiniciarVariáveis;

	IEnumerator ScannCulling()
	{
		// The cluster is read once, at the start of the scan. Movement during the scan is picked
		// up by Update after this scan ends.
		ClusterAtualX = (int)((transform.position.x - PontoDeInicioCluster.x) / TamanhoDosClusters.x);
		ClusterAtualY = (int)((transform.position.y - PontoDeInicioCluster.y) / TamanhoDosClusters.y);
	
		for (int x = 0; x < GameObjectsDoCluster.GetLength(0) ; x++) {
			for (int y = 0; y < GameObjectsDoCluster.GetLength(1); y++) {

			if (x >= ClusterAtualX - RaioDeClustersXAAtivar && x <= ClusterAtualX + RaioDeClustersXAAtivar 
				&& y >= ClusterAtualY - RaioDeClustersYAAtivar && y <= ClusterAtualY + RaioDeClustersYAAtivar) {
					// Activating a cluster finishes within the same frame. Deactivation, below,
					// yields after each object, so hiding a cluster of n objects takes n frames.
					if (!GameObjectsDoClusterFlags [x, y]) {
						GameObjectsDoClusterFlags [x, y] = true;

						for (int i = 0; i < GameObjectsDoCluster[x,y].Count; i++) {
							if (GameObjectsDoCluster [x, y] [i] != null) {
								GameObjectsDoCluster [x, y] [i].SetActive (true);
							} else {
								// A destroyed GameObject compares equal to null in Unity. Its
								// index is recorded and removed after the loop, so the list is not
								// changed while it is being iterated.
								coletarLixo = true;
								listaExclusoes.Add(i);
							}						
						}

						if (coletarLixo) {
							int removidos = 0;
							for (int i = 0; i < listaExclusoes.Count; i++) {
								// Indices are recorded in ascending order, and each RemoveAt
								// shifts later items left by one, so the count already removed is
								// subtracted. Example: indices [1, 3] remove item 1, then item 3 -
								// 1 = 2.
								GameObjectsDoCluster [x, y].RemoveAt (listaExclusoes [i] - removidos);
								removidos++;
							}							
							coletarLixo = false;
							listaExclusoes.Clear ();
						}
					}
				}
				else
			{
				if (GameObjectsDoClusterFlags[x,y])
				{
					GameObjectsDoClusterFlags[x,y] = false;
					
					for (int i = 0; i < GameObjectsDoCluster[x,y].Count; i++)
					{

							if (GameObjectsDoCluster [x, y] [i] != null) {
								GameObjectsDoCluster [x, y] [i].SetActive (false);
							} else {
								coletarLixo = true;
								listaExclusoes.Add(i);
							}
						yield return EsperaOFimDoFrame;
					}

					if (coletarLixo) {
						int removidos = 0;
						for (int i = 0; i < listaExclusoes.Count; i++) {
							GameObjectsDoCluster [x, y].RemoveAt (listaExclusoes [i] - removidos);
							removidos++;
						}							
						coletarLixo = false;
						listaExclusoes.Clear ();
						yield return EsperaOFimDoFrame;
					}
				}
			}
		}
	}

		// Cleared only when the scan finishes, which lets Update start the next one.
		CoroutinaLigada = false;
	}

	bool coletarLixo = false;
	List<int> listaExclusoes = new List<int>();

	void Update()
	{
		Vector3 pos = transform.position;

		// The cast truncates toward zero, matching how the grid indices were assigned.
		ClusterAtualX = (int)((pos.x - PontoDeInicioCluster.x) / TamanhoDosClusters.x);
		ClusterAtualY = (int)((pos.y - PontoDeInicioCluster.y) / TamanhoDosClusters.y);

		// While a scan is running, or the debug panel has switched the culling updates off, the
		// previous cluster is left unchanged, so the move is retried on a later frame.
		if (ClusterAtualX != ClusterAnteriorX || ClusterAtualY != ClusterAnteriorY)
		{
			if (!CoroutinaLigada && GameManager.UpdateCulling)
			{
				CoroutinaLigada = true;
				Coroutina = StartCoroutine(ScannCulling());

				ClusterAnteriorX = ClusterAtualX;
				ClusterAnteriorY = ClusterAtualY;
			}
		}
	}

}
