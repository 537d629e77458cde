// Stand-in for the iTween plug-in (not iTween): Hash and ValueTo, a value tweened in a straight
// line on the player loop's frames.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Hashtable args;
	private float elapsed;

	public static Hashtable Hash(params object[] keysAndValues)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < keysAndValues.Length; i += 2) hash[keysAndValues[i]] = keysAndValues[i + 1];
		return hash;
	}

	// Sends each value to the target's "onupdate" method, then calls its "oncomplete" method.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float from = (float)args["from"], to = (float)args["to"], time = (float)args["time"];
		float done = elapsed >= time ? 1 : elapsed / time;
		gameObject.SendMessage((string)args["onupdate"], from + (to - from) * done);
		if (done < 1) return;
		if (args.ContainsKey("oncomplete")) gameObject.SendMessage((string)args["oncomplete"]);
		Destroy(this);
	}
}
