/*
 * Switches every descendant of this object on during Awake, then returns each one to its own saved
 * active state.
 */
using System.Collections.Generic;
using UnityEngine;

public class AutoLoadChildNode : MonoBehaviour {

	public AutoLoadChildNode()
	{

	}
	void Awake()
	{
		Dictionary<GameObject,bool> dic = new Dictionary<GameObject, bool>();

		DoActive(this.transform,dic,true);
		// The restoring pass runs only after the whole tree is active, using the states saved by
		// the first pass.
		DoActive(this.transform,dic,false);
	}

	void DoActive(Transform t,Dictionary<GameObject,bool> dic,bool activate)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			var child = t.GetChild(i).gameObject;
			
			if(activate)dic.Add(child,child.activeSelf);
				
			if(activate)child.SetActive(true);
			else child.SetActive(dic[child]);

			DoActive(child.transform,dic,activate);

		}
	}

}
