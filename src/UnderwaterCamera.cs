/*
 * Switches the scene between above-water and underwater states on the frame the camera crosses
 * WaterUp's height, using isUnder so each change runs once. Going under shortens the view, clears
 * to a solid color with dense fog, and shows oxygen bars and underwater objects. It also swaps
 * seagulls and breeze for water sound. Surfacing reverses these. Rain and DayNightSurvival read
 * isUnder.
 */
using UnityEngine;

public class UnderwaterCamera : MonoBehaviour {
	public GameObject[] barOxygenObjects;
	public Color fogColorUnder;
	public Color fogColorOver;
    public bool isUnder;
    public GameObject WaterUp;
    public GameObject WaterDown;
    public AudioClip splash;
    public AudioSource seagull;
    public AudioSource[] waterBreeze;
    public GameObject underwaterobject;    

    Camera cam;
    AudioSource waterSound;
    public bool NeedEffects = false; 

    void Start()
    {
        waterSound = GetComponent<AudioSource>();
        // cam is private and only assigned here.
        if (cam == null) cam = GetComponent<Camera>();
        if (underwaterobject != null) underwaterobject.SetActive(false);
    }

    void Update()
    {
        Vector3 pos = transform.position;

        // Equal height counts as underwater.
        if (pos.y <= WaterUp.transform.position.y && isUnder == false)
        {
            if (underwaterobject != null) underwaterobject.SetActive(true);
            // Changes Camera.main rather than cam.
            Camera.main.farClipPlane = 25.0f;
            WaterDown.SetActive(true);
            RenderSettings.fogColor = fogColorUnder;
            // Fog ends at 20, inside the 25 far plane, so geometry fades before it is clipped.
            RenderSettings.fogStartDistance = 0.0f;
            RenderSettings.fogEndDistance = 20f;
            cam.clearFlags = CameraClearFlags.SolidColor;
            isUnder = true;
            waterSound.Play();
            // The splash layers over the looping water sound at 0.6 volume; surfacing uses 0.3.
            waterSound.PlayOneShot(splash, 0.6F);
            foreach (GameObject g in barOxygenObjects) g.SetActive(true);
            foreach (AudioSource g in waterBreeze) g.Stop();
            seagull.Stop();
            // When NeedEffects is set, both image effect components must exist on this object.
            if (NeedEffects == true)
            {
                GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>().enabled = true;
                GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
            }
        }

        if (pos.y > WaterUp.transform.position.y && isUnder == true)
        {
            if (underwaterobject != null) underwaterobject.SetActive(false);
            Camera.main.farClipPlane = 85.0f;
            WaterDown.SetActive(false);
            RenderSettings.fogColor = fogColorOver;
            // Above water, DayNightSurvival replaces these fog values every frame.
            RenderSettings.fogStartDistance = 60.0f;
            RenderSettings.fogEndDistance = 90f;
            cam.clearFlags = CameraClearFlags.Skybox;
            isUnder = false;
            waterSound.Stop();
            waterSound.PlayOneShot(splash, 0.3F);
            foreach (GameObject g in barOxygenObjects) g.SetActive(false);
            foreach (AudioSource g in waterBreeze) g.Play();
            seagull.Play();
            if (NeedEffects == true)
            {
                GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>().enabled = false;
                GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
            }
        }
    }
}
