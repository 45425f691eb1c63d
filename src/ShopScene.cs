/*
 * Loads the scene at build index 1 or 2 when a button calls it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShopScene : MonoBehaviour
{
    public void ShopSceneLoad()
    {
        SceneManager.LoadScene(1); 
    }
    public void WardRobeSceneLoad()
    {
        SceneManager.LoadScene(2); 
    }
}
