/*
 * On Start, asynchronously loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreloadRoot : MonoBehaviour
{
	public void Start()
	{

        SceneManager.LoadSceneAsync(1);
    }
}
