using UnityEngine;

public class MoveUpAndFadeOut : MonoBehaviour
{
    public float _upSpeed = 1f;
    public float _fadeSpeed = 1f;

    protected FadeColorUtil _fadeColor = new FadeColorUtil();

    // Use this for initialization
    void Start()
    {
        _fadeColor.Setup(transform);
        // Copied only in Start; later changes to _fadeSpeed on this component have no effect.
        _fadeColor._fadeSpeed = _fadeSpeed;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        transform.position += Vector3.up * Time.deltaTime * _upSpeed;

        _fadeColor.Update();
        // Destroys itself once the fade timer passes 1, which takes about 1/_fadeSpeed seconds.
        if (_fadeColor.IsFadeEnd())
        {
            Destroy(gameObject);
        }
    }
}
