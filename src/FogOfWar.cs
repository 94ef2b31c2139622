/*
 * Keeps a 64×64 fog mask texture that starts opaque black and is cleared around the player's
 * position on the map. LoadMask takes a saved texture, or builds a black one when none is given,
 * then clears fog at once and arms a 5-second timer. Update counts that timer down and calls
 * UpdateFog each time it runs out. UpdateFog converts the player's world position to map
 * coordinates through stats, scales them to texture pixels, clears a patch there, applies the
 * texture and shows it as a new sprite on maskSprite. The timer stays at zero, and nothing
 * refreshes, until LoadMask has run.
 */
using UnityEngine;
using UnityEngine.UI;


public class FogOfWar : MonoBehaviour
{
    public Texture2D mask;
    public Image maskTexture;
    public MapPointHolder stats;

    private const int TEXTURE_WIDTH = 64;
    private const int TEXTURE_HEIGHT = 64;
    private const int RECT_WIDTH = 4;
    private const int RECT_HEIGHT = 4;
    private const float UPDATE_TIME = 5;
   
    private float timer;
    public Image maskSprite;

    public void CreateNewMask()
    {
        // The three-argument Color constructor sets alpha to 1, so every pixel starts as fully
        // opaque black.
        mask = new Texture2D(TEXTURE_WIDTH, TEXTURE_HEIGHT);
        Color[] finalColorMap = new Color[mask.GetPixels().Length];

        for (int i = 0; i < finalColorMap.Length; i++)
        {
            finalColorMap[i] = new Color(0, 0, 0);
        }

        mask.SetPixels(finalColorMap);
        mask.Apply();
    }


    /// <summary>
    /// stats and GameController.Instance.pltr must be set, and mask must already exist, so LoadMask
    /// or CreateNewMask has to run first.
    /// </summary>
    public void UpdateFog()
    {
        Vector3 loc = stats.GlobalToMap(GameController.Instance.pltr.position);
        float sx = maskSprite.GetComponent<RectTransform>().rect.width;
        float sy = maskSprite.GetComponent<RectTransform>().rect.height;

        // This reduces to (loc.x / sx + 0.5) × 64, which treats the sprite centre as map origin;
        // loc.x = 0 gives pixel 32, loc.x = sx/2 gives 64, and loc.x = -sx/2 gives 0.
        int px = Mathf.RoundToInt((((loc.x / sx) * 2 + 1) / 2) * TEXTURE_WIDTH);
        int py = Mathf.RoundToInt((((loc.y / sy) * 2 + 1) / 2) * TEXTURE_HEIGHT);

        FillAtPoint(px, py);
        // SetPixel changes are not visible until Apply uploads them.
        mask.Apply();
        // A new sprite is built on every refresh, with a centre pivot and 100 pixels per unit.
        maskSprite.sprite = Sprite.Create(mask, new Rect(0, 0, mask.width, mask.height), new Vector2(0.5f, 0.5f), 100f);
    }

    public void LoadMask(Texture2D _mask)
    {
        // A positive timer is what lets Update start counting, so refreshes only begin after a
        // load.
        timer = UPDATE_TIME;
        mask = _mask;
        if (!mask)
        {
            CreateNewMask();
        }
        UpdateFog();
    }


    /// <summary>
    /// Clears an 8×8 square covering offsets -4..3 on both axes. It then adds 4-pixel strips above
    /// (y+4), below (y-5), right (x+4) and left (x-5), which round off the corners.
    /// </summary>
    private void FillAtPoint(int maskPositionX, int maskPositionY)
    {
        // With SIZE 1, indices clamp to 0..63, so any point outside the texture is pushed onto its
        // edge instead of being skipped.
        const int SIZE = 1;
        for (int i = -RECT_WIDTH; i < RECT_WIDTH; i++)
        {
            for (int j = -RECT_HEIGHT; j < RECT_HEIGHT; j++)
            {
                mask.SetPixel(Mathf.Clamp(maskPositionX + i, 0, TEXTURE_WIDTH - SIZE),
                              Mathf.Clamp(maskPositionY + j, 0, TEXTURE_HEIGHT - SIZE),
                              Color.clear);
            }
        }

        for (int i = -RECT_WIDTH / 2; i < RECT_WIDTH / 2; i++)
        {
            mask.SetPixel(Mathf.Clamp(maskPositionX + i, 0, TEXTURE_WIDTH - SIZE),
                            Mathf.Clamp(maskPositionY + RECT_HEIGHT, 0, TEXTURE_HEIGHT - SIZE),
                            Color.clear);

            mask.SetPixel(Mathf.Clamp(maskPositionX + i, 0, TEXTURE_WIDTH - SIZE),
                            Mathf.Clamp(maskPositionY - RECT_HEIGHT - 1, 0, TEXTURE_HEIGHT - SIZE),
                            Color.clear);
        }

        for (int j = -RECT_HEIGHT / 2; j < RECT_HEIGHT / 2; j++)
        {


            // These side strips clamp to 0..62, one pixel short of the far edge used by the other
            // loops.
            mask.SetPixel(Mathf.Clamp(maskPositionX + RECT_WIDTH, 0, TEXTURE_WIDTH - 2),
                            Mathf.Clamp(maskPositionY + j, 0, TEXTURE_HEIGHT - 2),
                            Color.clear);
            mask.SetPixel(Mathf.Clamp(maskPositionX - RECT_WIDTH - 1, 0, TEXTURE_WIDTH - 2),
                            Mathf.Clamp(maskPositionY + j, 0, TEXTURE_HEIGHT - 2),
                            Color.clear);
        }

    }


    void Update()
    {
        // While the timer is 0 or below the component does nothing, so it stays idle until
        // LoadMask arms it.
        if (timer > 0)
        {
            // Unscaled time is unaffected by Time.timeScale, so fog keeps refreshing while the
            // game is paused.
            timer -= Time.unscaledDeltaTime;
            if (timer <= 0)
            {
                UpdateFog();
                timer = UPDATE_TIME;
            }
        }
    }

}
