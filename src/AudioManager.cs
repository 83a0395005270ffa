/*
 * Plays a character's voice clips according to whether its canvas is being painted. On Start it
 * asks CRUDAudio for a random voice id, fills four clip lists (positive or negative, verbal or
 * non-verbal) from it, and adds clips from Resources to any list that comes back empty. Each frame
 * Update reads the LienzoContainer at index idPersonaje: while it is painting, emotionState is 1,
 * and once painting stops a TIME_TO_NEGATIVE countdown returns it to 0. Separately, every
 * TIME_TO_VERBAL seconds the verbal flag is raised so the next clip played is a spoken one. A new
 * clip starts only when the audio source is idle.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public int idPersonaje;

    public Transform refLienzoManager;

    public AudioSource audioPersonaje;

    public List<AudioClip> positiveEmotionsVerbal;
    public List<AudioClip> negativeEmotionsVerbal;
    public List<AudioClip> positiveEmotionsNoVerbal;
    public List<AudioClip> negativeEmotionsNoVerbal;

    /// <summary>
    /// Seconds left before emotionState falls back to 0; it only counts down while startCount is
    /// true.
    /// </summary>
    private float timeLeft;

    public float timeLeftVerbal;

    /// <summary>
    /// 1 while the character's canvas is being painted, 0 otherwise; Update picks positive clips
    /// for 1 and negative clips for 0.
    /// </summary>
    public int emotionState;

    private bool audioType;

	public float TIME_TO_NEGATIVE = 3f;

    public float TIME_TO_VERBAL = 15f;

	private bool startCount;
	/// <summary>
	/// Raised by the verbal timer and cleared as soon as a verbal clip plays, so at most one spoken
	/// clip follows each TIME_TO_VERBAL interval.
	/// </summary>
	public bool verbal;

    void Start()
    {
        audioType = false;

        emotionState = 0;
        timeLeft = TIME_TO_NEGATIVE;
        timeLeftVerbal = TIME_TO_VERBAL;

        loadAudioListFromDB();
        audioPersonaje.Play();
    }

    void loadAudioListFromDB()
    {
        //Listas
        positiveEmotionsVerbal = new List<AudioClip>();
        negativeEmotionsVerbal = new List<AudioClip>();
        positiveEmotionsNoVerbal = new List<AudioClip>();
        negativeEmotionsNoVerbal = new List<AudioClip>();

        CRUDAudio refCRUDAudio = new CRUDAudio();
        // The same voice id is used for all four queries, so every list comes from one voice.
        int idVoz = refCRUDAudio.getRandomIDVoz();

        //VAMOS AHORA A LLAMAR A LOS AUDIOS SEGUN LA BASE DE DATOS
        positiveEmotionsVerbal = refCRUDAudio.getAudioListPositiveVerbalById(idVoz);
        negativeEmotionsVerbal = refCRUDAudio.getAudioListNegativeVerbalById(idVoz);
        positiveEmotionsNoVerbal = refCRUDAudio.getAudioListPositiveNonVerbalById(idVoz);
        negativeEmotionsNoVerbal = refCRUDAudio.getAudioListNegativeNonVerbalById(idVoz);

        // These fallbacks keep the lists non-empty, because the play methods index with
        // Random.Range(0, Count) and indexing an empty list throws.
        if (positiveEmotionsVerbal.Count <= 0)
        {
            positiveEmotionsVerbal.Add(Resources.Load("Audio/Verbal/Com_Pitch1_Pos_es_01") as AudioClip);
        }

        if (negativeEmotionsVerbal.Count <= 0)
        {
            negativeEmotionsVerbal.Add(Resources.Load("Audio/Verbal/Com_Pitch1_Neg_es_01") as AudioClip);
        }

        if (positiveEmotionsNoVerbal.Count <= 0)
        {
            positiveEmotionsNoVerbal.Add(Resources.Load("") as AudioClip);
        }

        if (negativeEmotionsNoVerbal.Count <= 0)
        {
            negativeEmotionsNoVerbal.Add(Resources.Load("Audio/NonVerbal/Com_Pitch1_Neg_01") as AudioClip);
            negativeEmotionsNoVerbal.Add(Resources.Load("Audio/NonVerbal/Com_Pitch1_Neg_02") as AudioClip);
            negativeEmotionsNoVerbal.Add(Resources.Load("Audio/NonVerbal/Com_Pitch1_Neg_03") as AudioClip);
            negativeEmotionsNoVerbal.Add(Resources.Load("Audio/NonVerbal/Com_Pitch1_Neg_04") as AudioClip);
        }

        refCRUDAudio = null;
    }



    void playAudioEffectPositiveNoVerbal()
    {
        // The integer overload of Random.Range excludes its upper bound, so with 4 clips randomPos
        // is 0 to 3.
        int randomPos = Random.Range(0, positiveEmotionsNoVerbal.Count);

        audioPersonaje.clip = positiveEmotionsNoVerbal[randomPos];

        audioPersonaje.Play();
    }
    void playAudioEffectPositiveVerbal()
    {
        int randomPos = Random.Range(0, positiveEmotionsVerbal.Count);

        audioPersonaje.clip = positiveEmotionsVerbal[randomPos];

        audioPersonaje.Play();
    }

    void playAudioEffectNegativeVerbal()
    {
        int randomPos = Random.Range(0, negativeEmotionsVerbal.Count);

        audioPersonaje.clip = negativeEmotionsVerbal[randomPos];

        audioPersonaje.Play();
    }


    void playAudioEffectNegativeNoVerbal()
    {
        if(!audioPersonaje.isPlaying)
        {
            int randomPos = Random.Range(0, negativeEmotionsNoVerbal.Count);
            audioPersonaje.clip = negativeEmotionsNoVerbal[randomPos];

            audioPersonaje.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (startCount)
        {
            // With TIME_TO_NEGATIVE at 3 and 60 frames per second, emotionState drops to 0 about
            // 180 frames after painting stops.
            timeLeft -= Time.deltaTime;

            if (timeLeft <= 0)
            {
				
                emotionState = 0;
                timeLeft = TIME_TO_NEGATIVE;

                startCount = false;
            }
        }

        // This timer runs whatever the emotion state, so verbal can be raised while a clip is
        // still playing and then waits for the next idle frame.
        timeLeftVerbal -= Time.deltaTime;

		if (timeLeftVerbal <= 0)
		{
			verbal = true;
            timeLeftVerbal = TIME_TO_VERBAL;
		}

        LienzoManager refLM = refLienzoManager.GetComponent<LienzoManager>();

        if (refLM.listaLienzoContainer.Count > 0)
		{

            LienzoContainer script = refLM.listaLienzoContainer[idPersonaje].GetComponent<LienzoContainer>();

            // Painting resets the countdown on every frame, so the negative timer always starts
            // from the full TIME_TO_NEGATIVE once painting stops.
            if (script.pintando)
            {
                timeLeft = TIME_TO_NEGATIVE;
                startCount = false;
                emotionState = 1;
            }
            else
            {
                startCount = true;
            }
		}

        // Only an idle source gets a new clip, so clips are never cut short; a change in
        // emotionState is heard once the current clip ends.
        if (!audioPersonaje.isPlaying)
		{
            
            if (emotionState == 1)
            {
                if (verbal)
                {
                    playAudioEffectPositiveVerbal();
                    verbal = false;
                }
                else
                {
                    playAudioEffectPositiveNoVerbal();
                }
            }
            else if (emotionState == 0)
            {
                if (verbal)
                {
                    playAudioEffectNegativeVerbal();
                    verbal = false;
                }
                else
                {
                    playAudioEffectNegativeNoVerbal();
                }
            }
		}
    }
}
