/*
 * Draws a fill bar and optional label for a value between pmin and pmax, recomputing every frame
 * and at once on SetCurrent.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class StatBar : MonoBehaviour
{
    [Header("References")]
    public Image indicatorImage;
    public Text textIndicator;

    [Header("Stats")]
    public Color barColor = Color.white;
    public bool inPercent = true;
    public int pcur, pmax, pmin;

    public bool isCurrentAndMax = false;

    public bool inverse = false;

    float fill;

    void Awake()
    {
        indicatorImage.color = barColor;
    }

    public void SetCurrent(int a)
    {
        // Clamps to 0..pmax rather than pmin, so values below pmin show an empty bar through
        // Clamp01 below.
        pcur = Mathf.Clamp(a, 0, pmax);
        Update();
    }

    public void SetMin(int a)
    {
        // Values of 0 or less are ignored, so the range can't be moved to zero or below through
        // these setters.
        if (a > 0)
        {
            pmin = a;
        }
    }

    public void SetMax(int a)
    {
        if (a > 0)
        {
            pmax = a;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Fill is the position inside pmin..pmax, e.g. 30 in the range 10..60 gives 0.4.
        fill = ((float)pcur - pmin) / (pmax - pmin);
        fill = Mathf.Clamp01(fill);
        indicatorImage.fillAmount = fill;
        if (textIndicator != null)
        {
            if (isCurrentAndMax)
            {
                textIndicator.text = String.Format("{0}/{1}", pcur, pmax);
            }
            else
            {
                if (inPercent)
                {
                    // Percent mode shows the rounded fill, e.g. 0.4 shows 40.
                    textIndicator.text = (Mathf.Round(fill * 100)).ToString();
                }
                else
                {
                    textIndicator.text = (Mathf.Round(pcur)).ToString();
                }
            }
        }

    }
}
