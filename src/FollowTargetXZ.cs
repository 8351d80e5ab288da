/*
 * Keeps this object over the target in X and Z, plus the offset, while keeping its own height.
 */
using UnityEngine;

public class FollowTargetXZ : MonoBehaviour {
	
	public Transform	_target;
	public Vector3      _offset = new Vector3(0,0,0);

	void LateUpdate () 
	{
		if(_target == null)return;
		transform.position = new Vector3(_target.position.x + _offset.x,transform.position.y,_target.position.z+ _offset.z);
	}
}
