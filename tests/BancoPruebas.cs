/*
 * Exercises the bench scene through the shared Escena base: each test opens it, advances simulated
 * frames with Esperar, feeds touches with Tocar, and inspects objects found by name. It covers
 * three things: where the painter's preview decal appears and where its stroke lands, how the
 * UIControl sliders drive the brush and restart the scene, and whether the percentage readers
 * count only exact white.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PruebasBanco : Escena
{
    [Fact]
    public void ElPintorDejaElTrazoEnElLienzoTocadoAlSoltar()
    {
        Abrir(Escenas.Banco);
        Esperar(0.1f);
        // pisoApintar esta en (-2, 0, 8): en pantalla, cerca de (484, 360)
        Tocar(484, 360, TouchPhase.Began);
        // On Began, exactly one preview SpriteRenderer exists, with x between -5 and 5, the first
        // canvas's band.
        Assert.Single(Object.FindObjectsOfType<SpriteRenderer>(), d => d.transform.position.x > -5 && d.transform.position.x < 5);
        Tocar(484, 360, TouchPhase.Ended);
        // After release no SpriteRenderer remains, so the preview decal is removed once the stroke
        // is applied.
        Assert.Empty(Object.FindObjectsOfType<SpriteRenderer>());
        // This texture object is kept so a later check can show it was destroyed after a newer
        // stroke replaced it.
        Texture2D lienzo = (Texture2D)Buscar<Renderer>("Lienzo01").material.mainTexture;
        Assert.Contains(Color.white, lienzo.GetPixels());
        Assert.DoesNotContain(Color.white, ((Texture2D)Buscar<Renderer>("Lienzo02").material.mainTexture).GetPixels());

        // Un trazo del segundo lienzo al primero: cada lienzo guarda lo suyo y la textura anterior se libera
        Tocar(796, 360, TouchPhase.Began);
        // Beginning at screen x 796 puts the preview between x 15 and 25, at the second canvas.
        Assert.Single(Object.FindObjectsOfType<SpriteRenderer>(), d => d.transform.position.x > 15 && d.transform.position.x < 25);
        Tocar(484, 360, TouchPhase.Moved);
        Tocar(484, 360, TouchPhase.Ended);
        Assert.Contains(Color.white, ((Texture2D)Buscar<Renderer>("Lienzo02").material.mainTexture).GetPixels());
        Assert.True(lienzo.destroyed);
    }

    [Fact]
    public void LosDeslizadoresCambianElPincelYLaEscenaSeReinicia()
    {
        Abrir(Escenas.Banco);
        Esperar(0.1f);
        UIControl control = Buscar<UIControl>("UIControl");
        Buscar<Slider>("SliderTamano").value = 0.5f;
        control.cambiarTamano();
        // A slider value of 0.5 becomes a uniform decal scale of 0.5 on all three axes.
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), control.decal.localScale);
        Buscar<Slider>("SliderAlfa").value = 2;
        control.cambiarAlfa();
        Esperar(1 / 30f);
        // With the alpha slider at 2, the decal alpha read one frame later is 1/60, compared to
        // four decimals.
        Assert.Equal(1 / 60f, control.decal.GetComponent<SpriteRenderer>().color.a, 4);

        control.reiniciarEscena();
        Esperar(0.1f);
        Assert.Equal(Escenas.Banco, SceneManager.GetActiveScene().name);
        // A different UIControl instance after the reload shows the scene was really loaded again.
        Assert.NotSame(control, Buscar<UIControl>("UIControl"));
    }

    [Fact]
    public void LosLectoresCuentanLaParteBlancaExacta()
    {
        Abrir(Escenas.Banco);
        // Esperar simulates 30 frames per second, so 1.1 seconds is round(33) = 33 frames, enough
        // for VerificarPorcentaje to settle at 50.
        Esperar(1.1f);
        Assert.Equal(50, Buscar<VerificarPorcentaje>("VerificarPorcentaje").totalPorcentaje);
        Texture2D mascara = new Texture2D(20, 20);
        // Of 400 pixels, the first 199 are pure white and the other 201 differ only in blue
        // (0.99), so an exact-white count gives 199 / 400 * 100 = 49.75.
        mascara.SetPixels(Enumerable.Range(0, 400).Select(i => i < 199 ? Color.white : new Color(1, 1, 0.99f)).ToArray());
        Assert.Equal(49.75f, Buscar<ReadTexture>("ReadTexture").calculateColoredPercentage(mascara));
    }
}
