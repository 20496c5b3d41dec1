/*
 * Moves edge-anchored transforms outward and stretches full-screen sprites so a layout made for a
 * 4:3 camera of originalCamSize fits the camera's actual extents. Awake runs Fix unless
 * DontFixOnStart is set, and each further call shifts and scales again, compounding the change.
 */
using UnityEngine;

public class AnchorManager : MonoBehaviour {
	
	public bool DontFixOnStart;
	
	public Camera cam;
	
	public Transform[] lefts, rights;
	public float originalCamSize; // CANNOT BE AN ARRAY
	public Transform[] tops,bottoms;
	
	public Transform[] fullScreenSprites;

	void Awake () {
		if(!DontFixOnStart)
			Fix();
	}
	
	public void Fix () {
		float camsize = cam.orthographicSize;
		float width = cam.aspect * camsize;
		// Both are half-widths: an originalCamSize of 5 gives 6.67 here, while a 16:9 camera of
		// size 5 gives 8.89, so lefts and rights each move 2.22 outward.
		float originalCamWidth = (4f/3f)*originalCamSize;
		float moveXBy = width - originalCamWidth;
		for (int i=0; i<lefts.Length; i++) {
			lefts[i].localPosition -= new Vector3 (moveXBy,0,0);
		}
		for (int i=0; i<rights.Length; i++) {
			rights[i].localPosition += new Vector3 (moveXBy,0,0);
		}
		
		float moveYBy = camsize - originalCamSize;
		for (int i=0; i<tops.Length; i++) {
			tops[i].localPosition += new Vector3 (0,moveYBy,0);
		}
		for (int i=0; i<bottoms.Length; i++) {
			bottoms[i].localPosition -= new Vector3 (0,moveYBy,0);
		}
		
		// Reuses the shift variables as scale ratios for the sprites.
		moveXBy = width/originalCamWidth;
		moveYBy = camsize/originalCamSize;
		foreach (Transform fullScreenSprite in fullScreenSprites) {
			fullScreenSprite.localScale = new Vector3(fullScreenSprite.localScale.x*moveXBy,fullScreenSprite.localScale.y*moveYBy,fullScreenSprite.localScale.z);
		}
}
}
