/*
 * Below y 0, while the player's rigidbody uses gravity, energy drains at 10 per second. Once
 * energy goes negative, health drains at 7 per second, with a red fade and a damage sound about
 * once a second. Volume flips also swap footsteps for water sound.
 */
using UnityEngine;

public class WaterFX : MonoBehaviour {

    public Animator anim;
    public Transform tr;

    public AudioSource sndWaterFX;
    public AudioSource sndSteps;

    PlayerData pld;
    Rigidbody rb;
    float th = 0;

    public AudioSource sndDamage;

    private void Awake()
    {
        rb = GameObject.Find("FPSController").GetComponent<Rigidbody>();
        pld = GameObject.Find("GameController").GetComponent<PlayerData>();
    }

    void Update()
    {
        th += Time.deltaTime;
        // th wraps to exactly 0 after a second, so the th == 0 test fires on that frame only.
        if (th > 1.0f) th = 0;
        if (tr.position.y < 0.0f)
        {
            if (rb.useGravity == true)
            {
                pld.energyCurrent -= 10.0f * Time.deltaTime;
                if (pld.energyCurrent < 0.0f)
                {
                    pld.ChangeHealth(-7.0f * Time.deltaTime, false, true, "drowned");
                    if (th == 0)
                    {
                        GameController.Instance.simpleFader.StartFade(Color.red, 1f, 1f);
                        sndDamage.Play();
                    }
                }
            }

            // Flips only exact 0 or 1 volumes, leaving other values alone.
            if (sndWaterFX.volume == 0) sndWaterFX.volume = 1.0f;
            if (sndSteps.volume == 1.0f) sndSteps.volume = 0.0f;
        }
        else
        {
            if (sndWaterFX.volume == 1.0f) sndWaterFX.volume = 0.0f;
            if (sndSteps.volume == 0.0f) sndSteps.volume = 1.0f;
        }
    }

}
