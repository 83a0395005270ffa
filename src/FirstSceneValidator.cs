/*
 * On start, loads build index 1 and sets IS_FIRST_RUN to 1 when validation is off or the pref is
 * still 0 or absent; otherwise opens the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = System.Object;

public class FirstSceneValidator: MonoBehaviour
{
    public bool validate;
    
    void Start()
    {
        int IS_FIRST_RUN = PlayerPrefs.GetInt("IS_FIRST_RUN");
        if (!validate || IS_FIRST_RUN == 0)
        {
                PlayerPrefs.SetInt("IS_FIRST_RUN", 1);
                SceneManager.LoadScene(1);
            
        }
        else if(validate)
        {
            SceneManager.LoadScene("2. Menu Principal");
        }
    }
    
}
