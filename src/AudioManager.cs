using UnityEngine;

public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
    /// <summary>
    /// app plays this source on entering game and stops it on leaving.
    /// </summary>
    [AutoRefAttribute(AutoRefTargetType.Self)] [SerializeField]public AudioSource _audio;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
