/*
 * Connects UI controls to scene objects. cambiarTamano scales decal uniformly to the size slider's
 * value, and cambiarAlfa copies the alpha slider's value into LienzoManager.lapsoAlfa.
 * reiniciarEscena reloads the active scene by its build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIControl : MonoBehaviour
{
    public Transform decal;

    public Transform slider;
    private Slider scriptSlider;

    public Transform lienzoManager;

    public Transform sliderAlfa;
    private Slider scriptSliderAlfa;
    // Start is called before the first frame update
    void Start()
    {
        // A Slider reference is cached only when its Transform is assigned; otherwise it stays
        // null, and its handler must not be wired.
        if (slider != null)
        {
            scriptSlider= slider.GetComponent<Slider>();
        }

        if (sliderAlfa != null)
        {
            scriptSliderAlfa = sliderAlfa.GetComponent<Slider>();
        }

        DynamicGI.UpdateEnvironment();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void cambiarTamano()
    {
        decal.transform.localScale = new Vector3(scriptSlider.value, scriptSlider.value, scriptSlider.value);
    }

    public void cambiarAlfa()
    {
        lienzoManager.GetComponent<LienzoManager>().lapsoAlfa = scriptSliderAlfa.value;
    }

    public void reiniciarEscena()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    void Awake()
    {
    }
}
