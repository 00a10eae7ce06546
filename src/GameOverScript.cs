using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// Sets all the objects with the tags set in the inspector inactive, then returns to the menu

public class GameOverScript : MonoBehaviour
{
    [SerializeField] private string[] tags;

    // Start is called before the first frame update
    void Start()
    {
        // Tags are applied in inspector order; an unknown tag makes FindGameObjectsWithTag throw,
        // and already inactive objects are not found.
        foreach (string i in tags)
        {
            GameObject[] go = GameObject.FindGameObjectsWithTag(i);
            foreach (GameObject gam in go)
            {
                gam.SetActive(false);
            }
        }
        StartCoroutine(Menu());
    }

    public void LoadMenu()
    {
        // Scene index 0 in the build settings must be the menu.
        SceneManager.LoadScene(0);
    }

    

    IEnumerator Menu()
    {
        // Waits three seconds of scaled time, so a zero timeScale delays the return indefinitely.
        yield return new WaitForSeconds(3f);
        LoadMenu();
    }
}
