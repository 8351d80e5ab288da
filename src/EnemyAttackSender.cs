using UnityEngine;

public class EnemyAttackSender : MonoBehaviour {

    public bool _hitAndDel;

    public float _damage = 1f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("OnTriggerEnter : " + other.transform.name);
        if (this._hitAndDel)
        {
            // Destroy takes effect at the end of the frame, so the damage below is still sent.
            Destroy(this.gameObject);
        }
        // Targets without a Damage receiver are ignored instead of raising an error.
        other.SendMessageUpwards("Damage", this._damage, SendMessageOptions.DontRequireReceiver);
    }
}
