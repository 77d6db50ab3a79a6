/*
 * Shows the disclaimer window until the player accepts it, and remembers acceptance in PlayerPrefs
 * under Understand.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Disclaimer : MonoBehaviour
{
    public GameObject DisclaimerWindow;
    public int Understand;
    
    void Start(){
        Understand = PlayerPrefs.GetInt("Understand", 0);
        // Any stored value other than 0 or 1 leaves the window in its scene default state.
        if (Understand == 1){
            DisclaimerWindow.SetActive(false);
        }
        else if (Understand == 0){
            DisclaimerWindow.SetActive(true);
        }
        
    }
    void Update(){
        
    }

    public void Understood(){
        Understand = 1; 
        PlayerPrefs.SetInt("Understand", Understand);
        DisclaimerWindow.SetActive(false);
        Destroy(DisclaimerWindow);
    }
}
