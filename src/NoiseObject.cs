/*
 * Draws a translucent, expanding ripple whose tint depends on pitch. Values 0 to 7 select a color,
 * and any other value stays black. The ripple grows by spreadPerSecond each frame, fades as it
 * grows, and destroys itself once it passes maxSize. Other code can read volume, which falls
 * linearly from near 1 to 0 over the ripple's life.
 */
using UnityEngine.UI;
using UnityEngine;

public class NoiseObject : MonoBehaviour {
    public int pitch;

    protected SpriteRenderer spriteRenderer;

    protected float spreadPerSecond = 1.0f;
    protected float currSize = 0.1f;
    protected float maxSize = 3.0f;

    void Start() {
        spriteRenderer = GetComponent<SpriteRenderer>();

        Color pitchColor = Color.black;
        switch(pitch) {
            case 0 :
                pitchColor = Color.blue;
                break;
            case 1 :
                pitchColor = Color.red;
                break;
            case 2 :
                pitchColor = Color.green;
                break;
            case 3 :
                pitchColor = Color.cyan;
                break;
            case 4 :
                pitchColor = Color.magenta;
                break;
            case 5 :
                pitchColor = Color.yellow;
                break;
            case 6 :
                pitchColor = Color.gray;
                break;
            case 7 :
                pitchColor = Color.black;
                break;
        }
        // Update overwrites this alpha on its first frame with 0.3 divided by the current size.
        pitchColor.a = 0.3f;
        spriteRenderer.color = pitchColor;
    }

    void Update() {
        currSize += Time.deltaTime * spreadPerSecond;
        // Growing from 0.1 at 1 unit per second, the ripple passes 3.0 after about 2.9 seconds.
        if (currSize > maxSize) {
            gameObject.SetActive(false);
            Destroy(gameObject);
            Destroy(this);
            return;
        }

        Vector3 newScale = new Vector3(currSize, currSize, 1);

        transform.localScale = newScale;

        Color scaledColor = spriteRenderer.color;
        // Alpha is inversely proportional to size, for example 0.3 at size 1 and 0.1 at size 3.
        scaledColor.a = 0.3f / currSize;
        spriteRenderer.color = scaledColor;
    }

    public float volume {
        get {
            // For example, at size 1.5 the volume is 1 - 1.5/3 = 0.5.
            return 1 - (currSize / maxSize);
        }
    }
}
