/*
 * Opens an inspect window that shows the same sprite as the Image on this button's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonScript : MonoBehaviour
{
    
    public GameObject InspectWindow;
    public GameObject InspectImage;
    public GameObject ButtonSkin;

    void Start(){
        InspectWindow.SetActive(false);
    }
    void Update(){ 
    
    }
    public void Inspect (){
        InspectWindow.SetActive(true);
        // Requires an Image component on both this object and InspectImage.
        InspectImage.GetComponent<Image>().sprite = gameObject.GetComponent<Image>().sprite;
    }
}
