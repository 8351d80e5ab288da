using UnityEngine;

public class EnemyShot1 : MonoBehaviour {

    public float _speed = 1f;

    public float _delTime = 3f;

	// Use this for initialization
	void Start () {
        // The shot removes itself after _delTime seconds, even if it hits nothing.
        Destroy(this.gameObject, this._delTime);
	}
	
	// Update is called once per frame
	void Update () {
        // Scaling by deltaTime makes _speed units per second.
        this.transform.position += this.transform.forward * this._speed * Time.deltaTime;
	}
}
