/*
 * Tints the sprite along the colors ramp by the value of the progress bar on the same object,
 * blending the two neighbouring colors and keeping the sprite's current alpha.
 */
using UnityEngine;

[RequireComponent(typeof(UIProgressBar))]
public class ColorChange : MonoBehaviour
{
    public UISprite sprite;
    UIProgressBar mBar;
    public Color[] colors = new Color[3] { Color.red, Color.yellow, Color.green };

    void Start()
    {
        mBar = GetComponent<UIProgressBar>();
        Update();
    }

    void Update()
    {
        if (sprite == null || colors.Length == 0) return;
        float val = mBar.value;
        // With three colors, a value of 0.75 scales to 1.5, so min is 1 and the color lands
        // halfway between colors[1] and colors[2].
        val *= colors.Length - 1;

        int min = Mathf.FloorToInt(val);

        Color c = colors[0];

        if (min >= 0)
        {
            if (min + 1 < colors.Length)
            {
                float diff = val - min;
                c = Color.Lerp(colors[min], colors[min + 1], diff);
            }

            else if (min < colors.Length)
            {
                c = colors[min];
            }

            else
            {
                c = colors[colors.Length - 1];
            }
        }

        c.a = sprite.color.a;
        sprite.color = c;
    }

}
