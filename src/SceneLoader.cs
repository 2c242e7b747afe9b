using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Splash shows for 3 s, then scene index 1 in the build settings loads.
        Invoke("LoadGameScene", 3.0f);
    }

    private void LoadGameScene()
    {
        SceneManager.LoadScene(1);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
