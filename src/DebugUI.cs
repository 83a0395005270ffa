/*
 * Shows every DebugManager message in the Text component of objTexto, taken once in Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DebugUI : MonoBehaviour {

    public Transform objTexto;
    private Text scriptTexto;

	// Use this for initialization
	void Start () {
        this.scriptTexto = objTexto.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void LateUpdate()
    {
        // Clearing first stops text piling up across frames; messages "a" and "b" give "a ; b ;
        // :: 2".
        this.scriptTexto.text = String.Empty;

        foreach (var mensaje in DebugManager.GetInstancia().listaMensajes)
        {
            scriptTexto.text += (mensaje + " ; ");
        }
        scriptTexto.text += " :: " + DebugManager.GetInstancia().listaMensajes.Count;
    }
}
