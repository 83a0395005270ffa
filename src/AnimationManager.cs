/*
 * Plays one character's animation states at random, one after another. Start fills a positive list
 * and a negative list of state names, links the player's AudioManager and starts in "IdleNeg".
 * Each frame, Update checks whether the state recorded in actualAnimation has finished on layer 0.
 * If it has, it asks the AudioManager's emotionState which list to draw the next state from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class AnimationManager : MonoBehaviour
{
    public int idTruco;
    public List<string> animsPositive;
    public List<string> animsNegative;
    private Animator scriptAnimacion;

    public AudioManager audioM; 
    
    private String actualAnimation;
    
    public int idPersonaje;

    private void Start()
    {
        animsPositive = new List<string>();
        animsNegative = new List<string>();
        
            // "UpDown" is in both lists, so it can play in either mood.
            animsNegative.Add("UpDown");
            animsNegative.Add("IdleNeg");
            
           
    
            
            animsPositive.Add("UpDown");
            animsPositive.Add("JumpX");
            animsPositive.Add("Turn");
            animsPositive.Add("DanceX");
            animsPositive.Add("DanceX2");
            animsPositive.Add("DanceX3");
            animsPositive.Add("SuperDanceX");
            animsPositive.Add("Fly");
            animsPositive.Add("IdlePos");
            animsPositive.Add("DanceO");
            animsPositive.Add("Jump");
            animsPositive.Add("DanceY");
            animsPositive.Add("DanceY2");
            animsPositive.Add("DanceY3");
            animsPositive.Add("SuperDanceY");
            
       
        scriptAnimacion = GetComponent<Animator>();
        
        // LoadCharacters passes pos 0 for the right-hand character and 1 for the left, so the
        // right one reads ScriptsAudioP1.
        if(idPersonaje == 0)
        {
            audioM = GameObject.Find("ScriptsAudioP1").GetComponent<AudioManager>();
        }
        else
        {
            audioM = GameObject.Find("ScriptsAudioP2").GetComponent<AudioManager>();
        }
            scriptAnimacion.Play("IdleNeg");
        
        // Must name the state just played; Update compares it with the Animator's current state.
        actualAnimation = "IdleNeg";

        

    }

    //Cuando señal
    public void launchPositiveEmotion()
    {
        // The integer overload of Random.Range excludes its upper bound, so r is always a valid
        // index.
        int r = Random.Range(0, animsPositive.Count);
        string name = animsPositive[r];
        scriptAnimacion.Play(name);
        actualAnimation = name;
    }

    //Cuando señal
    public void launchNegativeEmotion()
    {
        int r = Random.Range(0, animsNegative.Count);
        string name = animsNegative[r];
        scriptAnimacion.Play(name);
        actualAnimation = name;
    }

    private void Update()
    {
        AnimatorStateInfo stateInfo = scriptAnimacion.GetCurrentAnimatorStateInfo(0);
        
        // normalizedTime reaches 1.0 when one full pass of the state has ended, so a new state is
        // drawn only then.
        if (stateInfo.IsName(actualAnimation) && stateInfo.normalizedTime >= 1.0f)
        {
            // An emotionState of 0 gives negative moves; any other value gives positive ones.
            if (audioM.emotionState == 0)
            {
                launchNegativeEmotion();
            }
            else{
                launchPositiveEmotion();
            }
        }

    }
}
