using UnityEngine;

public class Init : MonoBehaviour {
    void Awake() {
#if UNITY_STANDALONE_WIN
		Debug.LogWarning("platform: UNITY_STANDALONE_WIN");
#else
		Debug.LogWarning("platform: others");
#endif
        Globals.Init();
    }

    void Start() {
        Application.LoadLevel("LogoScene");
    }
}
