/*
 * Fades a UIPanel's alpha toward a target every frame: transparent on the game screen and opaque
 * on any other screen.
 */
using UnityEngine;

public class PanelAnimations : MonoBehaviour {

    /// <summary>
    /// The target alpha starts at the panel's current alpha, so nothing changes until a screen
    /// message arrives.
    /// </summary>
    private float newAplha;
    public float smooth = 1.0f;        
    private UIPanel mUIPanel;

    void Awake() {
        mUIPanel = GetComponent<UIPanel>();
        newAplha = mUIPanel.alpha;
    }
	// Use this for initialization
	void Start () {
        Messenger.AddListener<GUI_SCREENS>(MESSAGES.GUI_CHANGED, OnGUIChanged);
	}

    void OnGUIChanged(GUI_SCREENS newScreen) {
        if (newScreen == GUI_SCREENS.GAME) {
            PlayFadeOut();
        } else {
            PlayFadeIn();
        }
    }
	

	// Update is called once per frame
	void Update () {
        UpdateAplha();        
	}

    void UpdateAplha() {        
        // Each frame the lerp moves the alpha by a fraction of the remaining gap,
        // smooth*deltaTime, so the fade eases out; with smooth 1 at 60 fps, about 1/60 of the gap
        // closes per frame.
        mUIPanel.alpha = Mathf.Lerp(mUIPanel.alpha, newAplha, smooth * Time.deltaTime);
    }

    public void PlayFadeIn() {
        newAplha = 1f;        
    }
    
    public void PlayFadeOut() {        
        newAplha = 0f;
    }
	
}
