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

    float dx;

    void Awake()
    {
        indicatorImage.color = barColor;
    }

    public void SetCurrent(int a)
    {
        pcur = Mathf.Clamp(a, 0, pmax);
        Update();
    }

    public void SetMin(int a)
    {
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
        dx = ((float)pcur - (float)pmin) / (pmax - pmin);
        dx = Mathf.Clamp01(dx);
        indicatorImage.fillAmount = dx;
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
                    textIndicator.text = (Mathf.Round(dx * 100)).ToString();
                }
                else
                {
                    textIndicator.text = (Mathf.Round((float)pcur)).ToString();
                }
            }
        }

    }
}
