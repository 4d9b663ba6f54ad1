/*
 * Only stores a file name and a web address set in the inspector, and Update does nothing.
 */
using UnityEngine;



public class LerArquivoTXT : MonoBehaviour
{
	public string filename;
	public string url = "https://www.le.ac.uk/oerresources/bdra/html/page_21.htm";

	void Update()
	{
	}
}
