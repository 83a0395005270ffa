using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Two-canvas painter. Each canvas's decals are baked into that canvas; lienzoUno tells which
/// canvas was hit last.
/// </summary>
public class Pintar : MonoBehaviour {

	public int limiteDecals;
	public Transform decal;
	public RenderTexture canvasTexture01;
	public RenderTexture canvasTexture02;
	List<Transform> lista01;
	List<Transform> lista02;
	public Transform lienzo01;
	public Transform lienzo02;
	public Transform objectLineRenderer01;
	public Transform objectLineRenderer02;

	bool lienzoUno = false;
	// Use this for initialization
	void Start () {
		lista01 = new List<Transform> ();
		lista02 = new List<Transform> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton(0))
		{
		    Vector3 uv = Vector3.zero;
			if( HitTestUVPosition(ref uv))
			{	
				transformar(ref uv);
				crearDecal(uv);
			}
		}

		// Releasing the button bakes both canvases and clears the decals, so each stroke stays
		// only as texture.
		if(Input.GetMouseButtonUp(0))
		{
			limpiarLienzo01();
			limpiarLienzo02();
		}
	}

	void MergeTexture(bool lienzoUno)
	{
		int width = 0;
		int height = 0;

		if (lienzoUno) 
		{
			RenderTexture.active = canvasTexture01;
			width = canvasTexture01.width;
			height = canvasTexture01.height;
		}
		else 
		{
			RenderTexture.active = canvasTexture02;
			width = canvasTexture02.width;
			height = canvasTexture02.height;
		}

		// A new Texture2D is made on every merge; the one it replaces is destroyed below.
		Texture2D screenShotTexture = new Texture2D(width, height,TextureFormat.RGB24,false);
		screenShotTexture.ReadPixels(new Rect(0, 0,width, height), 0, 0);

		screenShotTexture.Apply();

		RenderTexture.active = null;

		if (lienzoUno) 
		{
			Destroy(lienzo01.GetComponent<Renderer>().material.mainTexture as Texture2D);
			lienzo01.GetComponent<Renderer>().material.mainTexture = screenShotTexture;
		}
		else 
		{
			Destroy(lienzo02.GetComponent<Renderer>().material.mainTexture as Texture2D);
			lienzo02.GetComponent<Renderer>().material.mainTexture = screenShotTexture;
		}
	}
	//USAR CON VERIFICAR()
	void transformar(ref Vector3 posicion)
	{
		float offsetX = 0 ;
		if (!lienzoUno) {
			// The second canvas is 20 units to the right.
			offsetX = 20;
		}

		posicion.x = (posicion.x * 10) - 5;
		posicion.z = (posicion.y * 10) - 5;
		posicion.y = .5f;

		posicion.x *= -1;
		posicion.z *= -1;

		posicion.x += offsetX;
	}

	bool HitTestUVPosition( ref Vector3 uvWorldPosition)
	{
		RaycastHit hit;
		Vector3 touchPos = Input.mousePosition;
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(touchPos.x, touchPos.y, 0));
		if (Physics.Raycast(ray, out hit, 200))
		{		
			var meshCollider = hit.collider as MeshCollider;
			if (meshCollider == null || meshCollider.sharedMesh == null)
				return false;

            Vector2 pixelUV = new Vector2(hit.textureCoord.x, hit.textureCoord.y);
			uvWorldPosition.x = pixelUV.x;
			uvWorldPosition.y = pixelUV.y;
			uvWorldPosition.z = 0.0f;
			// Sets which canvas transformar and crearDecal use, so it must come before them.
			lienzoUno = (hit.transform.name == "pisoApintar");
			return true;
		}
		else{
			return false;
		}
	}

	void crearDecal(Vector3 posicion)
	{
		Transform d  = Instantiate(decal, posicion, decal.rotation);
		if (lienzoUno) 
		{
			lista01.Add (d);
		}
		else
		{
			lista02.Add (d);
		}

		// Both lists are checked, and each one is baked into its own canvas.
		if (lista01.Count > limiteDecals) 
		{
			limpiarLienzo01 ();
		}

		if (lista02.Count > limiteDecals) 
		{
			limpiarLienzo02 ();
		}
	}

	void limpiarLienzo01()
	{
		foreach(Transform d in lista01)
		{
			Destroy(d.gameObject);
		}
		lista01 = new List<Transform> ();

		MergeTexture(true);
	}

	void limpiarLienzo02()
	{
		foreach(Transform d in lista02)
		{
			Destroy(d.gameObject);
		}
		lista02 = new List<Transform> ();
		MergeTexture(false);
	}

}
