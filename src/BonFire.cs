using UnityEngine;

public class BonFire : MonoBehaviour
{
    public GameObject _prefabDie;
    float _eta;
    public float _dieTime = 30;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Raises stats every frame while it exists. After _dieTime seconds it is destroyed and
        // _prefabDie is spawned at its transform.
        _eta += Time.deltaTime;

        //体力増加
        uiStatas.Ins.UpStatus_Tmp();

        if (_eta > _dieTime)
        {
            GameObject.Destroy(gameObject);
            MyUtil.Spawn(_prefabDie, transform);
        }
    }
}
