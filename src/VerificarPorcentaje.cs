/*
 * Once a second counts the pixels of textura that exactly equal white and logs their share as
 * totalPorcentaje. textura has to be CPU-readable for GetPixels, and each scan runs within a
 * single frame.
 */
using UnityEngine;
using System.Collections;

public class VerificarPorcentaje : MonoBehaviour {
    public Texture2D textura;
	public int intervalos;
    public float totalPorcentaje = 0;
	public bool calculando = false;
	// Use this for initialization
	void Start () {

		calculando = false;
        StartCoroutine (calcularPorcentaje ());
	}
	
	// Update is called once per frame
	void Update () {
	}

	public System.Collections.IEnumerator calcularPorcentaje()
	{
		calculando = true;

		while(true)
		{
			yield return StartCoroutine(calculateColoredPercentage());
			Debug.Log ("totalPorcentaje: " + totalPorcentaje);
			// One second pause between scans, starting only after a scan has finished.
			yield return new WaitForSeconds(1);
		}


	}
	private System.Collections.IEnumerator calculateColoredPercentage()
	{
		int xInit = 0;
		int yInit = 0;
		int width = textura.width;
		int height = textura.height;

		Color[] colorPixels = textura.GetPixels(xInit,yInit,width,height);

		int cantBlancos = 0;

		for (int i = 0; i < colorPixels.Length; i++) 
		{
			// Exact comparison, so a pixel at 0.99 grey isn't counted.
			if (colorPixels [i].Equals (Color.white)) 
			{
				cantBlancos++;
			}
		}


        // Float division keeps the fraction, e.g. 1 white pixel out of 512×512 gives about 0.0004.
        totalPorcentaje = cantBlancos * 100f / (width * height);
		yield return true;
	}

}
