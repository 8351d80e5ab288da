/*
 * Touching toggles the level-up panel. When that panel closes with a true result, this object is
 * destroyed and its death prefab is spawned in its place.
 */
using UnityEngine;
using DG.Tweening;

public class Kamidana : MonoBehaviour, ICraftObject {

	public GameObject _prefabDie;

	// Use this for initialization
	void Start () {
		uiPanelLevelup.Ins._event_OnClose += _uiPanelLevelup;		
	}

	private void _uiPanelLevelup( bool result )
	{
		// A false result leaves the handler subscribed, so later closes are still heard.
		if(result)
		{
			Destroy(gameObject);
		    MyUtil.Spawn(_prefabDie, this.transform);
			uiPanelLevelup.Ins._event_OnClose -= _uiPanelLevelup;		
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void OnTouch()
	{
	uiPanelLevelup.Ins.gameObject.SetActive(! uiPanelLevelup.Ins.gameObject.activeSelf);
	}
}
