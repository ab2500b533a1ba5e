using UnityEngine;

public class PlayButton : MonoBehaviour {

    public GameObject mPanelMenu1;
    public GameObject mPanelMenu2;
	// Use this for initialization
	void Start () {
	
	}
    
    // Update is called once per frame
	void Update () {
	
	}
    
    /// <summary>
    /// Slides the two menu panels. ActiveScreen is not changed here.
    /// </summary>
    void OnClick() {
        mPanelMenu1.animation.Play("Anim to Left");
        mPanelMenu2.animation.Play("Anim to Right");
    }
}
