using UnityEngine;

/// <summary>
/// 水没してたらプレイヤーの座標の(y + 1.0f)へ向かう。
/// 水没してなかったらプレイヤーと同じ高さまで潜る。
/// </summary>
public class AIShark : MonoBehaviour
{
    private enum STATE
    {
        none,
        move,
        attack,
    }
    private STATE _state = STATE.none;

    public float _speed = 1.0f;
    public float _attackDamage = 30.0f;
    public float _UpDownSpeed = 100.0f;
    public float _WaterY = -1.0f;

    private Vector3 _moveTarget;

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
            // Outside game mode there is no steering, velocity change or depth clamp, so physics
            // alone moves the shark.
            return;
        }

        _Update_Tako();
    }

    //[MyCustom] 衝突時にプレイヤーにダメージを与える
    private void OnCollisionEnter(Collision collision)
    {
        //攻撃
        collision.gameObject.SendMessageUpwards("Damage",this._attackDamage, SendMessageOptions.DontRequireReceiver);
    }

    Rigidbody rigidbody;

    public float
        _rotLeapT = 0.3f;


    // [MyCustom] たこ用　自プレイヤー対応　メソッド追加
    protected void _Update_Tako()
    {
        // The Rigidbody is fetched lazily on the first game-mode frame.
        if (rigidbody == null)
        {
            rigidbody = GetComponent<Rigidbody>();
        }

        //プレイヤーを向く
        MyUtil.LookAtYLeap(transform, app.Ins._player.position, _rotLeapT * Time.deltaTime);

        //速度は水面にいるかどうかで異なる　水中時は抜ける
        var myY = transform.position.y;
        var playerY = app.Ins._player.position.y;

        //常に移動 (the vertical motion from the forces below is kept while the player is under water)
        rigidbody.velocity = transform.forward * _speed + (playerY < _WaterY ? Vector3.up * rigidbody.velocity.y : Vector3.zero);

        // Vertical force is applied only while the player is below _WaterY. It is scaled by
        // deltaTime, so it adds up over the frames.
        if (playerY < _WaterY)
        {
            if (myY > playerY)
            {
                rigidbody.AddForce(Vector3.down * _UpDownSpeed * Time.deltaTime);
            }
            else if (myY < playerY)
            {
                rigidbody.AddForce(Vector3.up * _UpDownSpeed * Time.deltaTime);
            }
        }

        // Runs last and overrides any upward motion, keeping the shark at or below _WaterY - 1 (-2
        // with the default).
        if (myY >= _WaterY - 1.0f)
        {
            transform.position = new Vector3(transform.position.x, _WaterY - 1.0f, transform.position.z);
        }
    }

}
