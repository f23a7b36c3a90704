/*
 * Steps a guide through four pages, one per GuidNextEvent call, showing only that step's page. The
 * call after the fourth page hides the guide's own object. On the first completion stored in
 * PlayerPrefs, that call also sets a flag and registers the device id with Tracking. Start hides
 * every page, and Click_Event reopens the guide object before advancing.
 */
using UnityEngine;

public class GuidController : MonoBehaviour
{
    public GameObject guid_01;
    public GameObject guid_02;
    public GameObject guid_03;
    public GameObject guid_04;

    /// <summary>
    /// Holds the next step: 1 to 4 show a page and 5 closes. Closing sets it to 0, so any later
    /// call falls to default and only hides the object again.
    /// </summary>
    private int stepNum = 1;

    // Update is called once per frame
    void Update()
    {
        
    }

    void Start()
    {
        guid_01.SetActive(false);
        guid_02.SetActive(false);
        guid_03.SetActive(false);
        guid_04.SetActive(false);

    }

    public void GuidNextEvent()
    {
        switch(stepNum)
        {
            case 1:
                this.guid_01_Event();
                stepNum++;
                break;
            case 2:
                this.guid_02_Event();
                stepNum++;
                break;
            case 3:
                this.guid_03_Event();
                stepNum++;
                break;
            case 4:
                this.guid_04_Event();
                stepNum++;
                break;

            case 5:
                {
                    gameObject.SetActive(false);
                    stepNum = 0;
                    // The flag reads as 0 when missing, so the device is registered only the first
                    // time the guide is finished with these prefs.
                    int isfirst = PlayerPrefs.GetInt("IsFirst_Record", 0);
                    if (0 == isfirst)
                    {
                        isfirst = 1;
                        PlayerPrefs.SetInt("IsFirst_Record", isfirst);
                        Tracking.Instance.register(Tracking.Instance.getDeviceId());

                    }
                }
               
                break;

            default:
                    gameObject.SetActive(false);
                    stepNum = 0;
                break;
        }

    }

    void guid_01_Event()
    {
        gameObject.SetActive(true);
        guid_01.SetActive(true);
        guid_02.SetActive(false);
        guid_03.SetActive(false);
        guid_04.SetActive(false);

    }
    void guid_03_Event()
    {
        gameObject.SetActive(true);
        guid_01.SetActive(false);
        guid_02.SetActive(false);
        guid_03.SetActive(true);
        guid_04.SetActive(false);
    }
    void guid_02_Event()
    {
        gameObject.SetActive(true);
        guid_01.SetActive(false);
        guid_02.SetActive(true);
        guid_03.SetActive(false);
        guid_04.SetActive(false);
    }

    void guid_04_Event()
    {
        gameObject.SetActive(true);
        guid_01.SetActive(false);
        guid_02.SetActive(false);
        guid_03.SetActive(false);
        guid_04.SetActive(true);
    }

    public void Click_Event()
    {
        // Clears every page before advancing. GuidNextEvent then shows the page for the current
        // step, or hides the object again once stepNum has passed 4.
        gameObject.SetActive(true);
        guid_01.SetActive(false);
        guid_02.SetActive(false);
        guid_03.SetActive(false);
        guid_04.SetActive(false);
        this.GuidNextEvent();
    }

    /// <summary>
    /// Hides the pages but leaves stepNum and the guide's own object as they are, so the next
    /// GuidNextEvent continues from the same step.
    /// </summary>
    public void closeGuid()
    {
        guid_01.SetActive(false);
        guid_02.SetActive(false);
        guid_03.SetActive(false);
        guid_04.SetActive(false);
    }
}
