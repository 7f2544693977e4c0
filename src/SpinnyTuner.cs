using UnityEngine;

/// <summary>
/// Tuner screen: switches between tuner pages, shows a preview car and offers debug buttons for
/// resetting and unlocking.
/// </summary>
public class SpinnyTuner : ONotifScene
{
    //list of tuner pages
    public GameObject[] m_tunerPages;

    //test car preview that automatically spawns for testing purposes
    public GameObject m_testCarPreviewPage;

    //current tuner page
    private int m_currentTunerPage;

//----------------------------

    public SpinnyTuner()
    {	
    }

    //sets the current tuner page

    public void SetCurrentTunerPage(int page)
    {
        //loops thru all the tuner pages
        for (int i=0; i<m_tunerPages.Length; ++i)
        {
            //the selected page goes to local 0, the others are moved out of view
            m_tunerPages[i].transform.localPosition = new Vector3(0f, (page == i)?0:500, 0f);
        }
    }

    /// <summary>
    /// The preview car is a kinematic dummy, so physics does not move it and it stays put on the
    /// preview page.
    /// </summary>
    private void Start()
    {

        //makes a test car

        //loads a dummy car prefab
        GameObject testCar = (GameObject)Instantiate(SpinnyCar.Instance.m_carDummy);
        testCar.GetComponent<Rigidbody2D>().isKinematic = true;
        testCar.transform.parent = m_testCarPreviewPage.transform;
        testCar.transform.localPosition = new Vector3(0f, -2f, 0f);
        // Stops the preview car from spawning an egg.
        testCar.GetComponent<Car>().m_dontSpawnEgg = true;
        testCar.SetActive(true);

        //sets the car layer to 10
        testCar.layer = 10;
        // Layer 10 is set on every child as well, inactive ones included, so the whole car ends up
        // on one layer.
        foreach (Transform t in testCar.GetComponentsInChildren<Transform>(true))
        {
            t.gameObject.layer = 10;
        }

        //applies tuner changes to the car immediately
        CarAdjustment carAdjustment = testCar.GetComponent<CarAdjustment>();
        // Lets tuner changes show on the preview car right away.
        carAdjustment.m_updateImmediately = true;

        // Always opens on the first page, which keeps m_currentTunerPage, still 0 here, matching
        // the page on screen.
        SetCurrentTunerPage(0);
    }

    private void Update()
    {
    }

    public override void OnButtonUp(OButton button)
    {
        //button to take us back home
        if(button.m_buttonId == "home")
        {
            Singleton<OGameMgr>.Instance.HideNotif();
            Singleton<OGameMgr>.Instance.ShowPopup("SpinnyHome");
        }

        //resets proccess
        else if(button.m_buttonId == "reset")
        {
           // Resets the saved best score, the active car and the unlocked rewards, then saves.
           OG.Datastore.GameDb.bestScore = 0;
           OG.Datastore.GameDb.activeCar = "CAR_MINI";
           OG.Datastore.GameDb.unlockedRewards = "";
           SpinnyCar.Instance.SaveDB();
        }

        //cycles to the next tuner page
         else if(button.m_buttonId == "nextpage")
        {
            // Wraps around: with 3 pages the order is 0, 1, 2, 0.
            m_currentTunerPage = (m_currentTunerPage + 1) % m_tunerPages.Length;
            SetCurrentTunerPage(m_currentTunerPage);
        }
        else if(button.m_buttonId == "unlockall")
        {
            // Builds a space-separated id list with a trailing space, for example "A B ".
            OG.Datastore.GameDb.unlockedRewards = "";
            foreach (Reward reward in SpinnyCar.Instance.m_rewards)
            {
                OG.Datastore.GameDb.unlockedRewards += reward.m_rewardId + " ";
            }
            SpinnyCar.Instance.SaveDB();
        }
    }
}
