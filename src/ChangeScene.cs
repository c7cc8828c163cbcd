/*
 * Exposes a public method that loads a scene by its build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    public void SwitchScene(int nextScene){
        SceneManager.LoadScene(nextScene);
    }
    
}
