/*
 * Runs a five-reel slot round on Unity. It charges the bet or uses up a free or auto spin, spins
 * each Reel, stops the reels one after another, reads the visible symbols into a grid and scores
 * pay lines against LinePattern. A spin flows SpinSlotMachine → WaitForStopSlot → StopAllReel →
 * CheckingForWin → PrformSpinOverActions → CheckForNextSpin, which either queues another free or
 * auto spin or hands control back to the player. Credits, bet, lines and the free-spin and
 * auto-spin counts live in GLOBAL and are changed in place along that path. Popups, coin particles
 * and the credit count-up run as coroutines, and the isPopupAnimated, isPopupDisplayed and
 * isBonusActive flags decide when the double-up and spin buttons come back.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class SlotMachine : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable, so it points to whichever instance was enabled last; WaitForFreeSpin and
    /// WaitForAutoSpin spin again through it.
    /// </summary>
    public static SlotMachine instance;
    /// <summary>
    /// Visible symbol types indexed [row, reel], four rows by five reels, refreshed by
    /// SetAllCurrentReelObjects once every reel has stopped and read by the pay-line checks.
    /// </summary>
    int[,] slotObjects = new int[4, 5];
    public Transform[] allReel;
    public float reelStopTime;
    public GameObject topCollider;
    public GameObject buttomBG;
    public tk2dTextMesh txtTotalWin;
    public tk2dTextMesh txttotalCredits;
    public tk2dTextMesh txtFreeSpin;
    public tk2dTextMesh txtLevelNumber;
    public bool enter = true;
    public bool timerenter = true;
    public GameObject DoubleUpBtn;
    public GameObject SpinBtn;
    public List<GameObject> GamePlays;
    public GameObject GamePanel;
    public bool IsGameSceneactive;
    public List<SpriteRenderer> MenuSpriteList;
    public GameObject instructionPanel;
    public Transform[] popups;
    public ParticleSystem[] coinParticles;
    public bool isDoubleUpActivated;
    public tk2dTextMesh freeSpinMoneyWon;

    /// <summary>
    /// Base reel speed; reel i spins at speed + 0.05 * i, so with 0.7 the five reels run at 0.70,
    /// 0.75, 0.80, 0.85 and 0.90.
    /// </summary>
    float speed;
    /// <summary>
    /// reelNo is the next reel StopAllReel will stop; currrentObjectId is the symbol a row's pay
    /// lines are matched against; totalMatches counts consecutive matches from the left reel for
    /// the current pattern.
    /// </summary>
    int reelNo, currrentObjectId, totalMatches;
    /// <summary>
    /// Working list shared by the power-symbol scan and the pay-line scan; each user clears it
    /// before filling, and PlayAnimationForSameObject empties it after animating.
    /// </summary>
    List<GameObject> sameObjects;
    string imgPath;
    bool isBonusActive;
    /// <summary>
    /// Seconds used for popup-related delays; set to 3 in OnEnable.
    /// </summary>
    int animationtime;
    /// <summary>
    /// True while PlayPopUpAnimation is showing a popup; spin scheduling lengthens its delays and
    /// holds back the spin button while it is set.
    /// </summary>
    bool isPopupAnimated = false;
    /// <summary>
    /// Reset by DisplayCredit and set by DisplayPopUp, so PlayPopUpAnimation only calls
    /// DisplayPopUp when no win-size popup has been shown since the last credit update.
    /// </summary>
    bool isPopupDisplayed = false;
    /// <summary>
    /// Running value shown in txtTotalWin while IncreaseCredit counts up to GLOBAL.CurrentWin.
    /// </summary>
    float scoreToDisplay = 0;

    string[] eventNames =
    {
        "0 - 99,999",
        "1,00,000 - 9,99,999",
        "10,00,000 - 99,99,999",
        "1,00,00,000 - 9,99,99,999",
        "10,00,00,000 - 49,99,99,999",
        "50,00,00,000 - More"
    };

    /// <summary>
    /// Runs each time the object is enabled: it registers the instance, rebuilds the reels, applies
    /// the theme's sprites and resets the popup and bonus flags.
    /// </summary>
    void OnEnable()
    {
        instance = this;
        Application.targetFrameRate = 60;
        InitVariables();
        topCollider.SetActive(false);
        ChangeTransformAccordingToTheme();
        displayLevelNumber();
        DisplayCredit();
        IsGameSceneactive = true;
        isBonusActive = false;
        isPopupAnimated = false;
        isPopupDisplayed = false;
        isDoubleUpActivated = false;
        animationtime = 3;
    }

    /// <summary>
    /// Maps GLOBAL.totalCredit to a bracket from 1 to 5 by its bounds, e.g. 250,000 gives 2 and
    /// 12,000,000 gives 4; a credit of 500,000,000 or more, or below zero, matches no bracket and
    /// returns 0.
    /// </summary>
    private int calculateGoogleAnalyticsEvent()
    {

        int i = 0;
        if (GLOBAL.totalCredit >= 0 && GLOBAL.totalCredit < 100000)
        {
            i = 1;
        }
        else if (GLOBAL.totalCredit >= 100000 && GLOBAL.totalCredit < 1000000)
        {
            i = 2;
        }
        else if (GLOBAL.totalCredit >= 1000000 && GLOBAL.totalCredit < 10000000)
        {
            i = 3;
        }
        else if (GLOBAL.totalCredit >= 10000000 && GLOBAL.totalCredit < 100000000)
        {
            i = 4;
        }
        else if (GLOBAL.totalCredit >= 100000000 && GLOBAL.totalCredit < 500000000)
        {
            i = 5;
        }
        return i;
    }

    void OnDisable()
    {
        IsGameSceneactive = false;
    }

    void Start()
    {

    }

    /// <summary>
    /// Accumulated in Update; intervalOn flips once after 180 seconds and timerOn once after 300,
    /// with enter and timerenter making each fire a single time.
    /// </summary>
    public float interval;
    public bool intervalOn = false;
    public float timer;
    public bool timerOn = false;

    void Update()
    {
        interval += Time.deltaTime;
        if ((interval > 180) && enter == true)
        {
            intervalOn = true;
            enter = false;
        }

        timer += Time.deltaTime;
        if ((timer > 300) && timerenter == true)
        {
            timerOn = true;
            Debug.Log("intervalOn  " + timerOn);
            timerenter = false;
        }

        // Escape reaches GuiManager.OnBack only while IsGameSceneactive is true; spinning, the
        // bonus game, the in-app panel and the instruction panel all clear it, so Escape is
        // ignored there.
        if (Input.GetKeyDown(KeyCode.Escape) && IsGameSceneactive)
        {
            print("In Slot Update");
            GuiManager.instance.OnBack();
        }
    }

    /// <summary>
    /// Clears the win, allocates sameObjects and gives each reel its 1-based number and staggered
    /// speed; sameObjects is only allocated here, so this must run before any spin.
    /// </summary>
    void InitVariables()
    {
        GLOBAL.CurrentWin = 0;
        sameObjects = new List<GameObject>();
        speed = 0.7f;
        for (int i = 0; i < allReel.Length; i++)
        {
            allReel[i].GetComponent<Reel>().reelSpeed = speed + 0.05f * i;
            allReel[i].GetComponent<Reel>().currentReelNumber = i + 1;
            allReel[i].GetComponent<Reel>().InitializeObjects();
        }
    }

    /// <summary>
    /// Swaps sprites for their themed versions by reloading the same sprite name from Resources
    /// under Theme&lt;n&gt;/, and button sprites from Theme&lt;n&gt;/Buttons/; with theme 2 a
    /// sprite named bg loads Theme2/bg. A name missing there leaves the renderer without a sprite,
    /// since Resources.Load then yields null.
    /// </summary>
    void ChangeTransformAccordingToTheme()
    {
        imgPath = "Theme" + GLOBAL.selectedTheme + "/";
        Sprite newSprite = Resources.Load(imgPath + transform.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite;
        transform.GetComponent<SpriteRenderer>().sprite = newSprite;
        newSprite = Resources.Load(imgPath + buttomBG.GetComponent<SpriteRenderer>().sprite.name, typeof(Sprite)) as Sprite;
        buttomBG.GetComponent<SpriteRenderer>().sprite = newSprite;

        imgPath = "Theme" + GLOBAL.selectedTheme + "/";
        imgPath = imgPath + "Buttons/";
        foreach (var element in MenuSpriteList)
        {
            Sprite newSprite1 = Resources.Load(imgPath + element.sprite.name, typeof(Sprite)) as Sprite;
            element.sprite = newSprite1;
        }
    }

    /// <summary>
    /// Entry point for one spin. The credit check is skipped while free spins run, so they proceed
    /// at any balance; otherwise a short balance cancels auto spin, re-enables input and opens the
    /// in-app panel instead.
    /// </summary>
    public void SpinSlotMachine()
    {
        AdManager.instance.showAdsSpin();
        if (!GLOBAL.isFreeSpinRunning && !isEnoughCredit())
        {
            StopSlotMachine();
            enableSpinBtn();
            print("Not Enough Money");
            displayInappPanel();
            return;
        }
        SoundManager.instance.PlayRollingSound();
        LineManager.instance.DisableAllLines();
        // The progress bar only advances on spins that are not free.
        if (GLOBAL.freeSpin <= 0)
        {
            ProgressBar.instance.WinningProgress();
        }
        // Charges the spin before the reels move; CurrentWin is zeroed inside so DisplayCredit
        // does not add the previous win again.
        CalculateCredit();
        DoubleUpBtn.SetActive(false);
        MenuController.Instance.AutoSpinMenu.SetActive(false);
        disableSpinBtn();
        for (int i = 0; i < allReel.Length; i++)
        {
            // isStop must be false before SpinReel so each reel keeps spinning until StopAllReel
            // sets it again.
            allReel[i].GetComponent<Reel>().isStop = false;
            allReel[i].GetComponent<Reel>().reelSpeed = speed + 0.05f * i;
            allReel[i].GetComponent<Reel>().SpinReel();
        }
        StartCoroutine("WaitForStopSlot");
    }

    /// <summary>
    /// An exact balance passes: with 100 credits, 20 lines and a bet of 5 the result is 0, which is
    /// not below zero.
    /// </summary>
    private bool isEnoughCredit()
    {
        if ((GLOBAL.totalCredit - (GLOBAL.selectedLine * GLOBAL.selectedbet)) < 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Free spins only lower the free-spin count; auto and manual spins deduct lines × bet, e.g. 20
    /// lines at 5 costs 100. Counters are shown before they are decremented, so the label reads 5
    /// on the spin that leaves 4.
    /// </summary>
    void CalculateCredit()
    {
        GLOBAL.CurrentWin = 0;
        if (GLOBAL.freeSpin > 0)
        {
            txtFreeSpin.gameObject.SetActive(true);
            txtFreeSpin.text = "Enjoy " + GLOBAL.freeSpin + " Free spin";
            GLOBAL.freeSpin--;
        }
        else if (GLOBAL.autoSpin > 0)
        {
            txtFreeSpin.gameObject.SetActive(true);
            txtFreeSpin.text = GLOBAL.autoSpin + " Auto Spin";
            GLOBAL.totalCredit -= (GLOBAL.selectedLine * GLOBAL.selectedbet);
            GLOBAL.autoSpin--;
        }
        else
        {
            txtFreeSpin.gameObject.SetActive(false);
            GLOBAL.totalCredit -= (GLOBAL.selectedLine * GLOBAL.selectedbet);
        }
        DisplayCredit();
    }

    /// <summary>
    /// Zeroing autoSpin makes a pending WaitForAutoSpin re-enable the spin button instead of
    /// spinning again.
    /// </summary>
    public void StopSlotMachine()
    {
        MenuController.Instance.StopBtn.SetActive(false);
        GLOBAL.autoSpin = 0;
    }

    /// <summary>
    /// Row i of reel j comes from objectList[i] of that reel, so only the first four objects of
    /// each reel are read.
    /// </summary>
    void SetAllCurrentReelObjects()
    {
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                slotObjects[i, j] = allReel[j].GetComponent<Reel>().objectList[i].GetComponent<ReelObject>().objectType;
            }
        }
    }

    /// <summary>
    /// Three or more type-11 objects anywhere on the reels take the bonus route: popups[1] plays
    /// and the theme's bonus object opens after animationtime seconds, without evaluating pay
    /// lines. Otherwise scoring runs at once.
    /// </summary>
    void CheckingForWin()
    {
        if (GetTotalPowerObjectFromSlot(11) >= 3)
        {
            if (sameObjects.Count >= 3)
            {
                PlayPowerAnimation();
            }
            SoundManager.instance.PlayPopupSound(1);
            StartCoroutine(PlayPopUpAnimation(popups[1]));
            isBonusActive = true;
            Invoke("displayGamePlay", animationtime);
        }
        else
        {
            PrformSpinOverActions();
        }
    }

    /// <summary>
    /// Scores a finished spin. Three or more type-10 objects add five free spins and reset
    /// chipsInFreeSpin. Each of rows 0 to 2 takes its left-reel symbol as the target and checks
    /// every selected pattern starting in that row; three or more matches pay, light that line and
    /// clear isDoubleUpActivated.
    /// </summary>
    public void PrformSpinOverActions()
    {
        SoundManager.instance.PlayGamePlaySound();
        isBonusActive = false;
        if (GetTotalPowerObjectFromSlot(10) >= 3)
        {
            if (sameObjects.Count >= 3)
            {
                PlayPowerAnimation();
            }
            GLOBAL.chipsInFreeSpin = 0;
            GLOBAL.isFreeSpinRunning = true;
            GLOBAL.freeSpin += 5;
            SoundManager.instance.PlayPopupSound(0);
            StartCoroutine(PlayPopUpAnimation(popups[0]));
        }
        for (int line = 0; line < 3; line++)
        {
            currrentObjectId = slotObjects[line, 0];
            sameObjects.RemoveRange(0, sameObjects.Count);
            for (int linePattern = 0; linePattern < GLOBAL.selectedLine; linePattern++)
            {
                totalMatches = 0;
                // Symbols above 9 never start a line, and type 9 can start one but calculateScore
                // pays nothing for it. Patterns not starting in this row leave totalMatches at 0
                // and fall to the else branch.
                if (LinePattern.allLinePattern[linePattern][0] == line && currrentObjectId <= 9)
                {
                    CheckForObjectInPattern(linePattern);
                }
                if (totalMatches >= 3)
                {
                    calculateScore();
                    LineManager.instance.EnableLine(linePattern);
                    isDoubleUpActivated = false;
                }
                else
                {
                    sameObjects.RemoveRange(0, sameObjects.Count);
                }
            }
        }
        // Credit is applied through DisplayCredit only after every line has added to
        // GLOBAL.CurrentWin.
        LineManager.instance.TurnBasedLineDisplay();
        GuiManager.instance.StoreGameMoney();
        DisplayCredit();
        MenuController.Instance.StopBtn.SetActive(false);
        // While a popup plays, the next step waits animationtime seconds so a new spin does not
        // start under it.
        if (isBonusActive || isPopupAnimated)
        {
            Invoke("CheckForNextSpin", animationtime);
        }
        else
        {
            CheckForNextSpin();
        }
    }

    /// <summary>
    /// Decides what follows a spin, in order: a pending free spin, the end of a free-spin run, the
    /// next auto spin, or handing control back when no popup is still playing.
    /// </summary>
    public void CheckForNextSpin()
    {
        if (GLOBAL.freeSpin > 0)
        {
            StartCoroutine("WaitForFreeSpin");
        }
        else if (GLOBAL.isFreeSpinRunning)
        {
            GLOBAL.isFreeSpinRunning = false;
            GLOBAL.stringToShare = "I Won" + GLOBAL.chipsInFreeSpin + " Chips In Free Spin";
            freeSpinMoneyWon.text = "Congratulation You Won \n" + GLOBAL.chipsInFreeSpin + " Chips In Free Spin";
            // Free-spin winnings are held in chipsInFreeSpin during the run and credited here at
            // once; continueGameAfterFreeSpin later calls back into this method, which then takes
            // a later branch because isFreeSpinRunning is false.
            GLOBAL.totalCredit += GLOBAL.chipsInFreeSpin;
            txttotalCredits.text = string.Empty + GLOBAL.totalCredit;
            GLOBAL.chipsInFreeSpin = 0;
            StartCoroutine(displayFreeSpinPopup());
        }
        else if (GLOBAL.autoSpin > 0)
        {
            if (ProgressBar.instance.CheckForFilledProgressBar())
            {
                // Adds 2 seconds before the next auto spin when the progress bar check returns
                // true.
                Invoke("performNextAutoSpin", 2f);
            }
            else
            {
                performNextAutoSpin();
            }
        }
        else if (!isPopupAnimated)
        {
            enableSpinBtn();
        }
    }

    /// <summary>
    /// Grows popups[6] from 0.1 to 1.2 scale at a rate of 2 / 0.5 = 4 per second, about a quarter
    /// second; the 2-second wait comes first only when the progress bar background's x scale is 0.
    /// </summary>
    IEnumerator displayFreeSpinPopup()
    {
        if (ProgressBar.instance.ProgressBg.transform.localScale.x == 0)
        {
            yield return new WaitForSeconds(2f);
        }
        popups[6].gameObject.SetActive(true);
        popups[6].localScale = new Vector3(0.1f, 0.1f, 0.1f);
        float myTime = 0.5f;
        float i = 0.0f;
        float rate = 2.0f / myTime;
        Vector3 fromScale = popups[6].localScale;
        Vector3 toScale = new Vector3(1.2f, 1.2f, 1.2f);
        while (i < 1)
        {
            if (!popups[6])
            {
                break;
            }
            i += rate * Time.deltaTime;
            popups[6].localScale = Vector3.Lerp(fromScale, toScale, i);
            yield return 0;
        }
        DisplayCoinParticle();
    }

    /// <summary>
    /// Hides the free-spin result popup, stops the coins and resumes the spin sequence.
    /// </summary>
    public void continueGameAfterFreeSpin()
    {
        popups[6].gameObject.SetActive(false);
        StopParticle();
        CheckForNextSpin();
    }

    void performNextAutoSpin()
    {
        StartCoroutine("WaitForAutoSpin");
        MenuController.Instance.StopBtn.SetActive(true);
    }

    /// <summary>
    /// Delay before a queued free spin: with a popup showing, 6 seconds if the win is over 30 times
    /// the bet, else 4; without one, 3 after a win and 1.1 after none; one more second is added
    /// each time, so a losing spin waits 2.1 seconds.
    /// </summary>
    IEnumerator WaitForFreeSpin()
    {
        float speenTime = isPopupAnimated ? (GLOBAL.CurrentWin / GLOBAL.selectedbet > 30 ? animationtime * 2 : animationtime + 1) : GLOBAL.CurrentWin > 0 ? animationtime : 1.1f;
        yield return new WaitForSeconds(speenTime + 1);
        instance.SpinSlotMachine();
        LineManager.instance.DisableAllLines();
    }

    /// <summary>
    /// Same delay as WaitForFreeSpin without the large-win case; autoSpin is checked again after
    /// the wait because StopSlotMachine may have zeroed it meanwhile.
    /// </summary>
    IEnumerator WaitForAutoSpin()
    {
        float speenTime = isPopupAnimated ? animationtime + 1 : GLOBAL.CurrentWin > 0 ? animationtime : 1.1f;
        yield return new WaitForSeconds(speenTime + 1);
        if (GLOBAL.autoSpin > 0)
        {
            instance.SpinSlotMachine();
            LineManager.instance.DisableAllLines();
        }
        else
        {
            MenuController.Instance.StopBtn.SetActive(false);
            Debug.Log("4");
            enableSpinBtn();
        }
    }

    /// <summary>
    /// Enables each collected object's Animator with the current theme so power symbols play that
    /// theme's animation.
    /// </summary>
    void PlayPowerAnimation()
    {
        foreach (GameObject obj in sameObjects)
        {
            obj.transform.GetComponent<Animator>().enabled = true;
            obj.transform.GetComponent<Animator>().SetInteger("CurrentTheme", GLOBAL.selectedTheme);
        }
    }

    /// <summary>
    /// Pays bet × the PointManager value for the symbol and match count, and only types below 9
    /// pay. During free spins the amount goes to chipsInFreeSpin and is taken back out of
    /// CurrentWin, so the spin shows no direct win. The matched objects are animated and the list
    /// emptied in every case.
    /// </summary>
    void calculateScore()
    {
        if (currrentObjectId < 9)
        {
            float chipsWon = GLOBAL.selectedbet * PointManager.getPointsForObjets(totalMatches, (CONSTANT.OBJECT_TYPE)currrentObjectId);
            GLOBAL.CurrentWin += chipsWon;
            if (GLOBAL.isFreeSpinRunning)
            {
                GLOBAL.chipsInFreeSpin += (int)chipsWon;
                GLOBAL.CurrentWin -= chipsWon;
                Debug.Log("Chips to add " + chipsWon + " total winning chips in free spin " + GLOBAL.chipsInFreeSpin);
            }
        }
        PlayAnimationForSameObject();
    }

    /// <summary>
    /// Counts objects of the given type across the five reels, leaving them in sameObjects for
    /// PlayPowerAnimation.
    /// </summary>
    int GetTotalPowerObjectFromSlot(int objectNo)
    {
        sameObjects.RemoveRange(0, sameObjects.Count);
        for (int j = 0; j < 5; j++)
        {
            CheckInReelForPower(j, objectNo);
        }
        return sameObjects.Count;
    }

    /// <summary>
    /// Scans each entry of the reel's objectList except the last.
    /// </summary>
    void CheckInReelForPower(int reelNo, int objectNo)
    {
        for (int i = 0; i < allReel[reelNo].GetComponent<Reel>().objectList.Count - 1; i++)
        {
            GameObject obj = allReel[reelNo].GetComponent<Reel>().objectList[i].gameObject;
            if (obj.GetComponent<ReelObject>().objectType == objectNo)
            {
                sameObjects.Add(obj);
            }
        }
    }

    /// <summary>
    /// Walks the pattern from the left reel and stops at the first cell that is neither the target
    /// type nor type 9, which matches anything; e.g. a row reading 3, 3, 9, 5, 3 gives totalMatches
    /// 3. Each matching object is added to sameObjects.
    /// </summary>
    void CheckForObjectInPattern(int patternIndex)
    {
        for (int i = 0; i < 5; i++)
        {
            if (slotObjects[LinePattern.allLinePattern[patternIndex][i], i] == currrentObjectId || slotObjects[LinePattern.allLinePattern[patternIndex][i], i] == 9)
            {
                totalMatches++;
                sameObjects.Add(allReel[i].GetComponent<Reel>().objectList[LinePattern.allLinePattern[patternIndex][i]]);
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// Symbols below 9 get the looping scale pulse, and the others use their Animator with the
    /// current theme; the list is then cleared so the next pattern starts empty.
    /// </summary>
    void PlayAnimationForSameObject()
    {
        foreach (GameObject obj in sameObjects)
        {
            if (obj.GetComponent<ReelObject>().objectType < 9)
            {
                StartCoroutine(PlayObjectAnimation(obj.transform));
            }
            else
            {
                obj.transform.GetComponent<Animator>().enabled = true;
                obj.transform.GetComponent<Animator>().SetInteger("CurrentTheme", GLOBAL.selectedTheme);
            }
        }
        sameObjects.RemoveRange(0, sameObjects.Count);
    }

    /// <summary>
    /// Reel stopping begins half a second after the spin, with reelNo and reelStopTime reset for
    /// the StopAllReel chain.
    /// </summary>
    IEnumerator WaitForStopSlot()
    {
        yield return new WaitForSeconds(0.5f);
        reelNo = 0;
        reelStopTime = 0.5f;
        StartCoroutine("StopAllReel");
    }

    /// <summary>
    /// Each instance waits reelStopTime, stops one reel, then starts the next with 0.1 seconds
    /// more, so reels stop after waits of 0.5, 0.6, 0.7, 0.8 and 0.9 seconds. After the fifth it
    /// waits 0.9 × 1.2 = 1.08 seconds before reading the grid and checking for a win.
    /// </summary>
    IEnumerator StopAllReel()
    {
        yield return new WaitForSeconds(reelStopTime);
        allReel[reelNo].GetComponent<Reel>().isStop = true;
        reelNo += 1;
        if (reelNo < allReel.Length)
        {
            reelStopTime += 0.1f;
            StartCoroutine("StopAllReel");
        }
        if (reelNo == 5)
        {
            SoundManager.instance.StopRollingSound();
            yield return new WaitForSeconds(reelStopTime * 1.2f);
            SetAllCurrentReelObjects();
            CheckingForWin();
        }
    }

    /// <summary>
    /// Pulses a symbol to 1.1 scale and back to 1, each half at 2 / 1.5 per second, about 0.75
    /// seconds, then restarts itself for as long as the transform exists.
    /// </summary>
    public IEnumerator PlayObjectAnimation(Transform targetTransform)
    {
        float myTime = 1.5f;
        float i = 0.0f;
        float rate = 2.0f / myTime;
        Vector3 fromScale = targetTransform.localScale;
        Vector3 toScale = new Vector3(1.1f, 1.1f, 1.1f);
        while (i < 1)
        {
            if (!targetTransform)
            {
                break;
            }
            i += rate * Time.deltaTime;
            targetTransform.localScale = Vector3.Lerp(fromScale, toScale, i);
            yield return 0;
        }
        i = 0.0f;
        rate = 2.0f / myTime;
        fromScale = toScale;
        toScale = new Vector3(1f, 1f, 1f);
        while (i < 1)
        {
            if (!targetTransform)
            {
                break;
            }
            i += rate * Time.deltaTime;
            targetTransform.localScale = Vector3.Lerp(fromScale, toScale, i);
            yield return 0;
        }
        if (targetTransform)
        {
            StartCoroutine(PlayObjectAnimation(targetTransform));
        }
    }

    /// <summary>
    /// Grows the popup from 0.1 to 1.2 scale in about a quarter second, plays coins for 3 seconds,
    /// then hides it; isPopupAnimated stays set for that whole span.
    /// </summary>
    public IEnumerator PlayPopUpAnimation(Transform targetTransform)
    {
        isPopupAnimated = true;
        targetTransform.gameObject.SetActive(true);
        targetTransform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        float myTime = 0.5f;
        float i = 0.0f;
        float rate = 2.0f / myTime;
        Vector3 fromScale = targetTransform.localScale;
        Vector3 toScale = new Vector3(1.2f, 1.2f, 1.2f);
        while (i < 1)
        {
            if (!targetTransform)
            {
                break;
            }
            i += rate * Time.deltaTime;
            targetTransform.localScale = Vector3.Lerp(fromScale, toScale, i);
            yield return 0;
        }
        DisplayCoinParticle();
        yield return new WaitForSeconds(3f);
        targetTransform.gameObject.SetActive(false);
        StopParticle();
        isPopupAnimated = false;
        if (!isPopupDisplayed)
        {
            // DisplayPopUp may start another popup, which sets isPopupAnimated again before
            // returning, so the double-up check below then waits for that popup.
            DisplayPopUp();
        }
        if (GLOBAL.CurrentWin > 0 && !isDoubleUpActivated && !isPopupAnimated)
        {
            DoubleUpBtn.SetActive(true);
        }
        // Input only returns here when no free or auto spins remain and no bonus game is pending.
        if (GLOBAL.freeSpin == 0 && GLOBAL.autoSpin == 0 && !isBonusActive)
        {
            enableSpinBtn();
        }
    }

    void StopParticle()
    {
        for (int i = 0; i < coinParticles.Length; i++)
        {
            coinParticles[i].Stop();
        }
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so the index always falls inside
    /// coinParticles.
    /// </summary>
    void DisplayCoinParticle()
    {
        coinParticles[UnityEngine.Random.Range(0, coinParticles.Length)].Play();
    }

    /// <summary>
    /// Adds GLOBAL.CurrentWin to totalCredit and refreshes the labels: a win counts up through
    /// IncreaseCredit and shows the win-size popup unless free spins remain, while no win updates
    /// the text at once.
    /// </summary>
    void DisplayCredit()
    {
        isPopupDisplayed = false;
        if (GLOBAL.CurrentWin > 0)
        {
            DoubleUpBtn.SetActive(true);
            if (GLOBAL.freeSpin == 0)
            {
                DisplayPopUp();
            }
            scoreToDisplay = 0;
            GLOBAL.totalCredit += (long)GLOBAL.CurrentWin;
            StartCoroutine(IncreaseCredit());
        }
        else
        {
            GLOBAL.totalCredit += (long)GLOBAL.CurrentWin;
            txtTotalWin.text = string.Empty + GLOBAL.CurrentWin;
            txttotalCredits.text = string.Empty + GLOBAL.totalCredit;
        }
    }

    /// <summary>
    /// Adds one fiftieth of the win every 0.05 seconds, e.g. 500 in steps of 10 over about 50
    /// steps, then writes the exact figures and, on Android with a signed-in user, reports the
    /// total to the leaderboard.
    /// </summary>
    IEnumerator IncreaseCredit()
    {
        yield return new WaitForSeconds(0.05f);
        txtTotalWin.text = string.Empty + (scoreToDisplay += (GLOBAL.CurrentWin / 50));
        if (scoreToDisplay < GLOBAL.CurrentWin)
        {
            StartCoroutine(IncreaseCredit());
        }
        else
        {
            txtTotalWin.text = string.Empty + GLOBAL.CurrentWin;
            txttotalCredits.text = string.Empty + GLOBAL.totalCredit;

            if (Application.platform == RuntimePlatform.Android && Social.localUser.authenticated)
            {
                ReportScore(GLOBAL.totalCredit, "com.hitslot.credit");
            }
        }
    }

    /// <summary>
    /// Picks a popup by win as a multiple of the bet, using integer division: with a bet of 10 a
    /// win of 450 gives 45, above 30, so popups[5]; above 50 uses [4], above 100 [3], above 200
    /// [2]. isPopupDisplayed is set even when no tier is reached.
    /// </summary>
    void DisplayPopUp()
    {
        int wonIndex = (int)GLOBAL.CurrentWin / GLOBAL.selectedbet;
        if (wonIndex > 200)
        {
            SoundManager.instance.PlayPopupSound(2);
            StartCoroutine(PlayPopUpAnimation(popups[2]));
        }
        else if (wonIndex > 100)
        {
            SoundManager.instance.PlayPopupSound(3);
            StartCoroutine(PlayPopUpAnimation(popups[3]));
        }
        else if (wonIndex > 50)
        {
            SoundManager.instance.PlayPopupSound(4);
            StartCoroutine(PlayPopUpAnimation(popups[4]));
        }
        else if (wonIndex > 30)
        {
            SoundManager.instance.PlayPopupSound(5);
            StartCoroutine(PlayPopUpAnimation(popups[5]));
        }
        isPopupDisplayed = true;
    }

    /// <summary>
    /// Blocks the spin and menu buttons by disabling their colliders and dimming them to alpha 0.6,
    /// and stops Escape handling while the reels run.
    /// </summary>
    void disableSpinBtn()
    {
        SpinBtn.GetComponent<Collider>().enabled = false;
        SpinBtn.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.6f);
        IsGameSceneactive = false;
        foreach (var item in MenuController.Instance.menuButtons)
        {
            item.GetComponent<Collider>().enabled = false;
            item.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.6f);
        }
    }

    /// <summary>
    /// Saves the credit bracket when it differs from the stored one, then restores full opacity and
    /// colliders on the spin and menu buttons and allows Escape again.
    /// </summary>
    void enableSpinBtn()
    {
        int googleAnalyticsVal = calculateGoogleAnalyticsEvent();
        int intVal = GLOBAL.getChipsSlotEventNumber();
        if (googleAnalyticsVal != intVal)
        {
            GLOBAL.setChipsSlotEventNumber(googleAnalyticsVal);
        }
        if (GLOBAL.CurrentWin > 0 && !isDoubleUpActivated)
        {
            DoubleUpBtn.SetActive(true);
        }
        txtFreeSpin.text = string.Empty;
        SpinBtn.GetComponent<Collider>().enabled = true;
        SpinBtn.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 1f);
        IsGameSceneactive = true;
        foreach (var item in MenuController.Instance.menuButtons)
        {
            item.GetComponent<Collider>().enabled = true;
            item.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 1f);
        }
        ProgressBar.instance.CheckForFilledProgressBar();
    }

    /// <summary>
    /// Themes are numbered from 1, so theme n opens GamePlays[n - 1].
    /// </summary>
    void displayGamePlay()
    {
        SoundManager.instance.PlayBonusGamePlaySound();
        IsGameSceneactive = false;
        GamePlays[GLOBAL.selectedTheme - 1].SetActive(true);
    }

    public void displayLevelNumber()
    {
        Debug.Log("****Level Number " + GLOBAL.getLevelNumber());
        int levelNumber = GLOBAL.getLevelNumber();
        if (levelNumber % 2 == 0)
        {
            Debug.Log("Even Level.............." + levelNumber);
        }
        txtLevelNumber.text = "Level : " + GLOBAL.getLevelNumber();
    }

    void displayInappPanel()
    {
        IsGameSceneactive = false;
        InAppManager.Instance.gameObject.SetActive(true);
    }

    public void OnInstruction()
    {
        SoundManager.instance.PlayButtonClickSound();
        IsGameSceneactive = false;
        instructionPanel.SetActive(true);
        SoundManager.instance.PlayInstructionSceneSound();
    }
    /// <summary>
    /// Submits the score through Unity's Social API and logs the callback's success flag.
    /// </summary>
    private static void ReportScore(long score, string leaderboardID)
    {
        Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
        Social.ReportScore(score, leaderboardID, (bool success) =>
        {
            Debug.Log(success ? "Reported score successfully" : "Failed to report score");
        });
    }

    void OnApplicationQuit()
    {
    }
}
