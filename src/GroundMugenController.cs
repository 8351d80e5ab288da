/*
 * Each frame this keeps four ground tiles around the player so the ground appears endless. Tile 0
 * snaps to the player's grid cell, tiles 1 and 2 sit next to it on x and z toward the player, and
 * tile 3 fills the diagonal. The list must hold at least four tiles.
 */
using System.Collections.Generic;
using UnityEngine;

public class GroundMugenController : MonoBehaviour {

	public List<Transform> _ref4Ground;
	public Transform _refPlayer;
	public float _sizeWH = 100f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (_refPlayer == null) {
			return;
		}

		// The cell size follows this object's x scale, so a scale of 2 with the default 100 gives
		// cells of 200.
		float sizeWH = _sizeWH * this.transform.localScale.x;
		Vector3 pPos = _refPlayer.position;

		// C# % keeps the sign of x, so this rounds toward zero: with size 100, x=250 gives 200 and
		// x=-250 gives -200.
		_ref4Ground [0].position = new Vector3 (pPos.x - pPos.x % sizeWH, _ref4Ground[0].position.y, pPos.z - pPos.z % sizeWH);

		// Because of that rounding, at x=-250 tile 0 lands at -200, to the player's right, so tile
		// 1 goes to -300.
		if (_ref4Ground [0].position.x < pPos.x) {
			_ref4Ground [1].position = _ref4Ground [0].position + Vector3.right * sizeWH;
		} else {
			_ref4Ground [1].position = _ref4Ground [0].position - Vector3.right * sizeWH;
		}

		if (_ref4Ground [0].position.z < pPos.z) {
			_ref4Ground [2].position = _ref4Ground [0].position + Vector3.forward * sizeWH;
		} else {
			_ref4Ground [2].position = _ref4Ground [0].position - Vector3.forward * sizeWH;
		}

		_ref4Ground [3].position = new Vector3 (_ref4Ground [1].position.x, _ref4Ground [0].position.y, _ref4Ground [2].position.z);
	}
}
