/*
 * Moves one reel symbol down by objectSpeed world units each frame while isSpin is set. Once it
 * falls below objDestroyPosition.y, it asks its parent Reel for a replacement at the top and then
 * destroys itself.
 */
using UnityEngine;

public class ReelObject : MonoBehaviour {
    public int         objectType;
    public bool        isSpin;
    public float       objectSpeed;
    public Vector3     objDestroyPosition;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        if (isSpin) {
            MoveObject();
        }
    }

    void MoveObject() {
        Vector3 objPosition  = this.transform.position;
        objPosition.y       -= objectSpeed;
        this.transform.position = objPosition;

        if (this.transform.position.y < objDestroyPosition.y) {
            this.transform.parent.GetComponent<Reel>().GenerateObjectWhenDestroyObject(this.gameObject);
            Destroy(this.transform.gameObject);
        }
    }
}
