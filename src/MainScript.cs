/*
 * Runs a higher-or-lower bonus round on three digit objects laid out left to right, where the
 * middle one is the current number. OnEnable resets state, and half a second later
 * InitializeNumbers builds the three objects and resetObjects gives them distinct digits. OnHigher
 * or OnLower records the guess, and Spin scrolls the row right, recycling any object that passes
 * destroyPosition to the left end with a fresh digit. CheckNumber compares the new middle digit
 * with the old one and lights the next prize step on a correct guess. HideSpinItPanel pays out the
 * prize reached and deactivates the panel, which makes OnDisable destroy the digits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tk2dRuntime.TileMap;
public class MainScript : MonoBehaviour {

    public GameObject numberPrefeb;
    public Transform initPosition;
    public Transform destroyPosition;
    public tk2dTextMesh bonusText;
    public tk2dTextMesh[] displayMoneyText;

    private int targetNumber;
    private int newTargetNumber;
    private int clickedButton;// higher==0,lower==1
    private bool isSpin;
    private int bonusMoney;
    private int counter;
    private float timeCounter;
    /// <summary>
    /// Horizontal spacing between neighbouring digits; it is also the offset that places a recycled
    /// digit to the left of initPosition.
    /// </summary>
    private float objjPosDiff;

    private List<GameObject> allObjects = new List<GameObject>();
    /// <summary>
    /// Prize ladder indexed by counter: the first correct guess pays 1000, the third 3000 and the
    /// twelfth 50000. Each step replaces bonusMoney rather than adding to it.
    /// </summary>
    private int[] bonusMoneyArr = new int[12] { 1000, 2000, 3000, 5000, 7500, 10000, 15000, 20000, 25000, 30000, 40000, 50000 };

    void OnEnable()
    {
        isSpin = false;        
        bonusMoney = 0;
        counter = 0;
        objjPosDiff = 1.6f;
        // The digit objects are created only half a second later, so until then allObjects holds
        // whatever OnDisable left, which is an empty list.
        Invoke("InitializeNumbers",0.5f);
        bonusText.text = "" + bonusMoney;

        // Dims every prize label and its background sprite to 30% alpha, so that only the steps
        // reached in this round later show at full alpha.
        for (int i = 0; i < displayMoneyText.Length; i++)
        {
            displayMoneyText[i].transform.parent.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.3f);
            displayMoneyText[i].transform.GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1, 0.3f);
        }
    }

    void OnDisable()
    {
        foreach (GameObject obj in allObjects)
        {
            Destroy(obj);
        }
        allObjects.RemoveRange(0, allObjects.Count);
    }

    void InitializeNumbers()
    {
        allObjects = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject tmpobj = (GameObject)Instantiate(numberPrefeb);
            tmpobj.name = "" + i;
            tmpobj.transform.parent = transform;
            allObjects.Add(tmpobj);
        }
        resetObjects();
    }
    // Use this for initialization
    void Start()
    {
        // Loops over the 12 prize values, so displayMoneyText needs at least 12 entries; label i
        // shows bonusMoneyArr[i].
        for (int i = 0; i < bonusMoneyArr.Length; i++)
        {
            displayMoneyText[i].text = bonusMoneyArr[i].ToString();            
            displayMoneyText[i].transform.parent.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.3f);
            displayMoneyText[i].transform.GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1, 0.3f);
        }
    }

    void resetObjects()
    {
        Vector3 objPos = initPosition.position;
        List<int> num = new List<int>();
        // Draws a digit from 0 to 8 (the integer Random.Range excludes its upper bound) for each
        // object, and i-- retries the same slot on a repeat. Objects are placed 1.6 apart going
        // right from initPosition, so allObjects[1] is the middle one.
        for (int i = 0; i < allObjects.Count; i++)
        {
            int no = Random.Range(0, 9);
            if (num.Contains(no))
            {
                i--;
                continue;
            }
            allObjects[i].GetComponent<tk2dTextMesh>().text = "" + no;
            allObjects[i].transform.position = objPos;
            num.Add(no);
            objPos.x += objjPosDiff;
        }
    }



    // Update is called once per frame
    void Update()
    {
        // Escape closes the panel and pays out whatever prize has been reached so far.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (this.gameObject.activeSelf)
                HideSpinItPanel();
        }
    }

    public void OnHigher()
    {
        clickedButton = 0;
        OnButtonClicked(0);
    }

    public void OnLower()
    {
        clickedButton = 1;
        OnButtonClicked(1);
    }

    void OnButtonClicked(int buttonId)
    {
        SoundManager.instance.PlayButtonClickSound();
        // The click sound plays even during a spin, but the guess is ignored until CheckNumber
        // clears isSpin after a win.
        if (isSpin) return;        
        timeCounter = 0;
        // The middle digit before the spin is the reference that the next middle digit is compared
        // against.
        targetNumber = int.Parse(allObjects[1].transform.GetComponent<tk2dTextMesh>().text);
        isSpin = true;
        StartCoroutine(Spin());
    }

    IEnumerator Spin()
    {
        // Changes go to a copy because allObjects is being enumerated. Moving a recycled object to
        // index 0 keeps the list ordered from left to right.
        List<GameObject> tempAllObjects = new List<GameObject>(allObjects);
        foreach (GameObject numObj in allObjects)
        {
            numObj.transform.position = new Vector3(numObj.transform.position.x + (0.1f), numObj.transform.position.y, numObj.transform.position.z);
            if (numObj.transform.position.x >= destroyPosition.position.x)
            {
                Vector3 pos = initPosition.position;
                pos.x -= objjPosDiff;
                int no;
                do
                {
                    // The replacement digit is drawn again until it differs from targetNumber.
                    no = Random.Range(0, 9);
                } while (no == targetNumber);

                numObj.GetComponent<tk2dTextMesh>().text = "" + no;
                numObj.transform.position = pos;               
                tempAllObjects.Remove(numObj);
                tempAllObjects.Insert(0, numObj);
            }
        }
        allObjects = tempAllObjects;
        // Each pass adds 0.01, so the scroll lasts about 200 passes, and each pass shifts the
        // digits 0.1 units to the right.
        timeCounter += 0.01f;
        if (timeCounter < 2)
        {
            // Yields for about a frame, then continues the scroll in a new Spin coroutine.
            yield return new WaitForSeconds(0.0f);
            StartCoroutine(Spin());
        }
        else
        {
            // Snaps the digits back onto the 1.6-spaced grid in list order, so the middle slot
            // holds exactly allObjects[1].
            Vector3 objPos = initPosition.position;
            for (int i = 0; i < allObjects.Count; i++)
            {
                allObjects[i].transform.position = objPos;
                objPos.x += objjPosDiff;
            }
            StartCoroutine( CheckNumber());
        }
    }

    IEnumerator CheckNumber()
    {
        newTargetNumber = int.Parse(allObjects[1].transform.GetComponent<tk2dTextMesh>().text);
        // Higher wins only on a strictly larger digit and lower only on a strictly smaller one; an
        // equal digit takes the losing branch. Example: with target 4, a higher guess and a new
        // digit of 7, step counter is lit, bonusMoney becomes bonusMoneyArr[counter], and then
        // counter advances.
        if ((newTargetNumber > targetNumber && clickedButton == 0) || (newTargetNumber < targetNumber && clickedButton == 1))
        {
            isSpin = false;
            displayMoneyText[counter].transform.parent.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            displayMoneyText[counter].transform.GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1, 1);
            bonusMoney = bonusMoneyArr[counter++];
            bonusText.text = "" + bonusMoney;
            // After the twelfth correct guess no steps are left, so the round ends with the 50000
            // prize.
            if(counter>=12)
            {
            	HideSpinItPanel();
            }
        }else
        {
        // On a wrong guess the result stays visible for two seconds before the panel closes.
        // isSpin stays true, so no new guess is accepted during that wait.
        yield return new WaitForSeconds(2.0f);
        HideSpinItPanel();
        }
    }

    public void HideSpinItPanel()
    {
    	// Stops a running spin or the delayed close in CheckNumber, so neither reaches this payout
    	// again.
    	StopAllCoroutines();
        GLOBAL.totalCredit += bonusMoney; 
        SlotMachine.instance.txttotalCredits.text=""+GLOBAL.totalCredit;
        GuiManager.instance.StoreGameMoney();
        // Deactivating triggers OnDisable, which destroys the digit objects. bonusMoney is still
        // read afterwards for the popup, and it is reset only on the next OnEnable.
        gameObject.SetActive(false);
        GuiManager.instance.DisplayTotalWinPopup(bonusMoney);
    }
}
