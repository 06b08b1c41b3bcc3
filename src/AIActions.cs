/*
 * Pauses an AI's forward motion after an attack. The coroutine zeroes the RAIN working-memory
 * value "zSpeed", waits waitAfterAttack seconds, then puts back the saved value.
 */
using UnityEngine;
using System.Collections;
using RAIN.BehaviorTrees;

public class AIActions : MonoBehaviour 
{
	
	public float waitAfterAttack = 1;
	/// <summary>
	/// Stops pauses from overlapping: while it is false, further WaitAfterAttack calls are ignored.
	/// </summary>
	bool startWaitAfterAttack = true;
	
	public void WaitAfterAttack()
	{
		if (startWaitAfterAttack)
		{
			StartCoroutine("StartWaitAfterAttack");
		}	
	}
	
	IEnumerator StartWaitAfterAttack()
	{
		startWaitAfterAttack = false;
		float zSpeed = gameObject.GetComponentInChildren<RAIN.Core.AIRig>().AI.WorkingMemory.GetItem<float>("zSpeed");
		gameObject.GetComponentInChildren<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<float>("zSpeed", 0);
		yield return new WaitForSeconds(waitAfterAttack);
		gameObject.GetComponentInChildren<RAIN.Core.AIRig>().AI.WorkingMemory.SetItem<float>("zSpeed", zSpeed);
		startWaitAfterAttack = true;
	}
	



}
