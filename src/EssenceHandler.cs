/*
 * Component whose Start and Update methods are empty, so it has no behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EssenceHandler : MonoBehaviour {
   
	
	void Start () {
	
	}


	void Update () {
	
	}

}
