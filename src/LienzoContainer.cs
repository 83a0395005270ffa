/*
 * Lets the player paint one model by stamping brush sprites over a hidden canvas, and measures how
 * much of it is painted. LienzoManager calls iniciar on the new instance before its Start runs, so
 * Start can already use pojoLienzo.modelo and renderTex. Each frame a touch or click is raycast
 * onto the model. Its UV is turned into a world point above this container's canvas, and a decal
 * is spawned there for the canvas camera to render into renderTex. Once decals exceed limiteDecals
 * they are baked into tex and destroyed, while a coroutine keeps reading renderTex back to update
 * totalPorcentaje; SpriteCara reads pintando and estadoGameplay.
 */
using System.Collections.Generic;
using UnityEngine;

public class LienzoContainer : MonoBehaviour 
{
	/// <summary>
	/// World x of this container's canvas, added to every decal position; LienzoManager passes 100
	/// for the first container, then 150, 200 and so on.
	/// </summary>
	public int offsetPOSX = 0;

	// CONFIGURACION DEL LIENZO
	public Transform decal;
	/// <summary>
	/// Number of live decals allowed before crearDecal bakes them into the canvas texture.
	/// </summary>
	public int limiteDecals;
	public RenderTexture renderTex;
	public Transform lienzo;
	public Transform camara;
    /// <summary>
    /// True only in frames where at least one input hit the model; SpriteCara polls it to switch
    /// between face animations.
    /// </summary>
    public bool pintando;
	// PRIVATED VARIABLES
	private List<Transform> listaDecals;
	public POJOlienzo pojoLienzo;
	public bool interpolado;
	private LienzoManager lienzoManager;
	/// <summary>
	/// Last screen point used by verificarV2; Vector2.zero means there is no previous point, so the
	/// first press is never interpolated.
	/// </summary>
	private Vector2 ultPos;
	// CALCULAR PORCENTAJE
	public float totalPorcentaje;
	public bool calculando;
	// EPLICACION EN EDITOR
	private bool isEditor = false; 
	// PORCENTAJE OPTIMIZED
	private Texture2D tex;
	/// <summary>
	/// tex and rectangulo are built in iniciar from renderTex's size, so each readback copies the
	/// whole render texture; RGB24 keeps no alpha.
	/// </summary>
	private Rect rectangulo;

    /// <summary>
    /// 0 while playing; 1 shows the confetti and makes SpriteCara switch to the positive face; any
    /// nonzero value hides all decals in LateUpdate.
    /// </summary>
    public int estadoGameplay = 0;


    // GAMEPLAY
    public Transform confetti01, confetti02, confetti03;
    /// <summary>
    /// Height above the model for the three confetti copies, which sit 2 units apart along x.
    /// </summary>
    public float offsetConfetti;
    private GameObject conf01, conf02, conf03;
    public LoadSceneAssets myBGController;

    private void Start()
    {
        estadoGameplay = 0;
        // inicializar confetti
        conf01 = Instantiate(confetti01.gameObject, Vector3.zero, Quaternion.identity);
        conf02 = Instantiate(confetti02.gameObject, Vector3.zero, Quaternion.identity);
        conf03 = Instantiate(confetti03.gameObject, Vector3.zero, Quaternion.identity);
        // Confetti stays hidden until Update sees estadoGameplay equal to 1.
        conf01.gameObject.SetActive(false);
        conf02.gameObject.SetActive(false);
        conf03.gameObject.SetActive(false);
        // Model at (0,0,0) with offsetConfetti 3 puts this copy at (-2,3,0) and the other two at
        // (0,3,0) and (2,3,0).
        conf01.transform.position = pojoLienzo.modelo.position + (Vector3.up * offsetConfetti) + (Vector3.left * 2);
        conf02.transform.position = pojoLienzo.modelo.position + (Vector3.up * offsetConfetti);
        conf03.transform.position = pojoLienzo.modelo.position + (Vector3.up * offsetConfetti) + (Vector3.right * 2);

        // inicializar paines
        totalPorcentaje = 0;
        pintando = false;
        isEditor = false;
            StartCoroutine(calcularPorcentaje());

        // asignar los componentes de Background para que detecte pintura
        myBGController = GameObject.Find("loadLevel").GetComponent<LoadSceneAssets>();
        myBGController.SetLienzos(this);

    }
    private void Update()
    {
        // isEditor is only ever assigned false here, so the touch path verificarV3 is the one that
        // runs.
        if (isEditor)
        {
            verificar();
        }
        else
        {
            verificarV3();
        }

        // Checked every frame, so the confetti is switched back on if anything deactivates it
        // while the state stays 1.
        if(estadoGameplay == 1)
        {
            conf01.gameObject.SetActive(true);
            conf02.gameObject.SetActive(true);
            conf03.gameObject.SetActive(true);
        }
    }

	private void LateUpdate()
	{
        // Runs after Update, so decals spawned this frame are hidden too once the round leaves
        // state 0.
        if (estadoGameplay != 0)
        {
            foreach (Transform t in listaDecals)
            {
                t.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
	}

	/// <summary>
	/// Creates listaDecals, tex and rectangulo, which every input and readback method uses, so it
	/// has to run before the first Update.
	/// </summary>
	public void iniciar(int _offset, Transform _decal, int _limiteDecals, RenderTexture _renderTex, Transform _lienzo, Transform _camara,POJOlienzo _pojo,LienzoManager _manager)
	{
		offsetPOSX = _offset;
		decal = _decal;
		limiteDecals = _limiteDecals;
		renderTex = _renderTex;
		lienzo = _lienzo;
		camara = _camara;
		pojoLienzo = _pojo;
		lienzoManager = _manager;

		listaDecals = new List<Transform>();
        ultPos = Vector2.zero;

        int width = renderTex.width;
		int height = renderTex.height;
        tex = new Texture2D(width,height,TextureFormat.RGB24,false);
		rectangulo = new Rect(0f,0f,width,height);
	}
	//OLD, cuando pintaba en buidlear
	private void verificarV2()
	{
		//Si está pintando
		if (Input.GetMouseButton(0)) 
		{
			Vector3 uv = Vector3.zero;
			Vector3 posicion = Input.mousePosition;
			Vector2 actPos = new Vector2 (posicion.x, posicion.y);
			float dist = Vector2.Distance (ultPos, actPos);
			//Si existe una posicion anterior y la distancia en que se ha movido es mayor al limite para la interpolación
			if (ultPos != Vector2.zero && dist > lienzoManager.DIST_LERP_BRUSH) 
			{
				// The step is a fixed fraction of the segment: a move of 0.02 with DIST_LERP_BRUSH
				// 0.005 gives 0.25, stamping at 0.25, 0.5 and 0.75; the loop stops before 1, so on
				// this branch the end point itself isn't stamped.
				float interpolacionRatio = lienzoManager.DIST_LERP_BRUSH / dist;//STEP
				float interpolado = interpolacionRatio;
				while (interpolado < 1.0f) 
				{
					Vector2 interpolant = Vector2.Lerp(ultPos, actPos, interpolado);//recoge puntos a interpolar
					if (HitTestUVPosition(ref uv, interpolant)) 
					{
						transformar(ref uv);
						crearDecal(uv);
					}
					interpolado += interpolacionRatio;
				}
			}
			//Sin interpolacion
			else
			{
				if (HitTestUVPosition (ref uv, actPos))
				{
					transformar (ref uv);
					crearDecal (uv);
				}
			}
            // Stored even when nothing was hit, so the next held frame interpolates from here.
            ultPos = actPos;
		}
	}
	//Para editor OTHER
	private void verificar()
	{
        // Reset every frame so the flag reports only this frame's input.
        pintando = false;
		if (Input.GetMouseButton(0))
		{
			Vector3 uv = Vector3.zero;
			if (HitTestUVPosition(ref uv,Input.mousePosition) )
			{
                pintando = true;
				transformar(ref uv);
				crearDecal(uv);
			}
		}
	}
	//MOBILE
	private void verificarV3()
	{
        pintando = false;
		// Every active touch can stamp, so two fingers paint two spots in one frame; Stationary
		// and Ended touches are skipped.
		for(int i=0;i<Input.touchCount;i++)
		{
			Touch toque = Input.GetTouch(i);
			if( toque.phase == TouchPhase.Began || toque.phase == TouchPhase.Moved)
			{
				Vector3 uv = Vector3.zero;
				if (HitTestUVPosition(ref uv,toque.position) )
				{
                    pintando = true;
					transformar(ref uv);
					crearDecal(uv);
				}
			}
		}
		
	}
	private void limpiarLienzo()
	{
		// The decal objects can go because their marks are kept in the texture mergeTexture puts
		// on the canvas.
		foreach(Transform d in listaDecals)
		{
			Destroy(d.gameObject);
		}

		listaDecals = new List<Transform>();
		mergeTexture();
	}

	private void mergeTexture()
	{
		// ReadPixels copies from the active render texture, so renderTex has to be made active
		// first and is deactivated afterwards.
		RenderTexture.active = renderTex;

        tex.ReadPixels(rectangulo, 0, 0);
        tex.Apply();

        RenderTexture.active = null;
        // The baked copy becomes the canvas's own texture, so the canvas camera keeps rendering
        // marks whose decals are gone.
        lienzo.GetComponent<Renderer>().material.mainTexture = tex;
	}

	private void crearDecal(Vector3 posicion)
	{
		Transform d = Instantiate(decal, posicion, decal.rotation);
		listaDecals.Add(d);
		// With a limit of 50, the 51st decal triggers the bake and a fresh empty list.
		if (listaDecals.Count > limiteDecals)
		{
			limpiarLienzo();
		}
	}
		
	//USAR CON VERIFICAR()
	private void transformar(ref Vector3 posicion)
	{
        // UV 0..1 is mapped to -5..5, both axes negated, then shifted to this canvas: uv (0.25,
        // 0.75) gives x 2.5 plus offsetPOSX and z -2.5. z must read posicion.y before y is
        // overwritten with the 0.5 height.
        posicion.x = (posicion.x * 10) - 5;
        posicion.z = (posicion.y * 10) - 5;
		posicion.y = .5f;

		posicion.x *= -1;
		posicion.z *= -1;

		posicion.x += offsetPOSX;
	}

	private bool HitTestUVPosition(ref Vector3 uvWorldPosition,Vector2 posicion)
	{
		RaycastHit hit;
        Vector3 touchPos = new Vector3(posicion.x, posicion.y, 0);
	    Ray ray = Camera.main.ScreenPointToRay(touchPos);
		// Rays reach 200 units; textureCoord only carries a real UV for a MeshCollider hit, hence
		// the collider check.
		if (Physics.Raycast(ray, out hit, 200))
		{		
			var meshCollider = hit.collider as MeshCollider;
			if (meshCollider == null || meshCollider.sharedMesh == null)
				return false;

			// Only an object with the model's name counts, so another mesh under the pointer is
			// ignored and uv is left unchanged.
			if (hit.transform.name != pojoLienzo.modelo.name)
				return false;
			
            Vector2 pixelUV = new Vector2(hit.textureCoord.x, hit.textureCoord.y);
			uvWorldPosition.x = pixelUV.x;
			uvWorldPosition.y = pixelUV.y;
			uvWorldPosition.z = 0.0f;
			return true;
		}
		else
		{
			return false;
		}
	}

	public System.Collections.IEnumerator calcularPorcentaje()
	{
        // Waits a frame, discards and releases renderTex, and waits again before the measuring
        // loop starts.
        yield return false;
        renderTex.DiscardContents();
        renderTex.Release();
        yield return false;
        calculando = true;

		while(true)
		{
			// Each scan finishes before the next starts, so scans never overlap.
			yield return StartCoroutine(calculateColoredPercentage());
        }
	}
	private System.Collections.IEnumerator calculateColoredPercentage()
	{
		int xInit = 0;
		int yInit = 0;
		int width = renderTex.width;
		int height = renderTex.height;
		
		RenderTexture.active = renderTex;
		tex.ReadPixels(rectangulo,0,0);
		Color[] colorPixels = tex.GetPixels(xInit,yInit,width,height);

		float sumatoriaPix = 0;
		int contadorIntervalo = 0;
		int maxIntervalo = 0;
		// A nonzero intervaloPorcentaje makes the scan yield after every maxIntervalo plus one
		// pixels, spreading it over about that many frames: 512×512 is 262144 pixels, and a value
		// of 4 gives maxIntervalo 65536. Zero scans in one frame.
		if (lienzoManager.intervaloPorcentaje != 0) 
		{
			maxIntervalo = colorPixels.Length / lienzoManager.intervaloPorcentaje;
		}

		for (int i = 0; i < colorPixels.Length; i++) 
		{
			if (colorPixels [i].r > 0 ) 
			{
				// Only red is summed, and partly: a pixel with r 0.5 adds 0.5.
				sumatoriaPix += colorPixels [i].r;
			}
			if (lienzoManager.intervaloPorcentaje != 0)
			{
				contadorIntervalo++;
				//intervalo
				if (contadorIntervalo > maxIntervalo)
				{
					contadorIntervalo = 0;
					yield return false;
				}
			}
		}

        // Red sum over 49% of the pixel count: for 512×512 the divisor is about 128450, so 64225
        // fully red pixels read as 50.
        totalPorcentaje = sumatoriaPix * 100 / (width*height*.7f*.7f);

		yield return true;
	}

	/// <summary>
	/// Every pixel read into tex is replaced by color and shown on the canvas; renderTex itself is
	/// only read, never written.
	/// </summary>
	public void limpiarRenderTexture(Color color)
	{
		int xInit = 0;
		int yInit = 0;
		int width = renderTex.width;
		int height = renderTex.height;

		RenderTexture.active = renderTex;
		tex.ReadPixels(rectangulo,0,0);
		Color[] colorPixels = tex.GetPixels(xInit,yInit,width,height);

		for (int i = 0; i < colorPixels.Length; i++) {
			colorPixels [i] = color;
		}

		tex.SetPixels (colorPixels);
		tex.Apply ();

		RenderTexture.active = null;
		lienzo.GetComponent<Renderer>().material.mainTexture = tex;
	}

    /// <summary>
    /// Releases the GPU memory of the render texture that LienzoManager made for this container,
    /// and the readback texture that iniciar made.
    /// </summary>
    void OnDestroy()
    {
        if(renderTex != null)
        {
            renderTex.DiscardContents();
            renderTex.Release();
            Destroy(renderTex);
        }
        Destroy(tex);
    }
}
