using UnityEngine;

/// <summary>
/// Logs the share of pure white pixels in the mask once per TIME_BETWEEN_CHECK seconds, with
/// real-time stamps around each check.
/// </summary>
public class ReadTexture : MonoBehaviour
{
    public Texture2D mask;
    private float leftTime;
    private float TIME_BETWEEN_CHECK = 1.0f;
    // Start is called before the first frame update
    void Start()
    {
        print(Time.realtimeSinceStartup);
    }

    // Update is called once per frame
    void Update()
    {
        leftTime -= Time.deltaTime;

        // leftTime starts at zero, so the first check runs on the first frame.
        if (leftTime <= 0)
        {
            leftTime = TIME_BETWEEN_CHECK;
            Debug.Log(calculateColoredPercentage(mask));
            print(Time.realtimeSinceStartup);
        }
    }

    public float calculateColoredPercentage(Texture2D mask)
    {
        int x = 0;
        int y = 0;
        int width = mask.width;
        int height = mask.height;
        // GetPixels needs the texture to be readable; every pixel of the whole mask is read each
        // check.
        Color[] pixels = mask.GetPixels(x, y, width, height);
        int numWhite = 0;

        for (int i = 0; i < pixels.Length; i++)
        {
            // Only exact white counts, so near-white or antialiased pixels are left out.
            if (pixels[i].Equals(Color.white))
            {
                numWhite++;
            }
        }

        // Float division keeps the fraction: 199 white pixels out of 400 gives 49.75.
        return (numWhite * 100f) / (width * height);
    }


}
