/*
 * Keeps a static reference to the last awakened instance and a FactorScale that starts at 1 and
 * records the ratio of any resolution downscale.
 */
using UnityEngine;

public class OptimizeController : MonoBehaviour
{
    public static OptimizeController Instance;
    public float FactorScale;

    void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        FactorScale = 1;
    }

    public void InitOptimize()
    {
    }

    /// <summary>
    /// Only downscales: a 1920x1080 screen with scaleWidth 960 gives factor 0.5, height 540 and
    /// fullscreen 960x540; the scaleHeight argument is overwritten.
    /// </summary>
    private void ScaleScreen(int scaleWidth, int scaleHeight)
    {
        if (scaleWidth < Screen.width)
        {
            float factor = scaleWidth * 1.0f / (Screen.width * 1.0f);
            scaleHeight = (int)(Screen.height * factor);
            int width = scaleWidth, height = scaleHeight;
            Screen.SetResolution(width, height, true);
            FactorScale = factor;
        }
    }
}
