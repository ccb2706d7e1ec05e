/*
 * Runs one column of a slot reel. It spawns four symbol objects as its children. Whenever a symbol
 * falls off the bottom, it spawns a replacement at the top so the column stays full. It slows to a
 * stop by lowering reelSpeed each frame while isStop is set. InitializeObjects must run before
 * spinning, because it sets the spawn and removal positions and the theme sprite path; SpinReel
 * then starts the symbols moving.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Reel : MonoBehaviour {
    private Vector3 destroyPosition;
    private Vector3    initPosition;

    public  Transform[] reelObjects;
    public  float       reelSpeed;
    public  int         currentReelNumber;
    private float       objectSpace;
    /// <summary>
    /// Used both as the amount reelSpeed drops each frame while braking and as the speed at which
    /// the reel counts as stopped.
    /// </summary>
    private float       stopSpeed;
    private int         objectNo;
    private string        imgPath;
    public List<GameObject> objectList = new List<GameObject>();
    public  bool        isStop = false;

    private List<int> reelObjectIndexList;

    void Awake() {
        objectSpace = 2.7f;
        stopSpeed   = 0.25f;
        createList();
    }

    void createList() {
        if (reelObjectIndexList == null) {
            reelObjectIndexList = new List<int>();
        }
        reelObjectIndexList.Clear();

        for (int i = 0; i < reelObjects.Length; i++) {
            reelObjectIndexList.Add(i);
        }

        for (int i = 0; i < reelObjects.Length - 3; i++) {
            reelObjectIndexList.Add(i);
            reelObjectIndexList.Add(i);
        }
    }

    void InitVariables() {
        // With objectSpace 2.7 and the reel at y = 0, symbols spawn at y = 2.7 and are removed
        // once they fall below y = -8.1.
        initPosition    = this.transform.position;
        initPosition.y += objectSpace;
        initPosition.z  = this.transform.position.z;

        destroyPosition     = this.transform.position;
        destroyPosition.y  -= objectSpace * 3;
    }

    void Update() {
        // Braking lowers reelSpeed by 0.25 each frame and passes it to the children. From 1.0 it
        // goes 0.75, 0.5, 0.25, and on that third frame the check below snaps the symbols into
        // place and ends the stop.
        if (isStop && reelSpeed >= stopSpeed) {
            if (reelSpeed >= stopSpeed) {
                reelSpeed -= stopSpeed;
            }
            StopReel();
        }

        if (reelSpeed <= stopSpeed && isStop) {
            AdjustReelObjectPosition();
            SoundManager.instance.PlayStopReelSound();
            isStop = false;
        }
    }
    public void InitializeObjects() {
        InitVariables();

        imgPath = "Theme" + GLOBAL.selectedTheme + "/ReelObjects/";

        Vector3 initPos = initPosition;

        // Lays out the starting column at y offsets 2.7, 0, -2.7 and -5.4 from the reel, none of
        // them moving yet.
        for (int i = 0; i < 4; i++) {
            CreateObject(initPos, false);
            initPos.y -= objectSpace;
        }
    }
    public void GenerateObjectWhenDestroyObject(GameObject obj) {
        objectList.Remove(obj);
        // The replacement starts moving at once at the current reelSpeed.
        CreateObject(initPosition, true);
    }
    void CreateObject(Vector3 objPosition, bool isMoving) {
        objectNo = getObjectNumberForReel();
        GameObject reelObject = (GameObject)Instantiate(reelObjects[objectNo].gameObject, objPosition, Quaternion.identity);
        reelObject.transform.parent             = this.transform;
        // Swaps the prefab's sprite for the sprite of the same name under the selected theme's
        // ReelObjects folder in Resources.
        Sprite loadedSprite = Resources.Load(imgPath + reelObject.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite;
        reelObject.GetComponent<SpriteRenderer>().sprite = loadedSprite;
        reelObject.transform.GetComponent<ReelObject>().isSpin              = isMoving;
        reelObject.transform.GetComponent<ReelObject>().objectSpeed         = reelSpeed;
        reelObject.transform.GetComponent<ReelObject>().objectType          = objectNo;
        reelObject.transform.GetComponent<ReelObject>().objDestroyPosition  = destroyPosition;
        objectList.Add(reelObject);
    }
    private int getObjectNumberForReel() {
        int returnIndex      = 0;
        // Range(0, 5) yields 0 to 4, so a 3 or 4 (two chances in five) draws from every prefab;
        // otherwise the last three prefabs are left out of the draw.
        if (Random.Range(0, 5) > 2) {
            returnIndex = Random.Range(0, reelObjects.Length);
        } else {
            returnIndex = Random.Range(0, reelObjects.Length - 3);
        }

        // Index 9 is never placed on reels 1 and 5, and any index from 9 up appears at most once
        // among this reel's symbols. A rejected draw is redrawn.
        if (returnIndex == 9 && (currentReelNumber == 1 || currentReelNumber == 5)) {
            return getObjectNumberForReel();
        }

        if (returnIndex >= 9 && IsReelContainsPower(returnIndex)) {
            return getObjectNumberForReel();
        }

        return returnIndex;
    }

    bool IsReelContainsPower(int objectNo) {
        foreach (GameObject reelObject in objectList) {
            if (reelObject.GetComponent<ReelObject>().objectType == objectNo) {
                return true;
            }
        }
        return false;
    }

    public void SpinReel() {
        for (int i = 0; i < this.transform.childCount; i++) {
            this.transform.GetChild(i).transform.GetComponent<ReelObject>().objectSpeed = reelSpeed;
            this.transform.GetChild(i).transform.GetComponent<ReelObject>().isSpin      = true;
        }
    }
    public void StopReel() {
        for (int i = 0; i < this.transform.childCount; i++) {
            this.transform.GetChild(i).transform.GetComponent<ReelObject>().objectSpeed = reelSpeed;
        }
    }
    private void AdjustReelObjectPosition() {
        // Moves the listed symbols onto four slots, starting three spaces below initPosition and
        // rising one space each: y = -5.4, -2.7, 0 and 2.7 for a reel at 0. Symbols spawned later
        // are appended to the list, so they take the higher slots.
        Vector3 nextObjectPosition = initPosition;
        nextObjectPosition.z = this.transform.position.z;
        nextObjectPosition.y -= objectSpace * 3;
        foreach (GameObject reelObject in objectList) {
            reelObject.transform.position = nextObjectPosition;
            reelObject.transform.GetComponent<ReelObject>().isSpin = false;
            nextObjectPosition.y += objectSpace;
        }
    }
}
