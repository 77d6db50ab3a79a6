/*
 * Opens and closes the upgrades window, keeping its Animator enabled only while the window is
 * shown.
 */
using UnityEngine;

public class Animations : MonoBehaviour
{
    public GameObject upgradesWindow;
    public GameObject UpgradesCanvas;

    public Animator upgrades;

    void Start(){
        UpgradesCanvas.SetActive(false);
        upgradesWindow.SetActive(false);
        upgrades.enabled = false;
    }
    void Update(){ 
    }
    public void openUpgrades(){
        UpgradesCanvas.SetActive(true);
        upgrades.enabled = true;
        upgradesWindow.SetActive(true);
    }
    public void closeUpgrades(){
        UpgradesCanvas.SetActive(false);
        upgradesWindow.SetActive(false);
        upgrades.enabled = false;
        // Requests the upgrades state on layer 0 while the Animator is disabled, before the next
        // openUpgrades.
        upgrades.Play ("upgrades", 0, -1);
    }

}
