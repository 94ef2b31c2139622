/*
 * Steps through a list of intro pages, advancing on SkipCurrentWindow or automatically every
 * timeout seconds once SetStart has turned the animator off. Passing the last page finishes the
 * intro camera, switches GameController out of intro mode, opens the tutorial and deactivates the
 * object.
 */
using UnityEngine;

public class IntroAndSkip : MonoBehaviour
{
    public GameObject[] objectsToSkip;
    public int currentPage;
    public Animator animator;

    public PlayIntro playIntro;

    public GameController gameController;

    private float timerCurrent;
    public float timeout = 4f;

    void Start()
    {
        // With no pages the intro is finished at once.
        if(objectsToSkip.Length == 0)
        {
            SkipCurrentWindow();
            gameObject.SetActive(false);
			return;
        }

        timerCurrent = timeout;
        if(animator == null)
        {
            animator = GetComponent<Animator>();
        }

        GameController.Instance.HideJOY();
    }

    void Update()
    {
        // The timer runs only after SetStart disables the animator, so the animation plays before
        // auto-advance begins.
        if(!animator.enabled)
        {
            if(timerCurrent > 0)
            {
                timerCurrent -= Time.deltaTime;
            }
            else
            {
                if(currentPage < objectsToSkip.Length)
                {
                    SkipCurrentWindow();
                }
                else
                {
                    this.enabled = false;
                }
            }
        }
    }

    public void SetStart()
    {
        animator.enabled = false;
        timerCurrent = timeout;
        if(objectsToSkip.Length > 0)
            objectsToSkip[0].SetActive(true);
        else
            SkipCurrentWindow();

    }

    public void SkipCurrentWindow()
    {
        // Reaching the last index ends the intro; e.g. with 3 pages, calling this on page 2
        // finishes instead of showing page 3.
        if (currentPage >= objectsToSkip.Length - 1)
        {
            // The joystick comes back only when the tutor_ flag in PlayerPrefs is 1.
            if (PlayerPrefs.GetInt("tutor_", 0) == 1)
            {
                GameController.Instance.ShowJOY();
            }
            playIntro.FinishCamera();
            gameController.SwitchIntro(true);
            gameController.OpenTutor();
            currentPage++;
            gameObject.SetActive(false);
        }
        else
        {
            objectsToSkip[currentPage].SetActive(false);
            objectsToSkip[currentPage + 1].SetActive(true);
            currentPage++;
            timerCurrent = timeout;
        }
    }
}
