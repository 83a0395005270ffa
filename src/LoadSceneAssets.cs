/*
 * Dresses the game scene for the level id stored in PlayerPrefs. Start also loads the countdown
 * scene additively and starts a short delay. Element 0 of the level's asset list is the background
 * texture and element 1 is the floor texture. Both receive an "_EffectAmount" of their percentage
 * over 100. Once the delay ends, Update copies the higher of the two registered canvases' totals
 * into that amount each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class LoadSceneAssets : MonoBehaviour
{
    public GameObject background;
    public GameObject floor;
    
    [Range(0, 100)] public float percentage1;

    [Range(0, 100)] public float percentage2;

    public List<LienzoContainer> misLienzos;

    private int ID_ESCENARIO = 1;
    private bool updateLienzos;
    
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(CheckLienzosUpdate());
        
        SceneManager.LoadScene("6.7. Contador Juego Interfaz", LoadSceneMode.Additive);
        
        CRUDEscenarios cRUDEscenarios = new CRUDEscenarios();
        loadUserPrefs();
        
        List<String> listaURLEscenario = cRUDEscenarios.getSceneAssetsById(ID_ESCENARIO);

        String backgroundTextURL = listaURLEscenario[0];

        Texture backgroundTexture = Resources.Load(backgroundTextURL) as Texture;
        
        changeTextureBackground(backgroundTexture);

        String floorTextURL = listaURLEscenario[1];

        Texture floorTexture = Resources.Load(floorTextURL) as Texture;
        
        chageTextureFloor(floorTexture);
        
        // The inspector percentage becomes a 0–1 shader value: 40 gives 0.4.
        background.GetComponent<Renderer>().material.SetFloat("_EffectAmount", (percentage1/100));
        floor.GetComponent<Renderer>().material.SetFloat("_EffectAmount",(percentage2/100));

    }

    void loadUserPrefs()
    {
        ID_ESCENARIO = PlayerPrefs.GetInt("LEVEL_SELECTED");
    }

    void changeTextureBackground(Texture backGroundText)
    {
        background.GetComponent<Renderer>().material.mainTexture = backGroundText;
    }

    void chageTextureFloor(Texture floorTexture)
    {
        floor.GetComponent<Renderer>().material.mainTexture = floorTexture;
    }

    // Update is called once per frame
    void Update()
    {
        if (updateLienzos)
        {
            // Reads indexes 0 and 1, so SetLienzos must have added two containers before the delay
            // ends.
            UpdateBGSaturation(misLienzos[0].totalPorcentaje, misLienzos[1].totalPorcentaje);
        }
    }

    public void SetLienzos(LienzoContainer miLienzo)
    {
        misLienzos.Add(miLienzo);
    }

    /// <summary>
    /// Uses the larger value, and only while it is below 100. With 30 and 60 both materials get
    /// 0.6. Equal values change nothing, and once the larger value reaches 100 the last amount
    /// stays.
    /// </summary>
    public void UpdateBGSaturation(float value1, float value2)
    {
        if (value1 > value2 && value1 < 100)
        {
            background.GetComponent<Renderer>()
                .material.SetFloat("_EffectAmount", (value1 / 100));
            floor.GetComponent<Renderer>().material.SetFloat("_EffectAmount", (value1 / 100));
        }
        else if (value1 < value2 && value2 < 100)
        {
            background.GetComponent<Renderer>()
                .material.SetFloat("_EffectAmount", (value2 / 100));
            floor.GetComponent<Renderer>().material.SetFloat("_EffectAmount", (value2 / 100));
        }
    }

    /// <summary>
    /// Waits 0.3 seconds, raises the flag once, and ends through yield break, so the loop never
    /// repeats.
    /// </summary>
    IEnumerator CheckLienzosUpdate()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.3f);
            updateLienzos = true;
            yield break;
        }
    }


}
