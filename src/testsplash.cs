using UnityEngine;

public class testsplash : MonoBehaviour {

	// Use this for initialization
	void Start () {
        AdsManager.Instance.HideBanner();
        // Load is called by its name after five seconds.
        Invoke("load", 5f);
	}

	public void load()
    {
        Application.LoadLevel(1);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
