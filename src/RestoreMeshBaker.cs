using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DigitalOpus.MB.Core;

/// <summary>
/// Bakes the objects of each MB3_MultiMeshBaker under go in slices, one slice per coroutine step,
/// with a loading canvas shown meanwhile.
/// </summary>
public class RestoreMeshBaker : MonoBehaviour {
	public GameObject go;
	MB3_MultiMeshBaker[] mbd;
	[SerializeField]GameObject canvasLoading;
	public int separator;
	public GameObject outres;
	int с;
	List<GameObject> Nextpart = new List<GameObject>();
	private void Awake(){
		canvasLoading.SetActive (true);
		mbd = go.GetComponentsInChildren<MB3_MultiMeshBaker>();
	}
	public void Bake(){
		StartCoroutine (startdir (mbd,0,0));
	}
	IEnumerator startdir(MB3_MultiMeshBaker[] mbd,int numparent,int part){
		// Realtime wait, so the slice pacing ignores Time.timeScale.
		yield return new WaitForSecondsRealtime(0.1f);
		List<GameObject> temp = mbd [numparent].GetComponentInParent<MB3_TextureBaker> ().objsToMesh;
		// separator must be above zero. Example: 25 objects with separator 4 give slices of 6, at
		// 0, 6, 12 and 18, then a final slice holding object 24 alone. Fewer objects than
		// separator give slices of one.
		int col = Mathf.Max(1, temp.Count / separator);
		int razn = temp.Count - (col*separator);
		int lastcount = col + part;
		if (lastcount > temp.Count) {
			// The last slice takes the remainder razn.
			lastcount = part + razn;
		}
		for(int i = part;i < lastcount;i++){
			Nextpart.Add (temp[i]);
		}
		mbd[numparent].AddDeleteGameObjects(Nextpart.ToArray(),null,true);
		mbd[numparent].Apply();
		part = col + part;
		// The list is reused across steps, so it is cleared after each bake.
		Nextpart.Clear();
		if (part < temp.Count) {
			StartCoroutine (startdir (mbd,numparent,part));
		}
		else {
			numparent++;
			part = 0;
			if (numparent < mbd.Length) {
				StartCoroutine (startdir (mbd,numparent,part));
			} else {
				// Hidden only after the last baker finishes.
				canvasLoading.SetActive (false);
				StopAllCoroutines ();
			}
		}
	}
	IEnumerator start(MB3_MultiMeshBaker[] vars,int i){
		yield return new WaitForSeconds(2f);
		mbd[i].AddDeleteGameObjects( mbd[i].GetComponentInParent<MB3_TextureBaker>().objsToMesh.ToArray(), null, true); 
		mbd[i].Apply();
		if (i < mbd.Length) {
			i++;
			StartCoroutine (start (vars, i));
		}
		else {
			StopAllCoroutines ();
		}
	}
	void Update () {
		
	}
}
