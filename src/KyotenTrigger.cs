using UnityEngine;

public class KyotenTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other)
	{
		// Reads the ninth character of the parent's name as a digit; '3' minus '0' gives 3.
		int no = transform.parent.gameObject.name[8] - '0';

		app.Ins.OnKyoten(no,other.transform,transform);
	}
	
}
