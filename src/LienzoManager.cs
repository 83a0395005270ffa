/*
 * Builds one painting setup per POJOlienzo when the scene starts. Each entry gets a container, a
 * 512×512 render texture, and copies of the canvas and camera at x = offsetGeneral (100, then 150,
 * 200…), with the camera 5 units up rendering into that texture. The model's material gets the
 * texture as _Mascara beside its color and grey textures, so what the camera sees over the canvas
 * feeds the model's shader. A random brush goes to the container's iniciar, and the container is
 * listed for SpriteCara to look up by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class LienzoManager : MonoBehaviour {

	public Transform objContainer;
	public Transform referenciaCamara;
	public Transform referenciaLienzo;
	public Transform referenciaDecal;
	public int limiteDecalGeneral;
    /// <summary>
    /// Step length LienzoContainer.verificarV2 uses to fill gaps between pointer samples.
    /// </summary>
    public float DIST_LERP_BRUSH = 0.005f;
	public POJOlienzo[] listaObjetivos;
	public float lapsoAlfa;
    private float deltaLapsoAlfa;
	public List<Transform> listaLienzoContainer;

	/// <summary>
	/// Decremented before each use, so the first three brushes are tagged Brush2, Brush1 and
	/// Brush0.
	/// </summary>
	private int brushID = 3;

	private int offsetGeneral = 0;

    /// <summary>
    /// Passed on to LienzoContainer, which splits each percentage scan over about this many frames;
    /// 0 means one frame.
    /// </summary>
    public int intervaloPorcentaje;

    public List<Transform> listaBrushes;


	void Start()
	{
		offsetGeneral = 100;
		listaLienzoContainer = new List<Transform> ();
		if (listaObjetivos != null) 
		{
			foreach (POJOlienzo p in listaObjetivos) 
			{
				crearInstancia (p);
			}
		}
	}

    void Update()
    {
        if(lapsoAlfa != 0)
        {
            // The alpha is set, not added to: lapsoAlfa 2 at 60 fps sets it to about 0.0083 each
            // frame.
            float deltaAlfa = 1 / lapsoAlfa;
            deltaAlfa *= Time.deltaTime;

            Color c = referenciaDecal.GetComponent<SpriteRenderer>().color;

            c.a = deltaAlfa;

            referenciaDecal.GetComponent<SpriteRenderer>().color = c;
        }
    }

    private void crearInstancia(POJOlienzo pojoObjetivo)
	{
		Transform cont = Instantiate (objContainer, Vector3.zero, Quaternion.identity);
		LienzoContainer conc = cont.GetComponent<LienzoContainer> ();
		RenderTexture re = crearRenderTexture ();
		Transform lienzo = Instantiate (referenciaLienzo, Vector3.right * offsetGeneral, referenciaLienzo.rotation);
		Transform camara = Instantiate (referenciaCamara, Vector3.right * offsetGeneral + (Vector3.up * 5), referenciaCamara.rotation);
		camara.GetComponent<Camera> ().targetTexture = re;
		lienzo.GetComponent<Renderer> ().material.mainTexture = pojoObjetivo.texturaNegra;
		pojoObjetivo.modelo.GetComponent<Renderer> ().material.SetTexture ("_MainTex", pojoObjetivo.texturaColor);
		pojoObjetivo.modelo.GetComponent<Renderer> ().material.SetTexture ("_Mascara", re);
		pojoObjetivo.modelo.GetComponent<Renderer> ().material.SetTexture ("_GrisTex", pojoObjetivo.texturaGris);
        pojoObjetivo.modelo.GetComponent<Renderer>().material.SetTexture("_MascaraSprite", pojoObjetivo.mascaraSprite);
        // Face sprite offset and 0.7 scale; SpriteCara animates from the same (-0.235, 0.4)
        // starting offset.
        pojoObjetivo.modelo.GetComponent<Renderer>().material.SetTextureOffset("_SpriteCara", new Vector2(-0.235f,0.4f));
        pojoObjetivo.modelo.GetComponent<Renderer>().material.SetTextureOffset("_MascaraSprite", new Vector2(-0.225f,0.385f));
        pojoObjetivo.modelo.GetComponent<Renderer>().material.SetTextureScale("_SpriteCara", new Vector2(0.7f,0.7f));
        pojoObjetivo.modelo.GetComponent<Renderer>().material.SetTextureScale("_MascaraSprite", new Vector2(0.7f, 0.7f));

        // The int version of Random.Range excludes the maximum, so any brush in listaBrushes can be
        // picked.
        Transform deco = Instantiate(listaBrushes[Random.Range(0,listaBrushes.Count)],referenciaDecal.position,referenciaDecal.rotation);
		brushID--;
		deco.tag = "Brush" + brushID.ToString();
		deco.localScale = new Vector3 (pojoObjetivo.escalaBrush,pojoObjetivo.escalaBrush,pojoObjetivo.escalaBrush);
		conc.iniciar (offsetGeneral, deco, limiteDecalGeneral, re, lienzo, camara, pojoObjetivo,this);
		conc.interpolado = false;
		conc.enabled = true;
		listaLienzoContainer.Add(cont);
		// Decals fall within 5 units of their canvas's x, so a 50-unit spacing keeps each canvas's
		// decals apart from the others.
		offsetGeneral += 50;
	}

	private RenderTexture crearRenderTexture()
    {
		// 24-bit depth buffer and ARGB32 color; Create allocates it right away.
		RenderTexture renderTexture = new RenderTexture(512,512,24,RenderTextureFormat.ARGB32);
		renderTexture.Create();
		return renderTexture;
	}
}
