/*
 * Drives a car's engine, braking and mud sounds each frame from the state of its
 * simpleCarController. Update calls UpdateSound only while pause is false and App.soundOn is set.
 * UpdateSound creates the audio sources through StartSound on first use, or removes them through
 * StopSound while the controller reports isPaused. Three looping engine sources are pitched from
 * road speed and a fourth from the fastest wheel's rpm, while braking and mud clips are played
 * one-shot under conditions read from the controller.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(simpleCarController))]
public class simpleCarAudio : MonoBehaviour {
    //Audio Clips
    public AudioClip lowAccelClip;
    public AudioClip highAccelClip;   
    public AudioClip highAccelClip2;
    public AudioClip brakingClip;
    public AudioClip mudClip;

    //Audio Sources
    private AudioSource m_LowAccel;
    private AudioSource m_HighAccel;
    private AudioSource m_HighAccel2;
    private AudioSource m_HighAccel3;
    private AudioSource m_Braking;
    private AudioSource m_Mud;
    [HideInInspector]
    public bool pause;
    /// <summary>
    /// Set by StartSound and cleared by StopSound, so the sources are rebuilt on the first unpaused
    /// frame after a pause.
    /// </summary>
    private bool m_StartedSound;

    private simpleCarController m_CarController;
    private Rigidbody rb;
    private float speed;

    public float pitchMultiplier = 1f;
    public float lowPitchMin = 1f;
    public float lowPitchMax = 6f;
    public float highPitchMultiplier = 0.25f;
    public float maxRolloffDistance = 500;

    private void Start() {
    }
    public void StartSound()
    {
        m_CarController = GetComponent<simpleCarController>();

        m_LowAccel = SetUpEngineAudioSource(lowAccelClip);
        m_HighAccel = SetUpEngineAudioSource(highAccelClip);
        m_HighAccel2 = SetUpEngineAudioSource(highAccelClip2);
        // Reuses highAccelClip on its own source, which UpdateSound pitches from wheel rpm instead
        // of speed.
        m_HighAccel3 = SetUpEngineAudioSource(highAccelClip);

        m_Braking = gameObject.AddComponent<AudioSource>();
        m_Braking.clip = brakingClip;
        m_Braking.volume = 0.7f;
        m_Braking.pitch = 0.7f;

        m_Mud = gameObject.AddComponent<AudioSource>();
        m_Mud.clip = mudClip;
        m_Mud.volume = 1f;
        m_Mud.pitch = 0.9f;

        m_StartedSound = true;

    }
    public void StopSound()
    {
        // Removes every AudioSource on the game object, not only the ones StartSound added.
        AudioSource[] allAudioSources = GetComponents<AudioSource>();
        foreach (AudioSource source in allAudioSources)
        {
            Destroy(source);
        }
        m_StartedSound = false;
    }


    // Update is called once per frame
    private void Update() {

        if (!pause && App.soundOn){

            UpdateSound();  
        }

    }
    void UpdateSound()
    {
        m_CarController = GetComponent<simpleCarController>();

        if(m_CarController.isPaused){

            StopSound();
            return;
        }


        if (!m_StartedSound)
        {
            StartSound();
        }

        if(m_StartedSound)
        {

            rb = m_CarController.GetComponent<Rigidbody>();
            // Converts metres per second to miles per hour, so 20 m/s gives about 44.7.
            speed = rb.velocity.magnitude * 2.2369363f;

            // With the default range of 1 to 6, 100 mph gives t = 3.5 and t2 = 6, so t2 reaches
            // its cap at half the speed t does. After the 0.25 multiplier, the pitches are 0.875
            // and 1.5.
            float t = ULerp(lowPitchMin, lowPitchMax, speed / 200);// dropoff: 200mph/autobahn
            float t2 = ULerp(lowPitchMin, lowPitchMax, speed / 100);//dropoff: 100mph(mud)
            t = Mathf.Min(lowPitchMax, t);
            t2 = Mathf.Min(lowPitchMax, t2);

            m_LowAccel.pitch = t * pitchMultiplier * highPitchMultiplier;
            m_LowAccel.volume = 0.8f;

            m_HighAccel.pitch = t2 * pitchMultiplier * highPitchMultiplier;
            m_HighAccel.volume = Mathf.Abs(m_CarController.rbVel*10) / m_CarController.maxSpeed / 10 + 0.5f;


            m_HighAccel2.pitch = m_HighAccel.pitch;
            m_HighAccel2.volume = Mathf.Abs(m_CarController.rbVel * 10) / m_CarController.maxSpeed / 2 + 0.3f;


            float largestRPM = 0;
            // Reads wheelsCollider indices 0 to 3, so the controller needs at least four wheel
            // colliders.
            for (int i = 0; i < 4; i++){

                if (largestRPM < Mathf.Abs(m_CarController.wheelsCollider[i].rpm)){
                    largestRPM = Mathf.Abs(m_CarController.wheelsCollider[i].rpm);
                }
            }
            // At 4000 rpm this gives 3.5 + 0.2 = 3.7, which scales to 0.925 with the default
            // multipliers. The next line caps the pitch at 1.5.
            float t3 = ULerp(lowPitchMin, lowPitchMax, (largestRPM) / 8000) + 0.2f;
            t3 *= pitchMultiplier * highPitchMultiplier;
            if (t3 > 1.5f)t3 = 1.5f;
            m_HighAccel3.pitch = t3;
            m_HighAccel3.volume = Mathf.Abs(largestRPM / 5000) + 0.5f;


            // The braking sound needs wheel 3's brakeTorque to equal handBrake, the car to be
            // above 25 mph and grounded, and rbVel to be high. Checking isPlaying keeps a sound
            // that is already playing from restarting.
            if (m_CarController.wheelsCollider[3].brakeTorque == m_CarController.handBrake && Mathf.Abs(m_CarController.rbVel * 10) > m_CarController.maxSpeed - 100f && speed > 25f && m_CarController.isGrounded){
                if (m_Braking && !m_Braking.isPlaying){
                    m_Braking.PlayOneShot(brakingClip);
                }
            }
            if (m_CarController.TerrType == "mud"){
                // On mud, the clip plays while the car is moving and stops once it slows or leaves
                // mud.
                if ((Mathf.Abs(m_CarController.rbVel) > 5 || m_CarController.currSpeed > 100)){
                    if (m_Mud && !m_Mud.isPlaying){
                        m_Mud.PlayOneShot(mudClip);
                    }
                }
                else{
                    if (m_Mud && m_Mud.isPlaying)m_Mud.Stop();
                }
            }
            else{
                if (m_Mud && m_Mud.isPlaying)m_Mud.Stop();
            }
        }
    }
    /// <summary>
    /// Sources start silent and loop from a random offset, so the copies don't play in step.
    /// UpdateSound sets their volume later. The clip must not be null, because its length is read.
    /// </summary>
    private AudioSource SetUpEngineAudioSource(AudioClip clip){
        // create the new audio source component on the game object and set up its properties
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = 0;
        source.loop = true;

        // start the clip from a random point
        source.time = UnityEngine.Random.Range(0f, clip.length);
        source.Play();
        source.minDistance = 5;
        source.maxDistance = 500;
        source.dopplerLevel = 1;
        return source;
    }


    // unclamped version of Lerp, to allow value to exceed the from-to range
    private static float ULerp(float from, float to, float value){
        // An input value of 1.5 with a range of 1 to 6 gives 8.5, beyond the upper bound.
        return (1.0f - value)*from + value*to;
    }

}
