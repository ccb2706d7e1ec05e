using UnityEngine;

public class ClickRotatingIcon : MonoBehaviour
{


    public GameObject rotatingIconsController;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unity calls this only when the object has a collider.
    /// </summary>
    void OnMouseDown()
    {
        rotatingIconsController.GetComponent<RotatingIconScript>().randomIconPress();
    }
}
