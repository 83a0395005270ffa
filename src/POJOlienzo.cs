/*
 * Bundles a paintable model with its textures and brush scale; [Serializable] lets Unity store
 * these in LienzoManager's public listaObjetivos array, where each entry gets its own canvas
 * setup.
 */
using System;
using UnityEngine;

[Serializable]
public class POJOlienzo 
{
	public Transform modelo;
	public Texture texturaColor;
	public Texture texturaGris;
	public Texture texturaNegra;

    public Texture texturaFace;

    public Texture mascaraSprite;

    /// <summary>
    /// Applied to all three axes of the brush instance in crearInstancia.
    /// </summary>
    public float escalaBrush = .4f;
	public POJOlienzo(Transform modelo,Texture texturaColor,Texture texturaGris,Texture texturaNegra,Texture texturaFace,Texture mascaraSprite,float _escalaBrush)
	{
		this.modelo = modelo;
		this.texturaColor = texturaColor;
		this.texturaGris = texturaGris;
		this.texturaNegra = texturaNegra;
        this.texturaFace = texturaFace;
        this.mascaraSprite = mascaraSprite;
		escalaBrush = _escalaBrush; 
	}
}
