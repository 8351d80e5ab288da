/*
 * Drives an enemy that turns to the player, walks toward a point short of the ground ahead of it,
 * and then attacks on a timer. Reset picks the first target and enters move. In move, Update steps
 * along _dir, re-aims through SetMoveTarget each frame, and switches to attack once it has passed
 * the target. In attack, every ATTACK_WAIT_TIME seconds Attack may face the player and plays the
 * clip chosen by _AIMode. The animator state-enter hooks Shot1 and Shot5 then spawn the
 * projectiles.
 */
using UnityEngine;

public class AIEnemyTako : MonoBehaviour
{
    private enum STATE
    {
        none,
        move,
        attack,
        die,
    }

    public GameObject _prefabShot;
    public GameObject _prefabShotTrhowBall;
    public Transform _refShotPosition;
    /// <summary>
    /// Stays none until Reset is called, so Update does nothing before that.
    /// </summary>
    private STATE _stateCurrent = STATE.none;
    private STATE _statePrev = STATE.none;

    private Vector3 _moveTarget;
    private Vector3 _dir;

    public int _AIMode = 0;

    public float _speed = 1.0f;
    private const float ATTACK_WAIT_TIME = 3.0f;
    private float _waitTime = ATTACK_WAIT_TIME;
    Animator animator;
    float _farDistance = 6.0f;

    public bool _lookAtOnAttack = true;

    /// <summary>
    /// _statePrev keeps the state being left.
    /// </summary>
    void ChangeState(STATE a_state)
    {
        this._statePrev = _stateCurrent;
        this._stateCurrent = a_state;
    }

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    private void Attack()
    {
        if (_lookAtOnAttack)
        {
            //攻撃時にプレイヤーを向く
            MyUtil.LookAtY(transform, app.Ins._player);
        }

        // _AIMode values outside 0 to 4 play no clip, so the enemy keeps waiting without
        // attacking.
        switch (_AIMode)
        {
            case 0:
                animator.Play("attack1up");
                    break;
            case 1:
                animator.Play("attack2");
                    break;
            case 2:
                animator.Play("attack3");
                break;
            case 3:
                animator.Play("attack4");
                break;
            case 4:
                animator.Play("attack5up");
                break;

            default:
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (_stateCurrent)
        {
            case STATE.none:
                break;

            case STATE.move:
                {
                    SetMoveTarget();
                    transform.position += _dir * _speed * Time.deltaTime;
                    // With a unit-length heading, the dot product is the signed distance left to
                    // the target along _dir. It must reach -1, one full unit past the target, e.g.
                    // a target 0.5 units behind gives -0.5 and movement continues.
                    if (Vector3.Dot(_dir, _moveTarget - transform.position) <= -1.0f)
                    {
                        ChangeState(STATE.attack);
                        // Restarting the wait makes the first attack come a full ATTACK_WAIT_TIME
                        // after arriving.
                        _waitTime = ATTACK_WAIT_TIME;
                    }
                }
                break;

            case STATE.attack:
                _waitTime -= Time.deltaTime;
                if (_waitTime < 0.0f)
                {
                    Attack();
                    _waitTime = ATTACK_WAIT_TIME;
                }
                break;

            case STATE.die:
                break;

            default:
                break;
        }
    }

    public void Reset()
    {
        SetMoveTarget();
        ChangeState(STATE.move);
    }

    /// <summary>
    /// [MyCustom]
    /// </summary>
    /// <returns></returns>
    private bool SetMoveTarget()
    {
        MyUtil.LookAtY(transform, app.Ins._player);

        RaycastHit hit;
        Vector3 pos = transform.position;
        // The ray starts at height zero rather than at the enemy's height and reaches up to 500
        // units over the Ground and CraftGround layers.
        pos.y = 0.0f;

        _dir = transform.forward;
        Ray ray = new Ray(pos, _dir);
        if (Physics.Raycast(ray, out hit, 500.0f, LayerMask.GetMask("Ground", "CraftGround")))
        {
            // The target sits _farDistance back along the heading from the hit, e.g. a hit at z=20
            // with heading +z gives a target at z=14.
            _moveTarget = hit.point - (_dir * _farDistance);
            return true;
        }
        else
        {
            Debug.LogError("error : 拠点があるので当たるはずである。");
            // On a miss _moveTarget keeps its previous value; Update and Reset ignore the returned
            // flag.
            return false;
        }

    }

    /// <summary>
    /// Runs when AnimatorStateMachineUtil, on this same object, sees the Base Layer enter
    /// attack1down.
    /// </summary>
    [AnimatorStateMachineUtil.StateEnterMethod("Base Layer.attack1down")]
    public void Shot1()
    {
        Instantiate(_prefabShot, _refShotPosition.position, _refShotPosition.rotation);
    }

    [AnimatorStateMachineUtil.StateEnterMethod("Base Layer.attack5down")]
    public void Shot5()
    {
        GameObject go = Instantiate(_prefabShotTrhowBall, _refShotPosition.position, _refShotPosition.rotation);
        // The ball gets the player's position at spawn time, not a reference that follows the
        // player.
        go.GetComponent<ThrowBall>().SetTarget(app.Ins._player.position);
    }
}
