using UnityEngine;

using UnityEngine.UI;

// CanvasGroupのAlphaだと深度対策にtextやimageが出来なそう
public class FadeColorUtil
{
    Text[] _texts;
    Image[] _images;
    Outline[] _outLines;

    float _timer = 0;

    public float _fadeSpeed = 1f;


    /// <summary>
    /// White with zero alpha; every color fades toward this.
    /// </summary>
    static Color clearColor = new Color(1, 1, 1, 0);

    public FadeColorUtil()
    {

    }

    public void Setup(Transform root)
    {
        // Includes inactive children, so elements shown later still fade.
        _texts = root.GetComponentsInChildren<Text>(true);
        _images = root.GetComponentsInChildren<Image>(true);
        _outLines = root.GetComponentsInChildren<Outline>(true);
    }

    public void Update()
    {
        _timer += Time.deltaTime * _fadeSpeed;

        foreach (var text in _texts)
        {
            // Each call lerps from the current color, not the start color, so the fade speeds up
            // as the timer grows and is complete once the timer reaches 1.
            text.color = Color.Lerp(text.color, clearColor, _timer);
        }

        foreach (var image in _images)
        {
            image.color = Color.Lerp(image.color, clearColor, _timer);
        }

        foreach (var outline in _outLines)
        {
            outline.effectColor = Color.Lerp(outline.effectColor, clearColor, _timer);
        }
    }

    public bool IsFadeEnd()
    {
        // Fading is over once more than 1 has gathered, which takes 1/_fadeSpeed seconds.
        return (_timer > 1f);
    }

    public void Reset(Color textColor, Color outLineColor, Color imageColor)
    {
        // Setup must have run first, since the arrays it fills are used here.
        _timer = 0;

        foreach (var text in _texts)
        {
            text.color = textColor;
        }

        foreach (var image in _images)
        {
            image.color = imageColor;
        }

        foreach (var outline in _outLines)
        {
            outline.effectColor = outLineColor;
        }
    }

    public void Reset()
    {
        Reset(
          Color.white, Color.black, Color.white
          );
    }

}
