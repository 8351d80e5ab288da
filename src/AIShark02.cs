/*
 * Drives a shark that circles the player until the player is in the water, then turns toward them
 * with a DOTween rotation and charges. Update runs only in game mode and sets velocity along
 * transform.forward every frame, so the states steer purely by rotation. In around it aims at a
 * point offset 30 degrees about the player at depth -5; tweenWork idles while the tween runs.
 * attackMove returns to around when the player leaves the water, after 20 seconds, or when the
 * shark reaches one unit below _WaterY.
 */
using DG.Tweening;
using UnityEngine;

public class AIShark02 : MonoBehaviour
{
    private enum STATE {
        none,
        around,
        attackMove,

        tweenWork,
    }
    private STATE _state = STATE.around;


    public float _speed = 1.0f;
    public float _attackDamage = 30.0f;
    public float _UpDownSpeed = 100.0f;
    public float _WaterY = -1.0f;



    Rigidbody rigidbody;
    /// <summary>
    /// Counts seconds since the charge began. It grows in every state and is zeroed when a charge
    /// starts or ends.
    /// </summary>
    float attackStartTime;

    void Start()
    {
    }

    private void ChangeState(STATE a_state)
    {
        _state = a_state;
    }

    void Update()
    {
        //プレイ中以外は抜ける
        if (!app.Ins.IsGameMode())
        {
            return;
        }

        if (rigidbody == null)
        {
            rigidbody = GetComponent<Rigidbody>();
        }

        attackStartTime += Time.deltaTime;

        switch (_state) {
            case STATE.none:
                break;
            case STATE.around:
                //プレイヤーを旋回し始める
                {
                    Vector3 toDir = transform.position - app.Ins._player.position;
                    toDir.Normalize();


                    // Rotating the player-to-shark direction 30 degrees about Y and scaling it by
                    // aroundRadius gives a point further along the circle, e.g. 20 units from the
                    // player whatever the shark's current distance.
                    Vector3 newpos = Quaternion.AngleAxis(30, Vector3.up) * toDir * aroundRadius;
                    newpos += app.Ins._player.position;

                    newpos.y = -5.0f;

                    MyUtil.LookAtYLeap(transform, newpos, 0.5f);

                    //プレイヤーが海にいたら
                    if (app.Ins.IsPlayerInWater())
                    {
                        // Entering tweenWork first keeps later frames from starting another tween
                        // while this one runs.
                        ChangeState(STATE.tweenWork);

                        transform.DOLookAt(app.Ins._player.position, 3).OnComplete(() =>
                        { 
                            attackStartTime = 0.0f;
                                //回転後に前方方向を決める
                            transform.LookAt(app.Ins._player.position, Vector3.up);
                            ChangeState(STATE.attackMove);

                        });

                    }
                }
                break;
            case STATE.attackMove:
                {
                    //もしもプレイヤーから離れたら以下の処理
                    if (!app.Ins.IsPlayerInWater() || attackStartTime > 20.0f)
                    {
                        attackStartTime = 0.0f;
                        ChangeState(STATE.around);
                    }

                    //水上として
                    if (transform.position.y >= _WaterY - 1.0f)
                    {
                        attackStartTime = 0.0f;

                        // The clamp holds the shark one unit below _WaterY, e.g. at -2 with the
                        // default.
                        transform.position = new Vector3(transform.position.x, _WaterY - 1.0f, transform.position.z);
                        ChangeState(STATE.around);
                    }
                }
                break;
            case STATE.tweenWork:
                break;
            default:
                break;
        }

        //常に移動
        rigidbody.velocity = transform.forward * _speed;
    }

    float aroundRadius = 20.0f;
}
