using UnityEngine;
using UnityEngine.Playables;

[RequireComponent(typeof(PlayableDirector))]
public class TimeLineListPlayer : MonoBehaviour
{
    #region public
    public PlayableAsset[] _playList;
    #endregion
    #region private
    PlayableDirector dir;
    bool isPlay = false;
    int index = 0;
    System.Action onComp;
    bool _lastLoop;
    #endregion
    void Awake()
    {
        dir = GetComponent<PlayableDirector>();
    }
    void Start()
    {
    }
    void Update()
    {
        if (!isPlay)
            return;

        // An invalid graph counts as finished, so the first Update after a stop advances the list.
        if (!dir.playableGraph.IsValid() || dir.playableGraph.IsDone())
        {
            index++;
            if (index < _playList.Length)
                pPlay(index);
            else
            {
                isPlay = false;
                if (onComp != null)
                    onComp();
            }
        }
    }

    /// <summary>
    /// Restarts from the first clip, replacing any earlier completion callback.
    /// </summary>
    public void Play(System.Action onComp = null, bool lastLoop = false)
    {
        _lastLoop =  lastLoop;
        this.onComp = onComp;
        index = 0;
        pPlay(index);
    }

    void pPlay(int index)
    {
        // Only the last clip may loop; a looping graph never reports done, so onComp is not raised
        // in that case.
        if (_lastLoop && index == _playList.Length - 1)
            dir.extrapolationMode = DirectorWrapMode.Loop;
        else
            dir.extrapolationMode = DirectorWrapMode.None;

        dir.playableAsset = _playList[index];
        dir.Play();
        isPlay = true;
    }
    public bool IsPlay()
    {
        return isPlay;
    }
}
