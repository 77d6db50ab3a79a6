/*
 * Runs a cooldown-gated ad flow that grants keys. Update counts AdTimer down each frame and keeps
 * ADButton disabled until the timer reaches zero. ConfirmAdPanel, No and OkFail switch the three
 * canvases. WatchAd restarts the cooldown and adds keys to the TestSave on SceneManager only when
 * an interstitial is ready.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AdForKeys : MonoBehaviour
{
    
    
    public GameObject SceneManager;
    public float AdTimer = 30f;
    public bool StartCycle;
    public bool CanWatch;
    public GameObject ADCanvas;
    public GameObject FailCanvas;
    public GameObject QuestionCanvas;
    public Button ADButton;
    
    void Update(){
        AdTimer -= Time.deltaTime;
        // CanWatch starts false, so the button is disabled from the first frame until the first
        // countdown ends, even though Start enabled it.
        if (CanWatch == false && AdTimer <  30f){
            ADButton.interactable = false;
        }
        // Snapping to exactly zero lets the equality check below succeed. After that, each frame
        // subtracts and snaps back, so the timer rests at zero.
        if (AdTimer < 0.5f){
            AdTimer = 0;
        }
        if (AdTimer == 0){
            ADButton.interactable = true;
            CanWatch = true;
        }
    }
        
 
    void Start(){
        ADCanvas.SetActive(false);
        FailCanvas.SetActive(false);
        QuestionCanvas.SetActive(false);
        ADButton.interactable = true;
    }

    public void ConfirmAdPanel(){
        ADCanvas.SetActive(true);
        QuestionCanvas.SetActive(true);
    }
    public void WatchAd(){
        CanWatch = false;
        // Setting 29 rather than 30 puts the timer under 30, so Update disables the button on the
        // next frame.
        AdTimer = 29f;
        admob.Admob.Instance().loadInterstitial();
        TestSave save = SceneManager.GetComponent<TestSave>();
        if (admob.Admob.Instance().isInterstitialReady()){
            AdManager.Instance.ShowVideo();
            save.keys += 6;
            ADCanvas.SetActive(false);
            QuestionCanvas.SetActive(false);
        }
        else if (!admob.Admob.Instance().isInterstitialReady()){
            FailCanvas.SetActive(true);
        }
        
    }
    public void No(){
        ADCanvas.SetActive(false);
    }
    public void OkFail(){
        FailCanvas.SetActive(false);
        QuestionCanvas.SetActive(false);
        ADCanvas.SetActive(false);
    }
}
