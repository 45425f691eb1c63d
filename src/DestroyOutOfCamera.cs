using UnityEngine;


/// <summary>
/// Removes each stone once it leaves every camera's view, so dropped stones that miss the collector
/// do not pile up.
/// </summary>
public class DestroyOutOfCamera : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
