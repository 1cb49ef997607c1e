/*
 * A UI click handler that loads the scene at build index 0.
 */
using UnityEngine;

public class InfoPageButton : MonoBehaviour {

	public void OnClickBack(){
		Application.LoadLevel(0);
	}
}
