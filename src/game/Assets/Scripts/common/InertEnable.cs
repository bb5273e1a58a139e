/*
 * Counts enables across all instances in the static intime and requests an insert ad once the
 * count exceeds ADManager's startAdtime, either immediately or 0.01 s later.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class InertEnable : MonoBehaviour {
	public bool isdelay;
	static int intime;
	private void OnEnable()
	{
		intime++;
		if (isdelay)
		{
			Invoke("iv",0.01f);
		}
		else
		{
			iv();
		}
		
		
	}
	void iv()
	{
		print(this.gameObject.name + "==onenable"+intime);
		if (intime > ADManager._instance.startAdtime)
			 ADManager._instance.showInsert();
	}
}
