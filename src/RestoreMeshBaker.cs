/*
 * Feeds objects into mesh bakers one slice at a time behind a loading canvas. Awake shows the
 * canvas and gathers every MB3_MultiMeshBaker under go. Bake starts a chain of BakeSlice
 * coroutines; each one adds the next slice of its parent MB3_TextureBaker's objsToMesh, applies
 * it, then starts the next slice or the next baker. The canvas is hidden after the last baker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DigitalOpus.MB.Core;

public class RestoreMeshBaker : MonoBehaviour {
	public GameObject go;
	MB3_MultiMeshBaker[] bakers;
	[SerializeField]GameObject canvasLoading;
	public int separator;
	public GameObject outres;
	int с;
	List<GameObject> Nextpart = new List<GameObject>();
	private void Awake(){
		canvasLoading.SetActive (true);
		bakers = go.GetComponentsInChildren<MB3_MultiMeshBaker>();
	}
	public void Bake(){
		StartCoroutine (BakeSlice (bakers,0,0));
	}
	IEnumerator BakeSlice(MB3_MultiMeshBaker[] bakers,int numparent,int part){
		// The realtime wait spaces the slices apart so each Apply lands on a later frame, and it
		// still elapses when Time.timeScale is zero.
		yield return new WaitForSecondsRealtime(0.1f);
		List<GameObject> objects = bakers [numparent].GetComponentInParent<MB3_TextureBaker> ().objsToMesh;
		// separator must be above zero. Example: 25 objects with separator 4 give slices of 6, at
		// 0, 6, 12 and 18, then a final slice holding object 24 alone. Fewer objects than
		// separator give slices of one.
		int sliceSize = Mathf.Max(1, objects.Count / separator);
		int remainder = objects.Count - (sliceSize*separator);
		int lastcount = sliceSize + part;
		if (lastcount > objects.Count) {
			// The last slice takes the remainder.
			lastcount = part + remainder;
		}
		for(int i = part;i < lastcount;i++){
			Nextpart.Add (objects[i]);
		}
		bakers[numparent].AddDeleteGameObjects(Nextpart.ToArray(),null,true);
		bakers[numparent].Apply();
		part = sliceSize + part;
		// Nextpart is a buffer shared by all slices, so it is cleared before the next slice fills
		// it.
		Nextpart.Clear();
		if (part < objects.Count) {
			StartCoroutine (BakeSlice (bakers,numparent,part));
		}
		else {
			numparent++;
			part = 0;
			if (numparent < bakers.Length) {
				StartCoroutine (BakeSlice (bakers,numparent,part));
			} else {
				canvasLoading.SetActive (false);
				StopAllCoroutines ();
			}
		}
	}
	IEnumerator start(MB3_MultiMeshBaker[] vars,int i){
		yield return new WaitForSeconds(2f);
		bakers[i].AddDeleteGameObjects( bakers[i].GetComponentInParent<MB3_TextureBaker>().objsToMesh.ToArray(), null, true); 
		bakers[i].Apply();
		if (i < bakers.Length) {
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
