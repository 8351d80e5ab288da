/*
 * Moves a fish forward for _moveTime seconds, then faces a direction from MyUtil.GetRandomDirUpY
 * and swims again. Start calls Reset, which enters turn, so the first frame already picks a
 * direction.
 */
using UnityEngine;

public class AISakana : MonoBehaviour
{

    private enum STATE
    {
        none,
        move,
        turn,
    }
    private STATE _state = STATE.none;
    public float _speed = 1.0f;
    public float _moveTime = 3.0f;
    /// <summary>
    /// Holds the remaining swim time. The turn state sets it to _moveTime before move ever reads
    /// it, so this initial value is not used.
    /// </summary>
    float time = 3.0f;



    private Vector3 _moveTarget;

    void Start()
    {
        Reset();
    }

    private void ChangeState(STATE a_state)
    {
        _state = a_state;
    }

    void Update()
    {
        switch (_state)
        {
            case STATE.none:
                break;

            case STATE.move:
                transform.position += transform.forward * Time.deltaTime * _speed;

                time -= Time.deltaTime;
                if (time < 0.0f)
                {
                    // The turn runs on the next frame, and that frame moves nothing.
                    ChangeState(STATE.turn);
                }
                break;

            case STATE.turn:
                {
                    transform.LookAt(transform.position + MyUtil.GetRandomDirUpY());
                    time = _moveTime;
                    ChangeState(STATE.move);
                }
                break;

            default:
                break;
        }
    }

    public void Reset()
    {
        ChangeState(STATE.turn);
    }
    public void SetRandPosition()
    {
    }
}
